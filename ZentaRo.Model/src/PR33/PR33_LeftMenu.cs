using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.PR33
{
    /// <summary>
    /// Supplies the PR33 left-hand menu. Entries show in list order, and the routes point under
    /// both the PR33 and SYVENEX paths.
    /// </summary>
    public class PR33_LeftMenu:IMenu
    {
        private List<VMMenu> Menu;
        private List<VMMenu> MenuList = new List<VMMenu>()
        {
            new VMMenu("Menu_Info", "/PR33/Info"),
            new VMMenu("Menu_Settings","/PR33/Setting"),
            new VMMenu("Menu_Channel", "/SYVENEX/Channel")
        };

        public PR33_LeftMenu()
        {
            // The menu aliases MenuList rather than copying it, so a change to either list shows
            // in both.
            this.Menu = MenuList;
        }

        /// <summary>
        /// Returns the same list on every call, so a caller that changes it changes what later
        /// calls return.
        /// </summary>
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
