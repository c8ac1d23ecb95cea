/*
 * Reuses RT68_LeftMenu for the RT668. The base constructor first fills the protected Menu list
 * with RT68 routes, and this constructor then replaces it with RT668 ones.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RT668
{
	public class RT668_LeftMenu : ZentaRo.Model.Spec.RT68.RT68_LeftMenu
	{
        public RT668_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                new VMMenu("Menu_Info", "/RT668/Info"),
                new VMMenu("Menu_Settings", "/RT668/Setting"),
                new VMMenu("Menu_Channel", "/RT668/Channel"),
            };
        }
    }
}
