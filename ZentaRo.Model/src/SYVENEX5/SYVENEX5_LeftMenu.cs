/*
 * Supplies the six left-hand menu entries for this device page set, using the same list whatever
 * the sale area is.
 */
using ZentaRo.Model.Abstract;
using ZentaRo.Model.VM;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.SYVENEX5
{
    public class SYVENEX5_LeftMenu : IMenu
    {
        /// <summary>
        /// Static, so every instance shares the one value set through SetSaleArea.
        /// </summary>
        static int SaleArea;

        List<VMMenu> Menu;

        List<VMMenu> MenuList = new List<VMMenu>() {
            new VMMenu("Menu_Info","/SYVENEX5/Info","",0,"",""),
            new VMMenu("Menu_Settings","/SYVENEX5/Settings","",0,"",""),
            new VMMenu("Menu_Zone","/SYVENEX5/Zone","",0,"",""),
            new VMMenu("Menu_Channel","/SYVENEX5/Channel","",0,"",""),
            new VMMenu("Menu_Emer","/SYVENEX5/Emer","",0,"",""),
            new VMMenu("Menu_Scan","/SYVENEX5/Scan","",0,"","")

        };

        public SYVENEX5_LeftMenu()
        {
            // Hands out MenuList itself, not a copy, so a caller that changes the list returned by
            // GetLeftMenu changes this instance's menu.
            Menu = MenuList;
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
