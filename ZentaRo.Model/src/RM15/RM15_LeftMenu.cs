/*
 * Builds a fixed left-hand navigation tree of label and route pairs for the RM15 pages and serves
 * it through IMenu. The constructor fills the list once per instance. GetLeftMenu then returns
 * that same list on every call, not a copy.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RM15
{
    public class RM15_LeftMenu : IMenu
    {

        private List<VMMenu> Menu;
        public RM15_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                new VMMenu("Menu_Info", "/RM15/Info"),
                new VMMenu("CommonMenu", "", "", new List<VMMenu>(){
                                                                new VMMenu("Settings", "/RM15/Settings"),
                                                                new VMMenu("CommonSetting", "/RM15/CommSetting"),
                                                                }
                                                                ),
                new VMMenu("TransmitterSetting", "/RM15/TransmitterSetting"),
                new VMMenu("Menu_Emer", "/RM15/Emer"),
                new VMMenu("USAChannel", "/RM15/USAChannel"),
                new VMMenu("INTChannel", "/RM15/INTChannel"),
                new VMMenu("CANChannel", "/RM15/CANChannel"),
                new VMMenu("Menu_NOAA", "/RM15/NOAA"),
                new VMMenu("FM", "/RM15/FM"),
                new VMMenu("ProgramableChannel", "/RM15/ProgramableChannel"),
            };
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
