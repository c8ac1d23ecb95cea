using Microsoft.AspNetCore.Components;
using ZentaRo.Services;
using ZentaRo.Model.Common;

namespace ZentaRo.Pages.Classic
{
    /// <summary>
    /// What a classic-protocol model's Cps keeps of the radio itself. FrequencyStart and FreqList
    /// are left null where it keeps no range or no band.
    /// </summary>
    public partial class ClassicInfo
    {
        [Inject] ISessionStorageService SessionStorageSer { get; set; }

        [Parameter] public string MachineCode { get; set; }

        [Parameter] public string FrequencyStart { get; set; }

        [Parameter] public string FrequencyEnd { get; set; }

        [Parameter] public List<FrequencyRange> FreqList { get; set; }

        [Parameter] public int? FreqType { get; set; }

        [Parameter] public EventCallback<int?> FreqTypeChanged { get; set; }

        /// <summary>
        /// The model picked on Connect or New; it names the picture, and the model where the Cps
        /// keeps no machine code.
        /// </summary>
        private string Spec { get; set; }

        private string ProductImage => $"img/spec/{Spec}.png";

        protected override async Task OnInitializedAsync()
        {
            Spec = await SessionStorageSer.GetItem<string>("Spec");
        }
    }
}
