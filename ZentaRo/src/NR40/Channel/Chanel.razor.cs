/*
 * Partial Blazor page, routed at /NR40/Chanel, holding two static lists that every instance of the
 * page shares.
 */
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using System.Collections.Generic;

namespace ZentaRo.Pages.NR40.Channel {

    /*   频道配置页面 */
    [Route("/NR40/Chanel")]
    public partial class Chanel : ProComponentBase
    {
        /// <summary>
        /// These static fields start as null and are shared across the whole process rather than
        /// per page.
        /// </summary>
        public static List<ComBoboxType> DecSubToneList;
        public static List<ComBoboxType> EncSubToneList;
    }
}
