/*
 * Supplies the RA88 left-hand menu as a flat list of six VMMenu entries. Each entry pairs a label
 * key with a route under /RA88. The list is built once in the constructor and returned by
 * GetLeftMenu.
 */
using ZentaRo.Model.Abstract;
using ZentaRo.Model.Common;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RA88
{
    public class RA88_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public RA88_LeftMenu() {
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info","/RA88/Info","",0,"",""),
                new VMMenu("Menu_Settings","/RA88/Settings","",0,"",""),
                new VMMenu("Menu_Channel","/RA88/Channel","",0,"",""),
                new VMMenu("Menu_NOAA","/RA88/NOAA","",0,"",""),
                new VMMenu("Menu_Micro","/RA88/Micro","",0,"",""),
                new VMMenu("Menu_Scan","/RA88/Scan","",0,"",""),                
            };
        }
        
        public List<VMMenu> GetLeftMenu()
        {
            // Hands back the stored list itself, not a copy.
            return Menu;
        }
    }
}
