/*
 * Supplies the RT81S left menu as a tree. Info comes first, then a basic-settings group whose four
 * children are the actual pages, then flat entries for channels, zones, scan, contacts, emergency,
 * receive groups, encryption and voice data. Only the Info and Setting routes sit under /RT81S;
 * the rest point at /HD2, /RB48D and /Comm routes.
 */
using ZentaRo.Model.Abstract;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.RT81S
{
    public class RT81S_LeftMenu:IMenu
    {
        private List<VMMenu> Menu;
        public RT81S_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                 new VMMenu("Menu_Info", "/RT81S/Info"),
                 new VMMenu("Menu_BasicSettings", "", "", new List<VMMenu>(){
                                                                        new VMMenu("Menu_Settings", "/RT81S/Setting"),
                                                                        new VMMenu("Menu_KeySettings", "/HD2/KeySetting"),
                                                                        new VMMenu("One Touch Call", "/RB48D/OneTouchCall"),
                                                                        new VMMenu("QuickText", "/HD2/QuickTextInfo"),
                                                                       }
                                                                        ),
                 new VMMenu("Menu_Channel", "/RB48D/Channel"),
                 new VMMenu("Menu_Zone", "/HD2/Zone"),
                 new VMMenu("Scan", "/HD2/Scan"),
                 new VMMenu("Menu_Contacts", "/RB48D/FavoriteContactInfo"),
                 new VMMenu("Menu_Emer", "/HD2/Emer"),
                 new VMMenu("RXGroupList", "/HD2/RxGroupsCallInfo"),
                 new VMMenu("Encryption", "/HD2/EncryptInfo"),
                 new VMMenu("VoiceData", "/Comm/VoiceData"),

            };
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
