/*
 * Builds the fixed navigation tree for the H1 pages and hands it out through the IMenu contract.
 * The constructor fills one private list of VMMenu entries; entries given a child list have an
 * empty second argument, while leaf entries carry a /H1 path. GetLeftMenu returns that same list,
 * and AddLeftMenu can later append one extra child under a top-level entry named Tool.
 */
using System;
using System.Collections.Generic;
using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.H1
{
    public  class H1_LeftMenu : IMenu
    {
        /// <summary>
        /// Built once per instance in the constructor; both public methods read or change this same
        /// list.
        /// </summary>
        private List<VMMenu> Menu;

        public H1_LeftMenu()
        {

            // The order here is the order entries sit in the list, and nesting reaches three
            // levels, as in AnalogService, DTMFService, DTMFSystem.
            Menu = new List<VMMenu>()
            {
                new VMMenu("Menu_Info", "/H1/RedioInfo", ""),
                new VMMenu("Zone", "/H1/Zone", ""),
                new VMMenu("Channel Information", "/H1/Chanel", ""),
                new VMMenu("CommonSetting", "", "", new List<VMMenu>
                {
                    new VMMenu("Settings", "/H1/SetRadio", ""),
                    new VMMenu("Buttons", "/H1/KeyOpt", ""),
                    new VMMenu("Power Option", "/H1/PowerOption", ""),
                   new VMMenu("Tk_Radio", "/H1/FM", ""),
                   new VMMenu("PowerOnOrBootImage", "/H1/BootImage", "")
                }),
                 new VMMenu("Scan","","",  new List<VMMenu>
                 {
                     new VMMenu("ScanList","/H1/ScanList",""),
                     new VMMenu("VFOSCAN","/H1/CommSetOther3","")
                 }),
                new VMMenu("DMRServices", "", "", new List<VMMenu>
                {

                    new VMMenu("Encryption", "/H1/EncryptInfo", ""),
                    new VMMenu("QuickText", "/H1/QuickTextInfo", ""),
                    new VMMenu("FavoriteContactList", "/H1/FavoriteContactInfo", ""),
                     new VMMenu("LocalAddressContacts", "/H1/ContactInfo", ""),
                    new VMMenu("RXGroupList", "/H1/RxGroupsCallInfo", ""),
                    new VMMenu("TalkAlias", "/H1/TalkAlias", ""),
                    new VMMenu("RadioIDList", "/H1/RadioIdList", ""),
                    new VMMenu("One Touch Call", "/H1/OneTouchCall", "")
                }),

                new VMMenu("AnalogService", "", "",new List<VMMenu>
                {
                    new VMMenu("DTMFService","","",new List<VMMenu>
                    {
                        new VMMenu("DTMFSystem", "/H1/DTMFSystem", "")
                    })
                }),
                new VMMenu("APRS","","",new List<VMMenu>
                {
                     new VMMenu("AprsCommon","/H1/AprsParams",""),
                     new VMMenu("AnalogAprs","/H1/AprsSimulate",""),
                     new VMMenu("DigitalAprs","/H1/AprsDigit","")
                }),
                new VMMenu("Emergency","","",new List<VMMenu>
                {
                     new VMMenu("EmergencySettings","/H1/LoneWorker", ""),
                     new VMMenu("EmergencyList","H1/DigitalSystem","")
                }),
            };



        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller that adds or removes entries changes this
        /// menu for every later caller.
        /// </summary>
        public List<VMMenu> GetLeftMenu()
        {
            return this.Menu;
        }

        /// <summary>
        /// Searches only the top level for an entry named Tool; if none exists, or it has no child
        /// list, the null-conditional chain makes the call do nothing. Each successful call appends
        /// another BytebaseData child, so two calls add it twice.
        /// </summary>
        public void AddLeftMenu()
        {
            this.Menu?.Find(l => l.Name != null && l.Name.Equals("Tool"))?.Children?.Add(new VMMenu("BytebaseData", "/H1/BytebaseData", ""));
        }
    }
}
