/*
 * Provides the fixed left-hand navigation tree for the HA1UV pages: the constructor builds the
 * list once and GetLeftMenu hands it out. Entries appear in list order. The DTMF entry carries two
 * child entries instead of pointing at a single page.
 */
using ZentaRo.Model.Abstract;
using ZentaRo.Model.Common;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.HA1UV
{
    public class HA1UV_LeftMenu : IMenu
    {
        List<VMMenu> Menu = null;

        public HA1UV_LeftMenu()
        {
            Menu = new List<VMMenu>()
            {   
                new VMMenu("Menu_Info","/HA1UV/Info","",0,"",""),
                new VMMenu("Menu_Settings", "/HA1UV/Settings", "", 0, "", ""),
                new VMMenu("Menu_Zone","/HA1UV/Zone","",0,"",""),
                new VMMenu("Menu_Emer","/HA1UV/Emer","",0,"",""),
                new VMMenu("Menu_Channel","/HA1UV/Channel","",0,"",""),
                new VMMenu("Menu_DTMF","/HA1UV/DTMF","",new List<VMMenu>
				{
					new VMMenu("Menu_DTMFSettings","/HA1UV/DTMF/DTMFSettings","",0,"",""),
					new VMMenu("Menu_DTMFList","/HA1UV/DTMF/DTMFList","",0,"","")
				},0),
                new VMMenu("Menu_Scan","/HA1UV/Scan","",0,"",""),
                new VMMenu("VFOSCAN","/HA1UV/VFOScan","",0,"",""),
                new VMMenu("PowerOnOrBootImage","/HA1UV/PowerOnImage","",0,"","")
            };
        }

        /// <summary>
        /// Returns the same list instance on every call. A caller that adds or removes items
        /// changes the menu seen by all later callers of this object.
        /// </summary>
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
