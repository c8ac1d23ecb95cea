/*
 * Builds five VMMenu entries with page paths under /RB58F/ once, in the constructor. The Menu_Emer
 * entry points at the Alarm path, so its key and its path segment differ. GetLeftMenu returns the
 * stored list itself, not a copy, so a caller's changes persist.
 */
using System.Collections.Generic;
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.RB58F
{
    /// <summary>
    /// User-defined sidebar
    /// </summary>
    public class RB58F_LeftMenu:IMenu
    {
        private List<VMMenu> Menu;
        public RB58F_LeftMenu()
        {
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info", "/RB58F/Info", "", 0,"",""),
                new VMMenu("Menu_Settings", "/RB58F/Settings", "", 0,"","") ,
                new VMMenu("Menu_Emer", "/RB58F/Alarm", "", 0,"",""),
                new VMMenu("Menu_Channel", "/RB58F/Channel", "", 0,"",""),
                new VMMenu("Menu_Scan", "/RB58F/Scan", "", 0,"","")
            };
        }
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }

    }
}
