/*
 * Blazor page at route /NR40/Paramater that holds a five-tone parameter model and fills three
 * dropdown option lists during initialization. The lists are filled first, and then the base
 * initialization is awaited. Each toolbar handler follows the same shape: work inside a try block,
 * with any exception written to LogsUtil.Info.
 */
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.NR40.AnalogServices.FiveTone
{
    [Route("/NR40/Paramater")]
    public partial class Paramater : ProComponentBase
    {
        /// <summary>
        /// Created with the component instance, so it starts non-null unless code reassigns the
        /// public field.
        /// </summary>
        public NR40_FiveSystemPara Model = new NR40_FiveSystemPara();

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
        /// <summary>
        /// After initialization, KeyIds and LooseKeyIds each hold a single entry with Name "1",
        /// Value "1" and Id 1.
        /// </summary>
        private List<CTCSS_DCSComBoboxType> KeyIds = new List<CTCSS_DCSComBoboxType>();
        private List<CTCSS_DCSComBoboxType> LooseKeyIds = new List<CTCSS_DCSComBoboxType>();
        /// <summary>
        /// Gets four entries whose Value strings run from 13205 to 13208 in order; their Id is left
        /// at its default.
        /// </summary>
        private List<CTCSS_DCSComBoboxType> DecodTypes = new List<CTCSS_DCSComBoboxType>();
        /// <summary>
        /// Blazor calls this once per component instance, and the field initializers give each
        /// instance fresh lists, so the entries are added once.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            KeyIds.Add(new CTCSS_DCSComBoboxType()
            {
                Name = "1",
                Value = "1",
                Id = 1
            });
            LooseKeyIds.Add(new CTCSS_DCSComBoboxType()
            {
                Name = "1",
                Value = "1",
                Id = 1
            });
            DecodTypes.Add(new CTCSS_DCSComBoboxType()
            {
                Name = "解码 1",
                Value = "13205"
            });
            DecodTypes.Add(new CTCSS_DCSComBoboxType()
            {
                Name = "解码 2",
                Value = "13206"
            });
            DecodTypes.Add(new CTCSS_DCSComBoboxType()
            {
                Name = "解码 3",
                Value = "13207"
            });
            DecodTypes.Add(new CTCSS_DCSComBoboxType()
            {
                Name = "解码 4",
                Value = "13208"
            });
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// The catch turns any exception into an info log entry, so the caller's await never
        /// faults.
        /// </summary>
        private async Task OnClose()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }
        /// <summary>
        /// Same try-and-log pattern as OnClose.
        /// </summary>
        private async Task OnPrint()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }
        private async Task OnHelp()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }
        /// <summary>
        /// OnUp and OnDown share this pattern.
        /// </summary>
        private async Task OnUp()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }
        /// <summary>
        /// Like OnUp, it logs and swallows exceptions rather than rethrowing.
        /// </summary>
        private async Task OnDown()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }
    }
}
