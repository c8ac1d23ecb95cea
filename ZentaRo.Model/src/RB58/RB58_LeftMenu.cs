/*
 * Builds seven VMMenu entries with page paths under /RB58/ once, in the constructor, and keeps
 * them in the order written, from Info to Scan. GetLeftMenu returns that stored list itself, not a
 * copy, so a caller that adds, removes or reorders entries changes what every later call returns.
 */
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.RB58
{
    /// <summary>
    /// User-defined sidebar
    /// </summary>
    public class RB58_LeftMenu:IMenu
    {
        private List<VMMenu> Menu;
        public RB58_LeftMenu()
        {
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info", "/RB58/Info", "", 0,"",""),
                new VMMenu("Menu_Settings", "/RB58/Settings", "", 0,"",""),
                new VMMenu("Menu_Zone", "/RB58/Zone", "", 0,"",""),
                new VMMenu("Menu_Emer", "/RB58/Emer", "", 0,"",""),
                new VMMenu("Menu_Channel", "/RB58/Channel", "", 0,"",""),
                new VMMenu("Menu_GroupCallChannel", "/RB58/GroupCallChannel", "", 0,"",""),
                new VMMenu("Menu_Scan", "/RB58/Scan", "", 0,"","")
            };
        }
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }

    }
}
