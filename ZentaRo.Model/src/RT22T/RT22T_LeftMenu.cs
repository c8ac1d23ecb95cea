/*
 * Supplies the RT22T left menu of Info, Settings and Channel entries routed under /RT22T; the list
 * is built once per instance and GetLeftMenu returns that same list each time.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RT22T
{
    public class RT22T_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public RT22T_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                new VMMenu("Menu_Info", "/RT22T/Info"),
                new VMMenu("Menu_Settings", "/RT22T/Setting"),
                new VMMenu("Menu_Channel", "/RT22T/Channel"),
            };
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
