using ZentaRo.Model.Spec.NR40.Data;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Common
{
    /// <summary>
    /// The tone lists the channel pages copy, from the tone texts of ComboboxData ("67.0", "D023N",
    /// "D023I"): each entry's Name and Value are the text, Ids run from 1 (the pages put their own
    /// Off entry at 0 before them).
    /// </summary>
    public static partial class CommonItems
    {
        static CommonItems()
        {
            CTCSS_DCSList = ToneItems(ComboboxData.ChannelDecSubToneList);
            // The 38 standard tones (ComboboxData lists them ahead of its extra tones) and the
            // normal DCS codes.
            CTC_DCS_121_List = ToneItems(ComboboxData.AnalogSubsoneList.Take(38).Concat(ComboboxData.DecNSubsoneList));
        }

        private static List<CTCSS_DCSComBoboxType> ToneItems(IEnumerable<string> tones) =>
            tones.Select((l, i) => new CTCSS_DCSComBoboxType { Id = i + 1, Name = l, Value = l }).ToList();
    }
}
