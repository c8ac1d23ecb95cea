/*
 * Supplies the RT68 left menu of Info, Settings and Channel routes under /RT68. The list is kept
 * in a protected field so that a derived menu can replace it in its own constructor.
 */
using System.Collections.Generic;
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.RT68
{
    public class RT68_LeftMenu : IMenu
    {
        protected List<VMMenu> Menu;

        public RT68_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                new VMMenu("Menu_Info", "/RT68/Info"),
                new VMMenu("Menu_Settings", "/RT68/Setting"),
                new VMMenu("Menu_Channel", "/RT68/Channel"),
            };
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
