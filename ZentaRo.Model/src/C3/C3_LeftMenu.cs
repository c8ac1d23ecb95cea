/*
 * Supplies the fixed left menu for the C3 pages. The constructor builds seven entries, each
 * pairing a label key with a route under /C3, and GetLeftMenu returns them.
 */
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.C3
{
    public class C3_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;

        public C3_LeftMenu()
        {
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info", "/C3/Info"),
                new VMMenu("Menu_Settings", "/C3/Setting"),
                new VMMenu("Menu_Channel", "/C3/Channel"),
                new VMMenu("Menu_VFOChannel", "/C3/VFOChannel"),
                new VMMenu("ScanList", "/C3/Scan"),
                new VMMenu("Menu_VFOScan", "/C3/VFOScan"),
                new VMMenu("Menu_Emer", "/C3/Emer")
            };
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller that changes it changes this
        /// menu as well.
        /// </summary>
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
