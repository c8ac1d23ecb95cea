/*
 * Builds three VMMenu entries with page paths under /RB48Plus/ once, in the constructor.
 * GetLeftMenu returns that stored list itself rather than a copy, so a caller's edits stay for
 * every later call.
 */
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.RB48Plus
{
    /// <summary>
    /// User-defined sidebar
    /// </summary>
    public class RB48Plus_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public RB48Plus_LeftMenu()
        {
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info", "/RB48Plus/Info", "", 0,"",""),
                new VMMenu("Menu_Settings", "/RB48Plus/Setting", "", 0,"","") ,
                new VMMenu("Menu_Channel", "/RB48Plus/Channel", "", 0,"","")
            };
        }
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }

    }
}
