using BlazorComponent;
using CpsHelper;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.DMRService
{
    [Route("/NR40/Recode")]
    [Route("/NR40/RecordingList")]
    public partial class Recode : ProComponentBase
    {
        #region 依赖注入
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        private IPopupService PopupService { get; set; }
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        #endregion

        #region 绑定参数
        /// <summary>
        /// Bound directly by the markup; the delay input limits entry to 0–5 seconds in 0.2 steps.
        /// </summary>
        public NR40_DMRSetting Model = new NR40_DMRSetting();
        #endregion

        #region 定义参数
        /// <summary>
        /// Maps the off/on labels to 0 and 1.
        /// </summary>
        private List<ComBoboxType> IsOpenList = new List<ComBoboxType> {
           new(){ Name= "关闭",Id=0},
           new(){ Name= "开启",Id=1},
        };
        #endregion
        #region 方法定义
        protected override Task OnInitializedAsync()
        {
            // Reuses the NR40_DMRSetting instance already held in the shared table, so the switch and
            // delay bindings edit the configuration that is later written to the radio; if the
            // entry is missing or of another type, edits stay on a private default object.
            if (NR40Cps.NR40_Table[typeof(NR40_DMRSetting).Name] is NR40_DMRSetting Recode)
            {
                Model = Recode;
            }
            return base.OnInitializedAsync();
        }

        #endregion
    }
}
