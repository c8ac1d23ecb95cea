/*
 * Code-behind for a Blazor page that edits a list of FM presets stored in RM15Cps.RM15_Table under
 * the key "RM15_FMData". On initialization it loads the stored entries, clears their edit flags
 * and fills in each step label. Input and blur handlers tidy the alias and frequency text as the
 * user types. OnAdd appends a preset, and DeleteItem removes one, renumbers the rest and writes
 * the list back through SaveConfig. OnClickRow keeps at most one row in edit mode by tracking it
 * in CurrentItem.
 */
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.RM15
{
    public partial class FM : ProComponentBase
    {
        public List<RM15_FM> List_Model { get; set; }
        public RM15_FM CurrentItem { get; set; }
        protected override Task OnInitializedAsync()
        {
            // The `as` cast gives null when the stored value is not a List<RM15_FM>, so that case
            // falls through to the empty list below.
            var BasicData = RM15Cps.RM15_Table["RM15_FMData"] as List<RM15_FM>;
            if (BasicData != null && BasicData.Count > 0)
            {
                //只取第一个频道
                List_Model = BasicData.Take(1).ToList();
                List_Model.ForEach(l =>
                {
                    l.IsEdit = false;
                    // Resolves the stored FreqStep id to its display name so the step column has
                    // text on first render.
                    FreqStepOnChange(l);
                });
            }
            else
            {
                List_Model = new List<RM15_FM>();
            }
            return base.OnInitializedAsync();
        }
        private async void AliasOnInput(RM15_FM item)
        {
            if (!string.IsNullOrEmpty(item.Alias))
            {
                // Trims the alias with CommUtil.SubstringByBytes, using a limit of 12, on every
                // keystroke.
                item.Alias = CommUtil.SubstringByBytes(item.Alias.ToString(), 12);
            }
        }
        private  async void FreOnInput(RM15_FM item)
        {
            item.FreStr = CommUtil.GetNumStr(item.FreStr, 5);
        }
        private async void FreOnBlur(RM15_FM item)
        {
            // Range is 76 to 108 MHz; input that yields null keeps the previous frequency.
            decimal? num = CommUtil.GetNumByStrAndMaxAndMin(item.FreStr, 76, 108);
            item.Fre = num ?? item.Fre;
            // F5 rewrites the text from the stored value, so 98.1 shows as "98.10000" and rejected
            // input is replaced by the previous frequency.
            item.FreStr = string.Format("{0:F5}", item.Fre);
        }
        List<ComBoboxType> FreqStepList { get; set; } = new List<ComBoboxType>(){
            new ComBoboxType(){Name="100KHZ",Id=1},
            new ComBoboxType(){Name="200KHZ",Id=2},
            new ComBoboxType(){Name="300KHZ",Id=3},
            new ComBoboxType(){Name="400KHZ",Id=4},
            new ComBoboxType(){Name="500KHZ",Id=5},
            new ComBoboxType(){Name="600KHZ",Id=6},
            new ComBoboxType(){Name="700KHZ",Id=7},
            new ComBoboxType(){Name="800KHZ",Id=8},
            new ComBoboxType(){Name="900KHZ",Id=9},
            new ComBoboxType(){Name="1MKZ",Id=10},};
        /// <summary>
        /// An id with no match in FreqStepList leaves FreqStepStr unchanged.
        /// </summary>
        private async void FreqStepOnChange(RM15_FM item)
        {
            if (item.FreqStep.HasValue && FreqStepList != null && FreqStepList.Any(l => l.Id.Equals(item.FreqStep)))
            {
                item.FreqStepStr = FreqStepList.Find(l => l.Id.Equals(item.FreqStep)).Name ?? "";
            }
        }

        private async void OnAdd()
        {
            int FreqStep = 2;

            if (List_Model == null)
            {
                List_Model = new List<RM15_FM>();
            }
            // At most 10 presets are allowed, and an error snackbar appears at the limit.
            if (List_Model.Count >= 10)
            {
                ShowMsgInfo(T("AddOutOfRange"), BlazorComponent.AlertTypes.Error);
                return;
            }
            var maxFre = List_Model?.Max(l => l.Fre);
            var max = maxFre + (decimal?)FreqStep;
            // If the highest frequency is 107.5, adding the step of 2 gives 109.5, which the next
            // check clamps to 108. A null result falls back to 76.
            decimal Fre = max ?? 76;
            if (Fre > 108)
                Fre = 108;
            var PresetItem = new RM15_FM()
            {
                Fre = Fre,
                FreStr = string.Format("{0:###0.00000}", Fre),
                Index = (List_Model?.Max(L => L.Index) ?? 0) + 1
            };
            List_Model.Add(PresetItem);
            StateHasChanged();
        }

        [Inject]
        private ZentaRo.Services.UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        private IPopupService PopupService { get; set; }
        [Inject]
        private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }
        private async void DeleteItem(RM15_FM item)
        {
            // The last remaining preset cannot be deleted.
            if (List_Model.Count == 1)
            {
                return;
            }
            List_Model.Remove(item);
            // Renumbers the rows 1..n so indices stay contiguous after a removal from the middle.
            for (int i = 0; i < List_Model.Count; i++)
            {
                List_Model[i].Index = i + 1;
            }
            SaveConfig();
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Clearing the previous row's flag before setting the new one keeps a single row editable
        /// at a time.
        /// </summary>
        private async Task OnClickRow(RM15_FM model)
        {
            if (CurrentItem != null)
            {
                CurrentItem.IsEdit = false;
            }
            model.IsEdit = true;
            CurrentItem = model;
            StateHasChanged();
        }

        private bool SaveConfig()
        {
            try
            {
                // Removing the key first lets Add store the current list without colliding with
                // the existing entry.
                if (RM15Cps.RM15_Table.ContainsKey("RM15_FMData"))
                {
                    RM15Cps.RM15_Table.Remove("RM15_FMData");
                }
                RM15Cps.RM15_Table.Add("RM15_FMData", List_Model);
                return true;
            }
            catch (Exception SaveConfigEx)
            {
                // Exceptions are logged and reported as false rather than thrown to the caller.
                LogsUtil.Info(SaveConfigEx.ToString());
                return false;
            }
        }

        private Task ShowMsgInfo(string content, BlazorComponent.AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
