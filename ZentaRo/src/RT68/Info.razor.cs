/*
 * Provides the code-behind for a Blazor page that shows RT68 parameter info read from the shared
 * table `CpsHelper.Spec.RT68Cps.hashTable`. Each time parameters are set, `LoadData` takes the
 * "ParaInfo" entry, or an empty model, trims its frequency list and copies `FreqType` into
 * `FreqTypeValue`. `FreqOnSelect` then commits a changed `FreqTypeValue` and seeds default
 * "ChannelData" when the table has none.
 */
using Microsoft.AspNetCore.Components;

using Masa.Blazor;

using Mxl.Web.Global;
using Mxl.Web.Services;

using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.RT68
{
    public partial class Info : ProComponentBase
    {
        #region 依赖注入
        [Parameter]
        public string currentStr { get; set; }
        [Inject] UtilService UtilSer { get; set; }
        [Inject] AvaloniaFileService FileService { get; set; }
        [Inject] IPopupService PopupService { get; set; }
        [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }
        [Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Inject] ILocalStorageService LocalStorageSer { get; set; }

        #endregion
        private string ProductImage { get; set; }
        private Model.Spec.RT68_Info Model { get; set; }

        protected override Task OnInitializedAsync()
        {
            ProductImage = "img/spec/RT68.png";
            return base.OnInitializedAsync();
        }

        protected override async Task OnParametersSetAsync()
        {
            // Runs on every parameter set, so the model is re-read from the shared table each
            // time.
            this.LoadData();
        }

        #region 加载数据
        private void LoadData()
        {
            // A missing table, a missing key or an entry of another type (the `as` cast yields
            // null) all end in the empty model below.
            if (CpsHelper.Spec.RT68Cps.hashTable is not null && CpsHelper.Spec.RT68Cps.hashTable.ContainsKey("ParaInfo"))
            {
                this.Model = CpsHelper.Spec.RT68Cps.hashTable["ParaInfo"] as Model.Spec.RT68_Info;
            }
            if (this.Model is null)
            {
                this.Model = new();
            }

            // Removes `mid` items starting at `mid`: with 5 items, `mid` is 2, indices 2 and 3 go
            // and 3 items remain; with 0 or 1 items nothing is removed.
            int mid = this.Model.FreqList.Count / 2;
            if (0 < mid)
            {
                this.Model.FreqList.RemoveRange(mid, mid);
            }
            // `FreqTypeValue` is the editable copy; `FreqOnSelect` compares it against `FreqType`
            // to detect a change.
            this.Model.FreqTypeValue = this.Model.FreqType;
        }
        #endregion

        #region 点击频段
        private async Task FreqOnSelect()
        {
            if (this.Model.FreqTypeValue != this.Model.FreqType)
            {
                this.Model.FreqType = this.Model.FreqTypeValue;
                // Channels are seeded only when the table exists and holds no "ChannelData", so
                // existing channel data is kept.
                if (CpsHelper.Spec.RT68Cps.hashTable is not null && !CpsHelper.Spec.RT68Cps.hashTable.ContainsKey("ChannelData"))
                {
                    List<Model.Spec.RT68_Channel> data = new();
                    // Builds 16 channels with `ChNum` 0 to 15 and display `Index` "1" to "16".
                    for (int i = 0; i < 16; i++)
                    {
                        data.Add(new()
                        {
                            ChannelSheetIndex = i,
                            ChNum = i,
                            Index = $"{i + 1}",
                        });
                    }
                    if (CpsHelper.Spec.RT68Cps.hashTable.ContainsKey("ChannelData"))
                    {
                        CpsHelper.Spec.RT68Cps.hashTable.Remove("ChannelData");
                    }
                    CpsHelper.Spec.RT68Cps.hashTable["ChannelData"] = data;
                }
            }
        }
        #endregion
    }
}
