/*
 * Builds a fixed three-entry NR630 menu and returns that same list from GetLeftMenu; only Info
 * routes under /NR630, Settings under /NR30, Channel under /NR30S.
 */
using ZentaRo.Model.Abstract;


namespace ZentaRo.Model.Spec.NR630
{
    public class NR630_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public NR630_LeftMenu()
        {
            this.Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info","/NR630/Info"),
                new VMMenu("Menu_Settings","/NR30/Setting"),
                new VMMenu("Menu_Channel","/NR30S/Channel"),
            };
        }
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
