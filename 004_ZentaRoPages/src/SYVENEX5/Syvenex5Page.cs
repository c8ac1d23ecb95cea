using System.Collections;
using CpsHelper.Comm;
using CpsHelper.Spec.SYVENEX5.Enum;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Pages.SYVENEX;

namespace ZentaRo.Pages.SYVENEX5
{
    /// <summary>
    /// The SYVENEX5 pages' table: SYVENEX5Cps keeps its data in the RDTP hashTable under the
    /// SYVENEX5_* keys; zones and scan lists hold channel numbers (ChNum).
    /// </summary>
    public abstract class Syvenex5Page<TData> : SyvenexPage<TData> where TData : class, new()
    {
        protected override Hashtable Table => RDTP_RRCP_ReadAndWrite.hashTable;

        protected override IEnumerable<ComBoboxType> Channels =>
            (Table[nameof(SendOrWriteConstEnum.SYVENEX5_ChannelData)] as List<SYVENEX5_Channel> ?? new()).Select(l => new ComBoboxType { Id = l.ChNum, Name = $"{l.ChNum + 1}" });
    }
}
