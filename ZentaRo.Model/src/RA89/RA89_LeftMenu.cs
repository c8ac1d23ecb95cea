/*
 * Supplies the RA89 left-hand menu, built once in the constructor and returned by GetLeftMenu.
 * Unlike the flat menus, several entries use the VMMenu overload that takes a child list, so
 * Channel, DTMF, 2Tone and 5Tone each open into sub-entries.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RA89
{
    public class RA89_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public RA89_LeftMenu() {
            // Sub-entries of one group share a single route and differ only in their last
            // argument, such as "1"/"2" or "5E"/"5D"/"5S", so that value is what tells them apart.
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info","/RA89/Info","",0,"",""),
                new VMMenu("Channel","/RA89/Channel","",new List<VMMenu>(){
                            new VMMenu("Menu_Channel","/RA89/Channel","",0,"","1"),
                            new VMMenu("Menu_VFO","/RA89/Channel","",0,"","2"),
                }),
                new VMMenu("Menu_BasicSettings","/RA89/Setting","",0,"",""),
                new VMMenu("Menu_DTMF","/RA89/DTMF","",new List<VMMenu>(){
                            new VMMenu("Menu_DTMFList","/RA89/DTMF","",0,"","1"),
                            new VMMenu("Menu_DTMFSettings","/RA89/DTMF","",0,"","2"),
                }),
                new VMMenu("2Tone","/RA89/Tone2","",new List<VMMenu>(){
                            new VMMenu("Menu_2ToneList","/RA89/2Tone","",0,"","2E"),
                            new VMMenu("Menu_2ToneSettings","/RA89/2Tone","",0,"","2D"),
                }),
                new VMMenu("5Tone","/RA89/Tone5","",new List<VMMenu>(){
                            new VMMenu("Menu_5ToneList","/RA89/5Tone","",0,"","5E"),
                            new VMMenu("Menu_5ToneInforList","/RA89/5Tone","",0,"","5D"),
                            new VMMenu("Menu_5ToneSettings","/RA89/5Tone","",0,"","5S"),
                }),
                new VMMenu("Menu_FM","/RA89/Radio","",0,"",""),
            };
        }                
        public List<VMMenu> GetLeftMenu()
        {
            // Returns the same list instance on every call, so a caller's edits to it persist.
            return Menu;
        }
    }
}
