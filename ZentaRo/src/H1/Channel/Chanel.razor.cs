using Microsoft.AspNetCore.Components;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Mxl.Web.Global;
using System.Runtime.Intrinsics.X86;
using System.Security.Policy;

namespace ZentaRo.Pages.H1.Channel
{
    /// <summary>
    /// H1信道
    /// </summary>
    public partial class Chanel : ProComponentBase
    {
        /// <summary>
        /// CTC/DCS(接收)下拉框
        /// </summary>
        public static List<ComBoboxType> DecSubToneList = null!;

        /// <summary>
        /// CTC/DCS(发射)下拉框
        /// </summary>
        public static List<ComBoboxType> EncSubToneList = null!;
    }
}
