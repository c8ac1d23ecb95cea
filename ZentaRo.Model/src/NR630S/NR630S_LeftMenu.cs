/*
 * Builds a fixed three-entry NR630S menu and returns that same list from GetLeftMenu; only Info
 * routes under /NR630S, the other two under /NR30S.
 */
using ZentaRo.Model.Abstract;


namespace ZentaRo.Model.Spec.NR630S
{
    public class NR630S_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public NR630S_LeftMenu()
        {
            this.Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info","/NR630S/Info"),
                new VMMenu("Menu_Settings","/NR30S/Setting"),
                new VMMenu("Menu_Channel","/NR30S/Channel"),
            };
        }
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
