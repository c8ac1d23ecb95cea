using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using H1_Data_Global = CpsHelper.Spec.H1.Model.H1_Data_Global;

namespace ZentaRo.Pages.H1.Common
{
    /// <summary>
    /// The H1 FM radio: its receive settings and up to 100 memory frequencies, the H1_Radio that
    /// H1Cps keeps under "H1_Radio" (edited in place, so Write and Save see each change).
    /// </summary>
    [Route("/H1/FM")]
    public partial class FM : ProComponentBase
    {
        public H1_Radio Model = new H1_Radio();

        /// <summary>The memory channel the radio tunes: 1 to the number of memory frequencies.</summary>
        private List<ComBoboxType> MemoryChannels => Model.FMFreqList.Select((l, i) => new ComBoboxType { Id = i + 1, Name = $"{i + 1}  {l.FrequencyStr}" }).ToList();

        protected override Task OnInitializedAsync()
        {
            if (H1Cps.H1_Table?["H1_Radio"] is H1_Radio radio)
            {
                Model = radio;
            }
            Model.FMFreqList ??= new List<H1_FMFreq>();
            return base.OnInitializedAsync();
        }

        private void OnAdd()
        {
            // The radio keeps 100 FM frequencies.
            if (Model.FMFreqList.Count >= 100)
            {
                return;
            }
            Model.FMFreqList.Add(new H1_FMFreq { ChAvild = true, ScanAdd = 0, Frequency = 76, FrequencyStr = "76.00000" });
        }

        private void DeleteItem(H1_FMFreq item)
        {
            Model.FMFreqList.Remove(item);
        }

        /// <summary>
        /// FM runs from 76 to 108 MHz: a number outside is set to the nearer end, text that is no
        /// number leaves no frequency; the text is shown again with five decimals.
        /// </summary>
        private static double? CheckFreq(string text, Action<string> show)
        {
            double? freq = double.TryParse(text, out var value) ? Math.Clamp(value, H1_Data_Global.MinRadioFre, H1_Data_Global.MaxRadioFre) : null;
            show($"{freq:##0.00000}");
            return freq;
        }
    }
}
