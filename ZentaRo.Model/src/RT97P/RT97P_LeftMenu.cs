/*
 * Supplies the RT97P left menu with only Info and Channel entries under /RT97P and no settings
 * page; GetLeftMenu returns the stored list.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RT97P
{
    public class RT97P_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public RT97P_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                 new VMMenu("Menu_Info", "/RT97P/Info"),
                 new VMMenu("Menu_Channel", "/RT97P/Channel"),
            };
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
