/*
 * Supplies a three-entry left menu in which only Info routes under /RT21HPMR, while the Settings
 * and Channel entries point at the /RT21H routes.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RT21HPMR
{
    public class RT21HPMR_LeftMenu : IMenu
    {

        private List<VMMenu> Menu;
        public RT21HPMR_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                new VMMenu("Menu_Info", "/RT21HPMR/Info"),
                new VMMenu("Menu_Settings", "/RT21H/Setting"),
                new VMMenu("Menu_Channel", "/RT21H/Channel"),
            };
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy.
        /// </summary>
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
