/*
 * Supplies the HA2 left navigation tree: twelve top-level label-key and route pairs, three of
 * which carry two child entries, built once in the constructor and returned as the same list
 * object by GetLeftMenu.
 */
using System.Collections.Generic;
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.HA2;

public class HA2_LeftMenu : IMenu
{
    private List<VMMenu> Menu;
    public HA2_LeftMenu()
    {
        Menu = new List<VMMenu>
        {
            new VMMenu("Menu_Info", "/HA2/Info"),
            new VMMenu("Menu_Settings", "/HA2/Settings"),
            new VMMenu("Menu_Zone", "/HA2/Zone"),
            new VMMenu("Menu_Channel", "/HA2/Channel"),
            new VMMenu("Menu_Emer", "/HA2/Emer"),
            new VMMenu("APRS", "/HA2/APRS", "", new List<VMMenu> { new VMMenu("AprsCommon", "/HA2/AprsParams", "", 0, "", ""), new VMMenu("AnalogAprs", "/HA2/AprsSimulate", "", 0, "", "") }),
            new VMMenu("Menu_DTMF", "/HA2/DTMF", "",  new List<VMMenu> { new VMMenu("Menu_DTMFSettings", "/HA2/DTMF/DTMFSettings", "", 0, "", ""), new VMMenu("Menu_DTMFList", "/HA2/DTMF/DTMFList", "", 0, "", "") }),
            new VMMenu("Scan", "/HA2/Scan", "",  new List<VMMenu> { new VMMenu("ScanList", "/HA2/Scan", "", 0, "", ""), new VMMenu("VFOSCAN", "/HA2/VFOScan", "", 0, "", "") }),
            new VMMenu("Menu_FM", "/HA2/FM"),
            new VMMenu("Menu_GNSS", "/HA2/GPS"),
            new VMMenu("Menu_RadioAlias", "/HA2/RadioAlias"),
            new VMMenu("PowerOnImage", "/HA2/PowerOnImage")
        };
    }


    public List<VMMenu> GetLeftMenu()
    {
        return Menu;
    }
}
