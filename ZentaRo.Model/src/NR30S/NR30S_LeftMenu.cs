/*
 * Supplies the three NR30S left-menu entries, built once in the constructor. GetLeftMenu returns
 * that same list instance on every call, so a caller's changes to it persist.
 */
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.NR30S
{

    public class NR30S_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public NR30S_LeftMenu()
        {
            Menu = [
                new VMMenu("Menu_Info", "/NR30S/Info",  "", 0, ""),
                new VMMenu("Menu_Settings", "/NR30S/Setting",  "", 0, ""),
                new VMMenu("Menu_Channel", "/NR30S/Channel",  "", 0, "")
                ];
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
