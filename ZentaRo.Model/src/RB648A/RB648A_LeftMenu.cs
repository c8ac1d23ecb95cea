/*
 * Builds three VMMenu entries once, in the constructor. GetLeftMenu returns that stored list
 * itself rather than a copy, so a caller's changes persist for every later call.
 */
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.RB648A
{
    /// <summary>
    /// User-defined sidebar
    /// </summary>
    public class RB648A_LeftMenu:IMenu
    {
        private List<VMMenu> Menu;
        public RB648A_LeftMenu()
        {
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info", "/RB648A/Info", "", 0,"",""),
                new VMMenu("Menu_Settings", "/RB48A/Setting", "", 0,"","") ,
                new VMMenu("Menu_Channel", "/RB48A/Channel", "", 0,"","")
            };
        }
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }

    }
}
