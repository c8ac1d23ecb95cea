/*
 * Supplies the left-hand menu entries for this device page set, leaving out the "Menu_NOAA" entry
 * when the sale area is 2.
 */
using ZentaRo.Model.Abstract;
using ZentaRo.Model.VM;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.SYVENEX
{
    public class SYVENEX_LeftMenu : IMenu
    {
        /// <summary>
        /// Static, so one value serves every instance; it starts at 0, which keeps the full menu.
        /// </summary>
        static int SaleArea;

        List<VMMenu> Menu;

        List<VMMenu> MenuList = new List<VMMenu>() {
            new VMMenu("Menu_Info","/SYVENEX/Info","",0,"",""),
            new VMMenu("Menu_Settings","/SYVENEX/Settings","",0,"",""),
            new VMMenu("Menu_Emer","/SYVENEX/Emer","",0,"",""),
            new VMMenu("Menu_Channel","/SYVENEX/Channel","",0,"",""),
            new VMMenu("Menu_NOAA","/SYVENEX/NOAA","",0,"",""),
            new VMMenu("Menu_Scan","/SYVENEX/Scan","",0,"","")
        };

        public SYVENEX_LeftMenu()
        {
            // Read only at construction, so SetSaleArea changes menus built later, not existing
            // ones; FindAll yields a new five-entry list.
            if (SaleArea == 2)
            {
                Menu = MenuList.FindAll(l =>l.Name!= "Menu_NOAA");
            }
            else
            {
                Menu = MenuList;
            }
        }

        public void SetSaleArea(int area)
        {
            SaleArea = area;
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }

    }
}
