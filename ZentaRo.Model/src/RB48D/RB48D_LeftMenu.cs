/*
 * Supplies the RB48D left-hand menu, built once in the constructor and returned by GetLeftMenu.
 * Its routes point under /RB48D, /HD2 and /Comm, so this menu leads into pages outside its own
 * route prefix.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RB48D
{
    public class RB48D_LeftMenu : IMenu
    {
        private List<VMMenu> Menu;
        public RB48D_LeftMenu() {
            // The Menu_BasicSettings entry has an empty route and uses the child-list overload to
            // group four settings pages beneath it; every other entry is a flat link.
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info","/RB48D/Info","",0,"",""),
                new VMMenu("Menu_BasicSettings","","",new List<VMMenu>(){
                            new VMMenu("Menu_Settings","/RB48D/Settings","",0,"",""),
                            new VMMenu("Menu_KeySettings","/HD2/KeySetting","",0,"",""),
                            new VMMenu("One Touch Call","/RB48D/OneTouchCall","",0,"",""),
                            new VMMenu("QuickText","/HD2/QuickTextInfo","",0,"",""),                    
                }),
                new VMMenu("Menu_Channel","/RB48D/Channel","",0,"",""),
                new VMMenu("Menu_Zone","/HD2/Zone","",0,"",""),
                new VMMenu("Scan","/HD2/Scan","",0,"",""),
                new VMMenu("Menu_Contacts","/RB48D/FavoriteContactInfo","",0,"",""),

                new VMMenu("Menu_Emer","/HD2/Emer","",0,"",""),
                new VMMenu("RXGroupList","/HD2/RxGroupsCallInfo","",0,"",""),
                new VMMenu("Encryption","/HD2/EncryptInfo","",0,"",""),

                new VMMenu("VoiceData","/Comm/VoiceData","",0,"",""),
            };
        }
        public List<VMMenu> GetLeftMenu()
        {
            // Returns the stored list itself rather than a copy.
            return Menu;
        }
    }
}
