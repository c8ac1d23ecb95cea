/*
 * Defines the per-row view of the DTMF code table and the option tables behind the page's selects.
 * A DtmfRow reads and writes one index of the RA89_Dtmf arrays Enable, Type and Code. A type
 * choice is written at once. Typed codes are buffered in the row and are written, together with
 * the Enable flag, only when CommitAll runs on blur or on a row switch. RA89UiOptions builds every
 * option list with 0-based Ids and splits labels joined by " / " by culture for display.
 */
using System.Linq;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.RA89
{
    public partial class DTMF
    {
        /// <summary>
        /// One row of the 16-group DTMF code table. Holds the row index and model
        /// so every cell and select handler binds to a single source object.
        /// </summary>
        private sealed class DtmfRow
        {
            /// <summary>
            /// Shared page model; the row changes only the entries at its own index.
            /// </summary>
            private readonly RA89_Dtmf model;
            private readonly int index;
            /// <summary>
            /// Called on each read, so labels follow the current culture instead of the one at
            /// construction.
            /// </summary>
            private readonly System.Func<string> cultureNameProvider;

            public DtmfRow(RA89_Dtmf model, int index, System.Func<string> cultureNameProvider)
            {
                this.model = model;
                this.index = index;
                this.cultureNameProvider = cultureNameProvider;
            }

            /// <summary>
            /// OnClickRow sets this on the clicked row and clears it on the previously active one.
            /// </summary>
            public bool IsEdit { get; set; }

            // Selecting a type on a disabled row enables it with the default code.
            // Disabled rows keep their stored Type/Code but show as empty.
            public bool IsRowEnabled => model.Enable[index];

            public string TypeText
            {
                get
                {
                    // Disabled rows display nothing, even though Type keeps its value.
                    if (!IsRowEnabled)
                    {
                        return string.Empty;
                    }
                    // Looks up the type label by Id, e.g. Type 1 with a non-zh culture shows
                    // "ANI"; an unknown Id shows its number.
                    return RA89UiOptions.Label(RA89UiOptions.DialType, model.Type[index], cultureNameProvider());
                }
            }

            public string TypeSelectValue
            {
                // Invariant text of the stored type, matching the Value strings built for the
                // dial-type select.
                get => IsRowEnabled ? model.Type[index].ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
                set
                {
                    // Empty or unparsable input leaves the model unchanged.
                    if (string.IsNullOrEmpty(value) || !int.TryParse(value, out var idx))
                    {
                        return;
                    }
                    // Only Ids in DialType are accepted; with two entries that means 0 or 1.
                    if (idx < 0 || idx >= RA89UiOptions.DialType.Count)
                    {
                        return;
                    }
                    // Read before the write so a disabled row can be detected. For example,
                    // choosing "1" on a disabled row stores Type 1, Code "123456789" and Enable
                    // true, while on an enabled row only Type changes.
                    var wasEnabled = model.Enable[index];
                    model.Type[index] = idx;
                    if (!wasEnabled)
                    {
                        model.Code[index] = DefaultCode;
                        model.Enable[index] = true;
                    }
                }
            }

            // Typing only updates this display buffer. The model write and the
            // matching Enable flag are applied together on commit (blur or row switch).
            private string _codeText;
            public string CodeValue
            {
                // Pending text wins. Otherwise the stored code is shown, but only for enabled
                // rows, and null shows as empty.
                get => _codeText ?? (model.Enable[index] ? (model.Code[index] ?? string.Empty) : string.Empty);
                // For example, typing "1a#x" buffers "1A#"; the model is untouched until CommitAll
                // runs.
                set => _codeText = NormalizeDtmfText(value, CodeMaxLength);
            }

            /// Mxl.Web's OnBlur is async; commit and hand back a completed task.
            public System.Threading.Tasks.Task CodeOnBlur()
            {
                // Same commit as a row switch; returning a completed task fits the async handler.
                CommitAll();
                return System.Threading.Tasks.Task.CompletedTask;
            }

            /// <summary>
            /// Flush the pending Code text into the model together with Enable
            /// (every call site is a leave event: blur / switching rows).
            /// </summary>
            public void CommitAll()
            {
                // A null buffer means nothing was typed since the last commit, so the stored code
                // and Enable stay as they are.
                if (_codeText == null)
                {
                    return;
                }
                model.Code[index] = _codeText;
                // Enable follows the text: "" stores an empty code and disables the row, while
                // "12#" enables it.
                model.Enable[index] = _codeText.Length > 0;
                // Resetting the buffer makes later reads come from the model again.
                _codeText = null;
            }
        }

        private static class RA89UiOptions
        {
            /// <summary>
            /// Ids are positions: the first entry is 0 and "ANI" is 1.
            /// </summary>
            public static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> DialType = Items("None / 无", "ANI");
            public static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> DtmfSendTime = Items("50 ms", "100 ms", "200 ms", "300 ms", "500 ms");
            public static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> Separator = Items("A", "B", "C", "D", "*", "#");
            public static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> GroupCall = Items("Off / 关闭", "A", "B", "C", "D", "*", "#");
            public static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> DecodeResponse = Items("Off / 关闭", "Beep / 提示音", "Beep & Reply / 提示音并应答");
            /// <summary>
            /// Eleven entries, with Id n labeled n × 100 ms, i.e. 0 to 1000 ms in 100 ms steps.
            /// </summary>
            public static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> FirstDigitTime = Range(11, i => $"{i * 100} ms / {i * 100} 毫秒");
            /// <summary>
            /// 26 entries labeled 0 to 25 with no separator, so DisplayName returns them unchanged.
            /// </summary>
            public static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> AutoResetTime = Range(26, i => i.ToString(System.Globalization.CultureInfo.InvariantCulture));
            public static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> PttIdType = Items("None / 无", "Begin / 开始", "End / 结束", "Begin & End / 开始和结束");

            public static string Label(System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> items, int value, string cultureName)
            {
                // Falls back to the number itself when no entry has that Id, e.g. 5 in DialType
                // gives "5".
                return DisplayName(items.FirstOrDefault(item => item.Id == value)?.Name ?? value.ToString(System.Globalization.CultureInfo.InvariantCulture), cultureName);
            }

            public static string DisplayName(string label, string cultureName)
            {
                if (string.IsNullOrEmpty(label))
                {
                    return string.Empty;
                }

                // Ordinal search for the " / " joint. Labels without it, such as "ANI" or "50 ms",
                // read the same in every culture.
                var separatorIndex = label.IndexOf(" / ", System.StringComparison.Ordinal);
                if (separatorIndex < 0)
                {
                    return label;
                }

                // Cultures starting with "zh", in any case, get the text after the joint. All
                // others, including null, get the text before it, e.g. "Off / ..." shows as "Off"
                // for "en-US".
                return cultureName?.StartsWith("zh", System.StringComparison.OrdinalIgnoreCase) == true
                    ? label.Substring(separatorIndex + 3)
                    : label.Substring(0, separatorIndex);
            }

            private static System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> Items(params string[] labels)
            {
                // The Select overload with an index gives Ids in argument order, starting at 0.
                return labels.Select((label, id) => new ZentaRo.Model.VM.ComBoboxType
                {
                    Id = id,
                    Name = label
                }).ToList();
            }

            private static System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> Range(int count, System.Func<int, string> label)
            {
                // Ids run from 0 to count − 1, and the callback supplies each label.
                return System.Linq.Enumerable.Range(0, count).Select(id => new ZentaRo.Model.VM.ComBoboxType
                {
                    Id = id,
                    Name = label(id)
                }).ToList();
            }
        }
    }
}
