using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class DTMFList
    {
        protected override string Key => "HA2_DTMFData";

        /// <summary>
        /// The option lists of the HA1G sheet of the same fields.
        /// </summary>
        protected override Dictionary<string, IList> Options { get; } = new()
        {
            ["DTMFCodeLength"] = HA1G_Array.DTMFCodeLengthArray,
            ["GroupCode"] = HA1G_Array.GroupCodeArray,
        };
    }
}
