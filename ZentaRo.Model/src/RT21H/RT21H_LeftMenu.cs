/*
 * Supplies the RT21H left menu as three flat entries, Info, Settings and Channel, each a label
 * paired with a route under /RT21H, built once in the constructor and returned by GetLeftMenu.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RT21H
{
    public class RT21H_LeftMenu : IMenu
    {

        private List<VMMenu> Menu;
        public RT21H_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                new VMMenu("Menu_Info", "/RT21H/Info"),
                new VMMenu("Menu_Settings", "/RT21H/Setting"),
                new VMMenu("Menu_Channel", "/RT21H/Channel"),
            };
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
