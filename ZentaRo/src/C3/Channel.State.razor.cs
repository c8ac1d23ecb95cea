/*
 * Holds state for the partial Blazor page routed at /C3/Channel: the ComBoboxType option lists,
 * the C3_Channel being shown, a C3_Settings object and an edit flag.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Utils;
using System.Collections.Generic;

namespace ZentaRo.Pages.C3
{
    [Route("/C3/Channel")]
    public partial class Channel : ProComponentBase
    {
        /// <summary>
        /// None of these lists is initialized here, so each stays null until it is assigned.
        /// </summary>
        private List<ComBoboxType> BandWidthList { get; set; }
        private List<ComBoboxType> ChannelPowerList { get; set; }
        private List<ComBoboxType> TailEliminationList { get; set; }
        private List<ComBoboxType> LaunchTimeList { get; set; }
        private List<ComBoboxType> LaunchPermissionsList { get; set; }
        private List<ComBoboxType> IsOffline_ReversalEnableList { get; set; }
        private List<ComBoboxType> ScrambleList { get; set; }

        /// <summary>
        /// Starts as an empty instance rather than null, as does Settings below.
        /// </summary>
        private C3_Channel ChannelCurrentItem { get; set; } = new();

        private C3_Settings Settings { get; set; } = new();

        private bool IsNeedEdit { get; set; } = false;

        /// <summary>
        /// The list C3Cps keeps these channels under; the VFO channel page shows its VFO channels.
        /// </summary>
        protected virtual string ChannelKey => "C3_ChannelData";


    }
}
