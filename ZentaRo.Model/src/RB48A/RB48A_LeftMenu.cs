/*
 * Supplies the RB48A left-hand menu: three flat VMMenu entries routed under /RB48A, created once
 * when the object is built.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RB48A
{
    public class RB48A_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public RB48A_LeftMenu() {
            Menu = new List<VMMenu>() {
                new VMMenu("Menu_Info","/RB48A/Info","",0,"",""),
                new VMMenu("Menu_Settings","/RB48A/Setting","",0,"",""),
                new VMMenu("Menu_Channel","/RB48A/Channel","",0,"",""),
            };
        }        
        public List<VMMenu> GetLeftMenu()
        {
            // The same list instance is returned each time, not a copy.
            return Menu;
        }
    }
}
