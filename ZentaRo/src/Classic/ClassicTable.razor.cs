using System.Globalization;
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.Classic
{
    /// <summary>
    /// The channel list of the classic-protocol models: the fields named in Fields (those the
    /// model's Cps reads and writes) of each channel in Items, edited in place.
    /// </summary>
    public partial class ClassicTable<TRow>
    {
        [Parameter] public List<TRow> Items { get; set; }

        [Parameter] public string[] Fields { get; set; }

        /// <summary>
        /// The power names by the value the Cps keeps (Low, High for one bit); without them the
        /// power is a number.
        /// </summary>
        [Parameter] public List<string> Powers { get; set; }

        /// <summary>
        /// The row being edited.
        /// </summary>
        private TRow Current { get; set; }

        /// <summary>
        /// The tone list of 001 after "0", which these Cps classes read for no tone and write as
        /// none.
        /// </summary>
        private List<CTCSS_DCSComBoboxType> Tones { get; set; }

        protected override void OnInitialized()
        {
            Tones = [new() { Name = T("OFF"), Value = "0", Id = 0 }, .. CommonItems.CTCSS_DCSList];
        }

        /// <summary>
        /// A tone as the list writes it: the Cps classes read an analog tone as a number ("67",
        /// "088.5"), the list holds it with one decimal ("67.0", "88.5").
        /// </summary>
        private static string Tone(string value) =>
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var tone)
                ? (tone == 0 ? "0" : tone.ToString("F1", CultureInfo.InvariantCulture))
                : value;

        /// <summary>
        /// The Cps marks the bandwidth and power of some channels fixed (BandWidthFixed, PowerFixed).
        /// </summary>
        private static bool Fixed(TRow row, string field) =>
            typeof(TRow).GetProperty(field == "ChannelPower" ? "PowerFixed" : field + "Fixed")?.GetValue(row) is true;

        private string Text(string field, object value) => value switch
        {
            int power when field == "ChannelPower" && Powers?.Count > power => T(Powers[power]),
            string tone when field.EndsWith("ValueIndex") => Tone(tone) == "0" ? T("OFF") : Tone(tone),
            bool b => T(b ? "BeOn" : "BeOff"),
            double d => d.ToString("F5", CultureInfo.InvariantCulture),
            _ => $"{value}",
        };
    }
}
