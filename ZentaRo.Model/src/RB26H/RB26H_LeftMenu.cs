/*
 * Supplies the RB26H left-hand menu: a flat list of three VMMenu entries under /RB26H, built once
 * in the constructor.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RB26H
{
    public class RB26H_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public RB26H_LeftMenu() {
            Menu = new List<VMMenu>() {
                new VMMenu("Menu_Info","/RB26H/Info","",0,"",""),
                new VMMenu("Menu_Settings","/RB26H/Setting","",0,"",""),
                new VMMenu("Menu_Channel","/RB26H/Channel","",0,"",""),
            };
        }        
        public List<VMMenu> GetLeftMenu()
        {
            // Returns the stored list itself, so caller edits persist.
            return Menu;
        }
    }
}
