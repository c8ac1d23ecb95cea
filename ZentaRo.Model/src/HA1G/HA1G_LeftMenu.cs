/*
 * Builds the fixed navigation list for the HA1G pages and returns it through the IMenu contract;
 * only the DTMF entry nests children, two routes under /HA1G/DTMF.
 */
using System.Collections.Generic;
using ZentaRo.Model.Abstract;
namespace ZentaRo.Model.Spec.HA1G
{
    public class HA1G_LeftMenu : IMenu
    {
        /// <summary>
        /// Filled once in the constructor; no member here changes it afterward.
        /// </summary>
        private List<VMMenu> Menu;
        public HA1G_LeftMenu()
        {
            Menu = new List<VMMenu>
            {
                new VMMenu("Menu_Info", "/HA1G/Info", ""), //设备信息
                new VMMenu("Menu_Settings", "/HA1G/Settings", ""), //设置
                new VMMenu("Menu_Zone", "/HA1G/Zone", "", 0, "", ""),
                new VMMenu("Menu_Emer", "/HA1G/Emer", ""),
                new VMMenu("Menu_Channel", "/HA1G/Channel", ""),
                new VMMenu("Menu_DTMF", "/HA1G/DTMF", "",new List<VMMenu>
                {
                    //DTMFSettings  DTMF系统设置
                   new VMMenu("Menu_DTMFSettings", "/HA1G/DTMF/DTMFSettings", ""),
                   //DTMFList 解码呼号
                   new VMMenu("Menu_DTMFList", "/HA1G/DTMF/DTMFList", ""),
                }, 0),
                new VMMenu("Menu_Scan", "/HA1G/Scan", ""),
                new VMMenu("VFOSCAN", "/HA1G/VFOScan", ""),
                new VMMenu("PowerOnOrBootImage", "/HA1G/PowerOnImage", ""),
            };
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes a caller makes persist in this instance's
        /// menu.
        /// </summary>
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
    }
}
