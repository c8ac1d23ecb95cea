/*
 * Supplies the RT97 left menu of Info, Settings and Channel entries under /RT97, built once per
 * instance; GetLeftMenu returns that stored list, not a copy.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RT97
{
    public class RT97_LeftMenu:IMenu
    {
        private List<VMMenu> Menu;
        public RT97_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                 new VMMenu("Menu_Info", "/RT97/Info"),
                 new VMMenu("Menu_Settings", "/RT97/Setting"),
                 new VMMenu("Menu_Channel", "/RT97/Channel"),
            };
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
