/*
 * Lists scan sheets beside a separate count field that starts at one.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_ScanList
    {
        /// <summary>
        /// 信道扫描个数
        /// </summary>
        public int ScanSheetCount = 1;
        public List<HA1UV_Scan> ScanSheetList = new List<HA1UV_Scan>();
    }
}
