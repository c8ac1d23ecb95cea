/*
 * Holds the alarm sheets in a list beside a separate count that starts at one.
 */
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class HA1UV_EmerList
    {
        //报警配置表个数
        public int AlarmSheetCount = 1;
        public List<HA1UV_Emer> EmerSheetList = new List<HA1UV_Emer>();
    }
}
