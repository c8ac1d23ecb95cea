/*
 * Builds the NR40 left menu once, in the constructor, as a two-level tree of VMMenu entries, and
 * GetLeftMenu hands that tree to callers through IMenu.
 */
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.NR40
{
    public class NR40_LeftMenu : IMenu
    {
        /// <summary>
        /// Filled once per instance; GetLeftMenu returns this same list object, so a caller that
        /// adds or removes entries changes what every later call on this instance returns.
        /// </summary>
        private List<VMMenu> Menu;

        public NR40_LeftMenu()
        {
            // Entries keep the order written here. Leaf entries pass a label and a route; group
            // entries pass empty strings and a child list instead, e.g. CommonSetting holds
            // Settings and Buttons.
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info","/NR40/Info"),
                new VMMenu("Zone","/NR40/Zone"),
                new VMMenu("Channel Information","/NR40/Chanel"),
                new VMMenu("CommonSetting","","",new List<VMMenu>()
                {
                    new VMMenu("Settings","/NR40/SetRadio"),
                    new VMMenu("Buttons","/NR40/KeyOpt"),
                }),
                new VMMenu("DMRServices","","",new List<VMMenu>()
                {
                    new VMMenu("Basic","/NR40/DMRSetting"),
                    new VMMenu("Encrypt","/NR40/EncryptInfo"),
                    new VMMenu("Contact","/NR40/ContactInfo"),
                    new VMMenu("RXGroupList","/NR40/RxGroupsCallInfo"),
                    new VMMenu("RadioIDList","/NR40/RadioId"),
                    new VMMenu("One Touch Call","/NR40/OneTouchCall"),
                }),
                new VMMenu("Scan","","",new List<VMMenu>()
                {
                    new VMMenu("ScanList","/NR40/ScanList")
                }),
                new VMMenu("Emergency","","",new List<VMMenu>()
                {
                    new VMMenu("LoneWorker","/NR40/LoneWorker"),
                    new VMMenu("ManDown","/NR40/ManDown"),
                    new VMMenu("EmergencyList","NR40/DigitalSystem")
                }),
                new VMMenu("RecordingList","/NR40/RecordingList"),
            };
        }
        /// <summary>
        /// Hands back the stored list itself, not a copy.
        /// </summary>
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
