using System.Collections;
using System.Reflection;
using CpsHelper.Comm;
using CpsHelper.Spec.SYVENEX5.Enum;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Pages.SYVENEX;

namespace ZentaRo.Pages.SYVENEX5
{
    /// <summary>
    /// The SYVENEX5 pages' table: SYVENEX5Cps keeps its data in the RDTP hashTable under the
    /// SYVENEX5_* keys; zones and scan lists hold channel numbers (ChNum). A list holds at most
    /// Max&lt;T&gt;() entries.
    /// </summary>
    public abstract class Syvenex5Page<TData> : SyvenexPage<TData> where TData : class, new()
    {
        protected override Hashtable Table => RDTP_RRCP_ReadAndWrite.hashTable;

        protected override IEnumerable<ComBoboxType> Channels =>
            (Table[nameof(SendOrWriteConstEnum.SYVENEX5_ChannelData)] as List<SYVENEX5_Channel> ?? new()).Select(l => new ComBoboxType { Id = l.ChNum, Name = $"{l.ChNum + 1}" });

        /// <summary>
        /// The entries SYVENEX5Cps reads and writes of a list of T: the count of its layout (the
        /// first ByteModel, as the Cps's ByteFieldHelper takes it).
        /// </summary>
        protected static int Max<T>() => typeof(T).GetCustomAttributes<ByteModelAttribute>().First().ItemsMaxCount;
    }
}
