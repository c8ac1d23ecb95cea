using System.Collections;
using CpsHelper.Spec;
using CpsHelper.Spec.SYVENEX.Model;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.SYVENEX
{
    /// <summary>
    /// The scan lists of SYVENEX, B5 and PR33 (SYVENEX_ScanData). A SYVENEX scan list holds channel
    /// numbers (ChNum); B5 and PR33 keep one list whose members are the channels' ScanAdd.
    /// </summary>
    [Route("/SYVENEX/Scan")]
    public partial class Scan
    {
        protected override Hashtable Table => SYVENEXCps.SYVENEX_Table;

        protected override string Key => "SYVENEX_ScanData";

        private bool IsB5 => Table["CurrentRadioType"] is "MateTalk B5" or "PR33";

        /// <summary>The scan lists SYVENEXCps reads and writes: its ScanData's (B5ScanData's) array.</summary>
        private int Max => IsB5 ? new SyvenexDataModel.B5ScanData().scanInfo.Length : new SyvenexDataModel.ScanData().scanInfo.Length;

        protected override IEnumerable<ComBoboxType> Channels =>
            (Table["SYVENEX_ChannelData"] as List<SYVENEX_Channel> ?? new()).Select(l => new ComBoboxType { Id = l.ChNum, Name = $"{l.Index}" });
    }
}
