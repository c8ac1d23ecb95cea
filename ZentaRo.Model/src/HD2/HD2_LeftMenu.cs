/*
 * Builds the fixed navigation tree for the HD2 pages and hands it out through IMenu.GetLeftMenu.
 * Leaf entries pair a label with a route under /HD2/. Group entries carry empty strings and a list
 * of child entries.
 */
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.HD2
{
    public class HD2_LeftMenu : IMenu
    {
        /// <summary>
        /// Built once per instance in the constructor. GetLeftMenu returns this same list, so a
        /// change one caller makes is seen by every later caller of that instance.
        /// </summary>
        private List<VMMenu> Menu;

        public HD2_LeftMenu()
        {
            // There are twelve top-level entries in this order. Four of them are groups:
            // Menu_BasicSettings with five children, and Scan, Menu_DTMF and Menu_Contacts with
            // two each.
            Menu = new List<VMMenu> {
                new VMMenu("Menu_Info","/HD2/Info" ),
                new VMMenu("Menu_FreqSet", "/HD2/FreqSet"),

                new VMMenu("Menu_BasicSettings", "", "", new List<VMMenu>
                {
                    new VMMenu("Menu_Settings", "/HD2/Settings"),
                    new VMMenu("Menu_KeySettings", "/HD2/KeySetting"),
                    new VMMenu("One Touch Call", "/HD2/OneTouchCall"),
                    new VMMenu("QuickText", "/HD2/QuickTextInfo"),
                    new VMMenu("RadioIDList", "/HD2/RadioIdList"),
                }),

                new VMMenu("Menu_Channel", "/HD2/Channel"),
                new VMMenu("Menu_Zone", "/HD2/Zone"),

               new VMMenu("Scan", "", "", new List<VMMenu>
               {
                    new VMMenu("Menu_Scan", "/HD2/Scan"),
                    new VMMenu("VFOSCAN","/HD2/VFOScan")
               }),

               new VMMenu("Menu_DTMF", "", "", new List<VMMenu>
               {
                    new VMMenu("Menu_DTMFSettings", "/HD2/DTMFSetting"),
                    new VMMenu("Menu_DTMFList", "/HD2/DTMFList"),
               }),

                new VMMenu("Menu_FM", "/HD2/FM"),

                new VMMenu("Menu_Contacts", "", "", new List<VMMenu>
                {
                    new VMMenu("Menu_PriorityContacts", "/HD2/FavoriteContactInfo"),
                    new VMMenu("Menu_AddressBookContacts", "/HD2/AddressBookContacts")
                }),

                new VMMenu("Menu_Emer", "/HD2/Emer"),
                new VMMenu("RXGroupList", "/HD2/RxGroupsCallInfo"),
                new VMMenu("Encryption", "/HD2/EncryptInfo"),
            };
        }

        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
