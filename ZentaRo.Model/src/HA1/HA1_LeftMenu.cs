/*
 * Supplies the fixed left navigation list for the HA1 pages: the constructor builds eight
 * label-key and route pairs once, and GetLeftMenu returns that same list object on every call, so
 * a caller's edits persist.
 */
using System.Collections.Generic;
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.HA1;

public class HA1_LeftMenu : IMenu
{
    private List<VMMenu> Menu;
    public HA1_LeftMenu()
    {
        Menu = new List<VMMenu>
        {
            new VMMenu("Menu_Info", "/HA1/Info"),
            new VMMenu("Menu_Settings", "/HA1/Settings"),
            new VMMenu("Menu_Emer", "/HA1/Emer"),
            new VMMenu("Menu_Channel", "/HA1/Channel"),
            new VMMenu("Menu_NOAA", "/HA1/NOAA"),
            new VMMenu("Menu_FM", "/HA1/FM"),
            new VMMenu("Menu_DTMF", "/HA1/DTMF"),
            new VMMenu("Menu_Scan", "/HA1/Scan"),
        };
    }


    public List<VMMenu> GetLeftMenu()
    {
        return Menu;
    }
}
