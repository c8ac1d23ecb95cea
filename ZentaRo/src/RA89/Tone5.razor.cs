/*
 * Renders and edits the RA89 five-tone signalling data held in a shared RA89_Tone model, showing a
 * 16-row encode table, an 8-row decode table or a settings panel depending on the ToneMode route
 * segment. On initialization the page takes its model objects from CpsHelper's shared hashTable.
 * It pads and cleans the model's lists through RA89ToneShared.EnsureModelShape, then builds one
 * row wrapper per channel index that reads and writes those lists directly. The render helpers
 * build markup by hand with RenderTreeBuilder, each inside its own region so fixed sequence
 * numbers can be reused. Only one row is editable at a time: clicking a row commits the previous
 * row's pending ID text before the clicked row enters edit mode.
 */
using BlazorComponent;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using Newtonsoft.Json;
using ZentaRo.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;

namespace ZentaRo.Pages.RA89
{
    [Route("/RA89/5Tone")]
    [Route("/RA89/5Tone/{ToneMode}")]
    public class Tone5 : ProComponentBase
    {
        /// <summary>
        /// Row counts for the encode and decode tables. EnsureModelShape pads the Tone5 and Tone5Rx
        /// model lists to these lengths, so the row wrappers can index them from 0 to 15 and from 0
        /// to 7 without range checks.
        /// </summary>
        private const int Tone5ChCount = 16;
        private const int Tone5RxChCount = 8;
        /// <summary>
        /// Maximum character counts applied by NormalizeDigits and NormalizeAscii as text is typed.
        /// Characters beyond the limit are dropped rather than rejected.
        /// </summary>
        private const int TargetIdMaxLength = 8;
        private const int Name5MaxLength = 6;
        private const int OwnIdMaxLength = 8;
        private const int PttIdMaxLength = 8;
        private const int RxIdMaxLength = 12;
        private const int RxNameMaxLength = 6;
        /// <summary>
        /// Seed values written when a disabled row is given a type or function. DefaultTargetId has
        /// 5 digits and DefaultRxId has 9, so they fit TargetIdMaxLength 8 and RxIdMaxLength 12.
        /// </summary>
        private const string DefaultTargetId = "12345";
        private const string DefaultRxId = "123456789";
        /// <summary>
        /// DefaultName5 joins this prefix with a two-digit row number, giving five characters such
        /// as "5T-01", which fits Name5MaxLength and RxNameMaxLength of 6.
        /// </summary>
        private const string Name5Prefix = "5T-";
        /// <summary>
        /// Holds one character per digit position of the standard frequency table. Its 16
        /// characters match StandardDigitCount and the 16 slots of each StandardFreqTable row, so
        /// StandardDigits[i] labels freqs[i].
        /// </summary>
        private const string StandardDigits = "0123456789ABCDEF";
        private const int StandardDigitCount = 16;
        /// <summary>
        /// Converted to the string-valued option type that RenderSelectCell uses. Value is the
        /// invariant text of Id, which is the form the row setters TypeSelectValue and
        /// FunctionSelectValue parse back with int.TryParse.
        /// </summary>
        private static readonly List<CTCSS_DCSComBoboxType> DialTypeSelectOptions =
            RA89UiOptions.DialType.Select(item => new CTCSS_DCSComBoboxType
            {
                Id = item.Id,
                Name = item.Name,
                Value = item.Id?.ToString(CultureInfo.InvariantCulture)
            }).ToList();
        private static readonly List<CTCSS_DCSComBoboxType> RxFunctionSelectOptions =
            RA89UiOptions.Tone5RxFunction.Select(item => new CTCSS_DCSComBoboxType
            {
                Id = item.Id,
                Name = item.Name,
                Value = item.Id?.ToString(CultureInfo.InvariantCulture)
            }).ToList();
        /// <summary>
        /// Shared option lists bound through SelectField. Each item's Id is its position in the
        /// list, so the model stores the zero-based index of the chosen entry.
        /// </summary>
        private static readonly List<ComBoboxType> AutoResetOptions = RA89UiOptions.AutoResetTime;
        private static readonly List<ComBoboxType> FirstDigitOptions = RA89UiOptions.FirstDigitTime;
        private static readonly List<ComBoboxType> GroupCallOptions = RA89UiOptions.Tone5GroupCall;
        private static readonly List<ComBoboxType> RepeatToneOptions = RA89UiOptions.Tone5RepeatTone;
        private static readonly List<ComBoboxType> SeparatorOptions = RA89UiOptions.Separator;
        private static readonly List<ComBoboxType> PttIdTypeOptions = RA89UiOptions.PttIdType;
        private static readonly List<ComBoboxType> StandardOptions = RA89UiOptions.Tone5Standard;
        /// <summary>
        /// Values shown under the Hz column of RenderStandardTable, keyed by Model.Tone5Standard.
        /// Key k lines up with the k-th entry of RA89UiOptions.Tone5Standard because Items numbers
        /// labels from 0. Each row has 16 slots in StandardDigits order, and a null slot renders as
        /// an empty cell.
        /// </summary>
        private static readonly Dictionary<int, double?[]> StandardFreqTable = new()
        {
            [0] = [2400, 1060, 1160, 1270, 1400, 1530, 1670, 1830, 2000, 2200, 2800, 810, 970, 885, 2600, 680],
            [1] = [2400, 1060, 1160, 1270, 1400, 1530, 1670, 1830, 2000, 2200, 970, 810, 2800, 885, 2600, 680],
            [2] = [2400, 1060, 1160, 1270, 1400, 1530, 1670, 1830, 2000, 2200, 885, 810, 740, 680, 970, 2600],
            [3] = [2200, 970, 1060, 1160, 1270, 1400, 1530, 1670, 1830, 2000, 885, null, null, null, 2400, null],
            [4] = [2200, 970, 1060, 1160, 1270, 1400, 1530, 1670, 1830, 2000, 825, 740, 2600, 885, 2400, 680],
            [5] = [2200, 970, 1060, 1160, 1270, 1400, 1530, 1670, 1830, 2000, 825, 886, 2600, 856, 2400, null],
            [6] = [1981, 1124, 1197, 1275, 1358, 1446, 1540, 1640, 1747, 1860, 2400, 930, 2247, 991, 2110, 1055],
            [7] = [1981, 1124, 1197, 1275, 1358, 1446, 1540, 1640, 1747, 1860, 1050, 930, 2400, 991, 2110, null],
            [8] = [1981, 1124, 1197, 1275, 1358, 1446, 1540, 1640, 1747, 1860, 1050, 930, 2400, 991, 2110, null],
            [9] = [1981, 1124, 1197, 1275, 1358, 1446, 1540, 1640, 1747, 1860, 1055, 930, 2400, 991, 2110, 2247],
            [10] = [979.8, 903.1, 832.5, 767.4, 707.4, 652.0, 601.0, 554.0, 510.7, 470.8, null, null, null, null, 1062.9, null],
            [11] = [1633, 631, 697, 770, 852, 941, 1040, 1209, 1336, 1477, 1995, 571, 2205, 2437, 1805, 2694],
            [12] = [637.5, 787.5, 937.5, 1087.5, 1237.5, 1387.5, 1537.5, 1687.5, 1837.5, 1987.5, null, null, null, null, 487.5, null],
            [13] = [400, 697, 770, 852, 941, 1209, 1335, 1447, 1633, 1800, 1900, 2000, 2100, 2200, 2300, null]
        };

        /// <summary>
        /// The card body shows exactly one of the three sections, because Show5Enc is true only
        /// when the other two flags are false. Each section has its own sequence number, so the
        /// diff keeps the sections apart when ToneMode changes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MxCard>(0);
            __builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            __builder.AddComponentParameter(2, "Class", "ra89-tone");
            // ChildContent is passed as a RenderFragment attribute, so the nested lambdas number
            // their own frames starting from 0.
            __builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddComponentParameter(1, "Style", "min-height:90%");
                card.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
                {
                    if (Show5Enc)
                    {
                        RenderEncodeTable(content, 0);
                    }

                    if (Show5Dec)
                    {
                        RenderDecodeTable(content, 1);
                    }

                    if (Show5Set)
                    {
                        RenderSettings(content, 2);
                    }
                }));
                card.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Builds one table row per encode channel. Each row wrapper comes from Row5, and the
        /// wrapper's IsEdit flag decides whether the cells show plain text or input controls.
        /// </summary>
        private void RenderEncodeTable(RenderTreeBuilder builder, int sequence)
        {
            // The region lets this method number its frames from 0, wherever the caller places it.
            builder.OpenRegion(sequence);
            RenderTable(builder, 0, "width:100%;", table =>
            {
                RenderTableHeader(table, 0,
                    ("Index", "width:70px;"),
                    ("信令类型", "width:180px;"),
                    ("对讲机 ID", "width:170px;"),
                    ("ChannelDisplay_Name", null));
                table.OpenElement(1, "tbody");
                // Every iteration reuses the same sequence numbers. SetKey with the channel index
                // lets the diff match rows by channel instead of by position.
                for (var channelIndex = 0; channelIndex < Tone5ChCount; channelIndex++)
                {
                    var localIndex = channelIndex;
                    // row is declared inside the loop, so each click handler captures its own
                    // wrapper.
                    var row = Row5(localIndex);
                    table.OpenElement(2, "tr");
                    table.AddAttribute(3, "style", "height:48px;");
                    // The handler sits on the tr, so clicks inside the row's inputs also bubble up
                    // to OnClickRow. OnClickRow returns early for the row already in edit mode,
                    // which keeps that row's pending text.
                    table.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickRow(row)));
                    table.SetKey(localIndex);
                    table.OpenElement(5, "td");
                    table.AddAttribute(6, "class", "text-center");
                    table.AddAttribute(7, "style", "padding:0 3px;");
                    // Shows a one-based channel number: index 0 displays as 1 and index 15 as 16.
                    table.AddContent(8, localIndex + 1);
                    table.CloseElement();

                    // The type select is never disabled, because choosing a type is how a disabled
                    // row becomes enabled and gets its default values.
                    RenderSelectCell(table, 9, row.IsEdit, row.TypeText, DialTypeSelectOptions,
                        row.TypeSelectValue, value => row.TypeSelectValue = value);

                    // The ID and name inputs stay disabled until the row is enabled. The ID input
                    // keeps typed text in the row's buffer and commits it on blur. The name input
                    // passes no blur handler and writes through NameValue with no buffer.
                    RenderInputCell(table, 10, "h1texttd text-center", null, row.IsEdit,
                        row.TargetIdValue, value => row.TargetIdValue = value, () => row.TargetIdValue,
                        !row.IsRowEnabled, "max-width:150px;min-width:110px;margin:0 auto;", row.TargetIdOnBlur);

                    RenderInputCell(table, 11, "text-center", "padding:0 3px;", row.IsEdit,
                        row.NameValue, value => row.NameValue = value, () => row.NameValue,
                        !row.IsRowEnabled, "max-width:140px;min-width:100px;margin:0 auto;", null);
                    table.CloseElement();
                }
                table.CloseElement();
            });
            builder.CloseRegion();
        }

        /// <summary>
        /// Same layout as RenderEncodeTable, but for the decode channels. It uses Row5Rx wrappers,
        /// the function select and the wider RX ID input.
        /// </summary>
        private void RenderDecodeTable(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            RenderTable(builder, 0, "width:100%;", table =>
            {
                RenderTableHeader(table, 0,
                    ("Index", "width:70px;"),
                    ("FeatureControl", "width:170px;"),
                    ("对讲机 ID", "width:190px;"),
                    ("ChannelDisplay_Name", null));
                table.OpenElement(1, "tbody");
                // Shows Tone5RxChCount rows (8), matching the length EnsureModelShape gives the
                // Tone5Rx lists.
                for (var channelIndex = 0; channelIndex < Tone5RxChCount; channelIndex++)
                {
                    var localIndex = channelIndex;
                    var row = Row5Rx(localIndex);
                    table.OpenElement(2, "tr");
                    table.AddAttribute(3, "style", "height:48px;");
                    table.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickRow(row)));
                    table.SetKey(localIndex);
                    table.OpenElement(5, "td");
                    table.AddAttribute(6, "class", "text-center");
                    table.AddAttribute(7, "style", "padding:0 3px;");
                    table.AddContent(8, localIndex + 1);
                    table.CloseElement();

                    RenderSelectCell(table, 9, row.IsEdit, row.FunctionText, RxFunctionSelectOptions,
                        row.FunctionSelectValue, value => row.FunctionSelectValue = value);

                    // IdOnBlur commits the typed ID. If the committed text is empty, the decode
                    // row becomes disabled.
                    RenderInputCell(table, 10, "h1texttd text-center", null, row.IsEdit,
                        row.IdValue, value => row.IdValue = value, () => row.IdValue,
                        !row.IsRowEnabled, "max-width:160px;min-width:120px;margin:0 auto;", row.IdOnBlur);

                    RenderInputCell(table, 11, "text-center", "padding:0 3px;", row.IsEdit,
                        row.NameValue, value => row.NameValue = value, () => row.NameValue,
                        !row.IsRowEnabled, "max-width:140px;min-width:100px;margin:0 auto;", null);
                    table.CloseElement();
                }
                table.CloseElement();
            });
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the settings panel from label and field pairs, passing Md and Sm widths to each
        /// column. The fields bind either straight to Model or to page properties that filter or
        /// parse their input first.
        /// </summary>
        private void RenderSettings(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);

            RenderRow(builder, 0, true, row =>
            {
                RenderCol(row, 0, 3, 6, LabelField("OwnId"));
                // OwnIdValue filters every change through NormalizeDigits, so only ASCII digits,
                // at most 8 of them, reach Model.Tone5OwnId.
                RenderCol(row, 1, 3, 6, TextField(OwnIdValue, value => OwnIdValue = value, () => OwnIdValue));
                RenderCol(row, 2, 3, 6, LabelField("AutoResetTime"));
                RenderCol(row, 3, 3, 6, SelectField(AutoResetOptions, Model.Tone5AutoResetTime,
                    value => Model.Tone5AutoResetTime = value, () => Model.Tone5AutoResetTime));
            });

            RenderRow(builder, 1, true, row =>
            {
                RenderCol(row, 0, 3, 6, LabelField("FirstDigitTime[ms]"));
                RenderCol(row, 1, 3, 6, SelectField(FirstDigitOptions, Model.Tone5FirstDigitTime,
                    value => Model.Tone5FirstDigitTime = value, () => Model.Tone5FirstDigitTime));
                RenderCol(row, 2, 3, 6, LabelField("IsSideToneEnable"));
                // The checkbox is built inline because SelectField and TextField only cover int
                // selects and string inputs.
                RenderCol(row, 3, 3, 6, checkbox =>
                {
                    checkbox.OpenComponent<MxCheckbox<bool>>(0);
                    checkbox.AddComponentParameter(1, "Class", "mycheckbox");
                    checkbox.AddComponentParameter(2, "Value", Model.Tone5SideToneEnable);
                    checkbox.AddComponentParameter(3, "ValueChanged",
                        EventCallback.Factory.Create<bool>(this, (Action<bool>)(value => Model.Tone5SideToneEnable = value)));
                    checkbox.AddComponentParameter(4, "ValueExpression",
                        (Expression<Func<bool>>)(() => Model.Tone5SideToneEnable));
                    checkbox.CloseComponent();
                });
            });

            RenderRow(builder, 2, true, row =>
            {
                RenderCol(row, 0, 3, 6, LabelField("PTTIDType"));
                RenderCol(row, 1, 3, 6, SelectField(PttIdTypeOptions, Model.Tone5PttIdType,
                    value => Model.Tone5PttIdType = value, () => Model.Tone5PttIdType));
                RenderCol(row, 2, 3, 6, LabelField("PTT-IDBOTCode"));
                // The PTT ID texts use the same digit filter, limited to PttIdMaxLength 8.
                RenderCol(row, 3, 3, 6, TextField(PttIdBeginValue, value => PttIdBeginValue = value, () => PttIdBeginValue));
            });

            RenderRow(builder, 3, true, row =>
            {
                RenderCol(row, 0, 3, 6, LabelField("PTT-IDEOTCode"));
                RenderCol(row, 1, 3, 6, TextField(PttIdEndValue, value => PttIdEndValue = value, () => PttIdEndValue));
                RenderCol(row, 2, 3, 6, LabelField("选定信道"));
                // The selected channel is shown one-based, 1 to 16, through SelectChText, and the
                // range is passed to TextField. The typed text is checked and stored in
                // SettingModel only on blur.
                RenderCol(row, 3, 3, 6, TextField(SelectChText, value => SelectChText = value, () => SelectChText,
                    SelectChOnBlur, (1, 16)));
            });

            // The divider is the container width plus 24px, with -12px side margins, so the line
            // reaches 12px past each side of the content area.
            builder.OpenComponent<MxDivider>(4);
            builder.AddComponentParameter(5, "Style", "width:calc(100% + 24px); max-width:none; margin:24px -12px;");
            builder.CloseComponent();

            // This row is not end-aligned. The standard table and its settings column get Md
            // widths 3 and 9, and each gets Sm width 12.
            RenderRow(builder, 6, false, row =>
            {
                RenderCol(row, 0, 3, 12, RenderStandardTable);
                RenderCol(row, 1, 9, 12, column =>
                {
                    RenderRow(column, 0, true, inner =>
                    {
                        RenderCol(inner, 0, 3, 6, LabelField("5ToneStandard"));
                        // Picking a standard changes Model.Tone5Standard. StandardFreqText reads
                        // that value on the next render, so the frequency column follows the
                        // selection.
                        RenderCol(inner, 1, 9, 6, SelectField(StandardOptions, Model.Tone5Standard,
                            value => Model.Tone5Standard = value, () => Model.Tone5Standard));
                    });

                    RenderRow(column, 1, true, inner =>
                    {
                        RenderCol(inner, 0, 3, 6, LabelField("GroupCall"));
                        RenderCol(inner, 1, 9, 6, SelectField(GroupCallOptions, Model.Tone5GroupCall,
                            value => Model.Tone5GroupCall = value, () => Model.Tone5GroupCall));
                    });

                    RenderRow(column, 2, true, inner =>
                    {
                        RenderCol(inner, 0, 3, 6, LabelField("12903"));
                        RenderCol(inner, 1, 9, 6, SelectField(RepeatToneOptions, Model.Tone5RepeatTone,
                            value => Model.Tone5RepeatTone = value, () => Model.Tone5RepeatTone));
                    });

                    RenderRow(column, 3, true, inner =>
                    {
                        RenderCol(inner, 0, 3, 6, LabelField("分隔显示"));
                        RenderCol(inner, 1, 9, 6, SelectField(SeparatorOptions, Model.Tone5Separator,
                            value => Model.Tone5Separator = value, () => Model.Tone5Separator));
                    });

                    RenderRow(column, 4, true, inner =>
                    {
                        RenderCol(inner, 0, 3, 6, LabelField("12901"));
                        // ToneLengthText holds the raw text while the user types. ToneLengthOnBlur
                        // parses it and stores a value between ToneLengthMin and ToneLengthMax.
                        RenderCol(inner, 1, 9, 6, TextField(ToneLengthText, value => ToneLengthText = value, () => ToneLengthText,
                            ToneLengthOnBlur, (ToneLengthMin, ToneLengthMax)));
                    });
                });
            });

            builder.CloseRegion();
        }

        /// <summary>
        /// Lists the 16 digits with the frequency each one has under the selected standard. This
        /// table has no edit mode and no click handler.
        /// </summary>
        private void RenderStandardTable(RenderTreeBuilder builder)
        {
            RenderTable(builder, 0, "width:280px;", table =>
            {
                RenderTableHeader(table, 0,
                    ("Index", "width:70px;"),
                    ("频率[Hz]", null));
                table.OpenElement(1, "tbody");
                for (var stand = 0; stand < StandardDigitCount; stand++)
                {
                    var localIndex = stand;
                    table.OpenElement(2, "tr");
                    table.SetKey(localIndex);
                    table.OpenElement(3, "td");
                    table.AddAttribute(4, "class", "text-center");
                    // AddContent with a char shows the digit character itself, so index 10 shows
                    // 'A'.
                    table.AddContent(5, StandardDigits[localIndex]);
                    table.CloseElement();
                    table.OpenElement(6, "td");
                    table.AddAttribute(7, "class", "text-center");
                    table.AddContent(8, StandardFreqText(localIndex));
                    table.CloseElement();
                    table.CloseElement();
                }
                table.CloseElement();
            });
        }

        /// <summary>
        /// Wraps content in an MsTable with a fixed header. It is static because it needs no
        /// instance state, unlike RenderTableHeader, which calls T for translation.
        /// </summary>
        private static void RenderTable(RenderTreeBuilder builder, int sequence, string style, RenderFragment childContent)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MsTable>(0);
            builder.AddComponentParameter(1, "FixedHeader", true);
            builder.AddComponentParameter(2, "Class", "cpstable1");
            builder.AddComponentParameter(3, "Style", style);
            builder.AddAttribute(4, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Each title is a key passed to T for translation. A null Style leaves that header cell
        /// without a style attribute.
        /// </summary>
        private void RenderTableHeader(RenderTreeBuilder builder, int sequence, params (string Title, string Style)[] columns)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "thead");
            builder.OpenElement(1, "tr");
            foreach (var column in columns)
            {
                builder.OpenElement(2, "th");
                builder.AddAttribute(3, "class", "text-center");
                if (column.Style != null)
                {
                    builder.AddAttribute(4, "style", column.Style);
                }
                builder.AddContent(5, T(column.Title));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// In view mode the cell shows the prepared text; in edit mode it shows a VirtualizeSelect
        /// bound to the string value. The two branches use different sequence numbers, so switching
        /// modes replaces the cell content instead of patching text into a component.
        /// </summary>
        private void RenderSelectCell(RenderTreeBuilder builder, int sequence, bool isEdit, string text,
            List<CTCSS_DCSComBoboxType> options, string value, Action<string> setter)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "class", "h1selecttd text-center");
            if (!isEdit)
            {
                builder.AddContent(2, text);
            }
            else
            {
                builder.OpenComponent<VirtualizeSelect<CTCSS_DCSComBoboxType, string, string>>(3);
                builder.AddComponentParameter(4, "Options", options);
                // Option names can carry two language variants, and DisplayName picks one based on
                // the cascading culture.
                builder.AddComponentParameter(5, "ItemName",
                    new Func<CTCSS_DCSComBoboxType, string>(r => RA89UiOptions.DisplayName(r.Name, UiCultureName)));
                builder.AddComponentParameter(6, "ItemValue", new Func<CTCSS_DCSComBoboxType, string>(r => r.Value));
                builder.AddComponentParameter(7, "style", "max-width:150px;min-width:110px;height:auto;");
                builder.AddComponentParameter(8, "Disabled", (bool?)false);
                builder.AddComponentParameter(9, "Value", value);
                builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create(this, setter));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Text counterpart of RenderSelectCell. onBlur is optional: only the ID cells pass one, so
        /// the name cells reach the model through the setter alone.
        /// </summary>
        private void RenderInputCell(RenderTreeBuilder builder, int sequence, string cssClass, string cellStyle,
            bool isEdit, string value, Action<string> setter, Expression<Func<string>> valueExpression,
            bool disabled, string inputStyle, Func<Task> onBlur)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "class", cssClass);
            if (cellStyle != null)
            {
                builder.AddAttribute(2, "style", cellStyle);
            }

            if (!isEdit)
            {
                builder.AddContent(3, value);
            }
            else
            {
                builder.OpenComponent<MxInput<string>>(4);
                // When no blur handler is given, the OnBlur parameter is left unset rather than
                // passed as null.
                if (onBlur != null)
                {
                    builder.AddComponentParameter(5, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
                }
                builder.AddComponentParameter(6, "Label", "");
                builder.AddComponentParameter(7, "Dense", true);
                builder.AddComponentParameter(8, "SingleLine", true);
                builder.AddComponentParameter(9, "Outlined", true);
                builder.AddComponentParameter(10, "Style", inputStyle);
                builder.AddComponentParameter(11, "Disabled", disabled);
                builder.AddComponentParameter(12, "Value", value);
                builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create(this, setter));
                // ValueExpression gives the input the field identity that Blazor form components
                // use for validation.
                builder.AddComponentParameter(14, "ValueExpression", valueExpression);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// alignEnd adds Align End. When it is false, MxRow keeps its default alignment.
        /// </summary>
        private static void RenderRow(RenderTreeBuilder builder, int sequence, bool alignEnd, RenderFragment childContent)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            if (alignEnd)
            {
                builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.End);
            }
            builder.AddAttribute(2, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// md and sm are passed on as the column's Md and Sm widths.
        /// </summary>
        private static void RenderCol(RenderTreeBuilder builder, int sequence, int md, int sm, RenderFragment childContent)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)sm);
            builder.AddAttribute(3, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Returns a fragment instead of rendering at once, so RenderCol can place it. The title is
        /// translated through T and pushed to the right with flex-end.
        /// </summary>
        private RenderFragment LabelField(string title) => builder =>
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddComponentParameter(1, "Style", "justify-content: flex-end;");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(inner => inner.AddContent(0, T(title))));
            builder.CloseComponent();
        };

        /// <summary>
        /// Item values are int? built from each Id, while Value is a plain int, so the bound model
        /// field holds the index of the selected entry.
        /// </summary>
        private RenderFragment SelectField(List<ComBoboxType> items, int value, Action<int> setter,
            Expression<Func<int>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Label", "");
            builder.AddComponentParameter(3, "Outlined", true);
            builder.AddComponentParameter(4, "ItemText",
                new Func<ComBoboxType, string>(r => RA89UiOptions.DisplayName(r.Name, UiCultureName)));
            builder.AddComponentParameter(5, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            builder.AddComponentParameter(6, "Style", "max-width:250px;min-width:150px;");
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, setter));
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// numberRange switches the input to type number with Min and Max. Typed text still arrives
        /// as a string, so the owning property parses it. The Action onBlur is wrapped by
        /// EventCallback.Factory for FocusEventArgs events.
        /// </summary>
        private RenderFragment TextField(string value, Action<string> setter, Expression<Func<string>> valueExpression,
            Action onBlur = null, (int Min, int Max)? numberRange = null) => builder =>
        {
            builder.OpenComponent<MxInput<string>>(0);
            if (onBlur != null)
            {
                builder.AddComponentParameter(1, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
            }
            builder.AddComponentParameter(2, "Label", "");
            if (numberRange.HasValue)
            {
                var range = numberRange.Value;
                builder.AddComponentParameter(3, "Type", "number");
                builder.AddComponentParameter(4, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                {
                    prop.Min = range.Min;
                    prop.Max = range.Max;
                }));
            }
            builder.AddComponentParameter(5, "Dense", true);
            builder.AddComponentParameter(6, "SingleLine", true);
            builder.AddComponentParameter(7, "Outlined", true);
            builder.AddComponentParameter(8, "Style", "max-width:250px;min-width:150px;");
            builder.AddComponentParameter(9, "Value", value);
            builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create(this, setter));
            builder.AddComponentParameter(11, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Supplied by an ancestor cascading value named CultureName. When it is null, DisplayName
        /// falls back to the part of a label before " / ".
        /// </summary>
        [CascadingParameter(Name = "CultureName")]
        private string UiCultureName { get; set; }

        /// <summary>
        /// Set from the route. "/RA89/5Tone" leaves it null, which shows the encode table.
        /// </summary>
        [Parameter]
        public string ToneMode { get; set; }

        private bool Show5Dec => ToneMode == "5D";

        private bool Show5Set => ToneMode == "5S";

        /// <summary>
        /// The encode table is the fallback: any value other than "5D" or "5S", including null,
        /// selects it.
        /// </summary>
        private bool Show5Enc => !Show5Dec && !Show5Set;

        /// <summary>
        /// Loads the shared data, normalizes it, then builds the wrappers. The order matters
        /// because the wrappers index model lists that EnsureModelShape has already padded.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // A hashTable entry is used when its key exists. A missing key keeps the default new
            // model, and an entry of another type falls back to a new one through the as cast.
            if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable.ContainsKey("RA89_ToneData"))
            {
                Model = CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable["RA89_ToneData"] as RA89_Tone ?? new RA89_Tone();
            }

            if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable.ContainsKey("RA89_SettingData"))
            {
                SettingModel = CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable["RA89_SettingData"] as RA89_Setting ?? new RA89_Setting();
            }

            RA89ToneShared.EnsureModelShape(Model);

            // Wrappers keep the Model reference they were built with, so they have to be rebuilt
            // whenever Model is replaced. Clearing first leaves exactly one wrapper per channel
            // for the current Model.
            tone5Rows.Clear();
            for (var index = 0; index < Tone5ChCount; index++)
            {
                // The culture is passed as a lambda, so each wrapper reads the current cascading
                // value at render time rather than the value at construction.
                tone5Rows.Add(new Tone5Row(Model, index, () => UiCultureName));
            }

            tone5RxRows.Clear();
            for (var index = 0; index < Tone5RxChCount; index++)
            {
                tone5RxRows.Add(new Tone5RxRow(Model, index, () => UiCultureName));
            }

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Returns the wrapper for an index, first appending wrappers for any missing indices. Once
        /// OnInitializedAsync has filled the list, this normally just returns an existing entry.
        /// </summary>
        private Tone5Row Row5(int index)
        {
            while (tone5Rows.Count <= index)
            {
                tone5Rows.Add(new Tone5Row(Model, tone5Rows.Count, () => UiCultureName));
            }

            return tone5Rows[index];
        }

        private Tone5RxRow Row5Rx(int index)
        {
            while (tone5RxRows.Count <= index)
            {
                tone5RxRows.Add(new Tone5RxRow(Model, tone5RxRows.Count, () => UiCultureName));
            }

            return tone5RxRows[index];
        }

        /// <summary>
        /// Moves edit mode to a new row. The previous row's pending text is committed before it
        /// leaves edit mode, and BeginEdit clears each row's buffer so stale typed text never
        /// reappears when a row is edited again.
        /// </summary>
        private void OnClickRow(ToneRowBase row)
        {
            // Clicks that bubble up from the inputs of the row being edited land here and are
            // ignored.
            if (row.IsEdit)
            {
                return;
            }

            // The casts choose the right CommitAll, because ToneRowBase declares none. A row of
            // the other kind gets null from its cast and is skipped.
            if (CurrentRow != null)
            {
                (CurrentRow as Tone5Row)?.CommitAll();
                (CurrentRow as Tone5RxRow)?.CommitAll();
                CurrentRow.IsEdit = false;
                CurrentRow.BeginEdit();
            }

            row.BeginEdit();
            row.IsEdit = true;
            CurrentRow = row;
            // Forces a re-render so the newly selected row shows its inputs right away.
            StateHasChanged();
        }

        /// <summary>
        /// The bound text properties filter on set, while their getters return the model value
        /// unchanged.
        /// </summary>
        private string OwnIdValue
        {
            get => Model.Tone5OwnId;
            set => Model.Tone5OwnId = NormalizeDigits(value, OwnIdMaxLength);
        }

        private string PttIdBeginValue
        {
            get => Model.Tone5PttIdBegin;
            set => Model.Tone5PttIdBegin = NormalizeDigits(value, PttIdMaxLength);
        }

        private string PttIdEndValue
        {
            get => Model.Tone5PttIdEnd;
            set => Model.Tone5PttIdEnd = NormalizeDigits(value, PttIdMaxLength);
        }

        /// <summary>
        /// Clamps to 70..255 on set, so 300 would become 255. ToneLengthOnBlur maps out-of-range
        /// input before it reaches this setter.
        /// </summary>
        private int Tone5ToneLengthValue
        {
            get => Model.Tone5ToneLength;
            set => Model.Tone5ToneLength = Math.Clamp(value, ToneLengthMin, ToneLengthMax);
        }

        /// <summary>
        /// Holds the text while the user types. Null means nothing is being edited, so
        /// ToneLengthText shows the model value.
        /// </summary>
        private string _toneLengthText;

        private string ToneLengthText
        {
            get => _toneLengthText ?? Tone5ToneLengthValue.ToString(CultureInfo.InvariantCulture);
            set => _toneLengthText = value;
        }

        private const int ToneLengthMin = 70;
        private const int ToneLengthMax = 255;

        /// <summary>
        /// Out-of-range numbers go to the opposite end of the range instead of being clamped: 50
        /// gives 255, 300 gives 70, 120 stays 120, and non-numeric text gives 70. Clearing the
        /// buffer afterwards makes the field show the stored value again.
        /// </summary>
        private void ToneLengthOnBlur()
        {
            if (_toneLengthText is null)
            {
                return;
            }

            if (int.TryParse(_toneLengthText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n))
            {
                Tone5ToneLengthValue = n < ToneLengthMin ? ToneLengthMax
                                     : n > ToneLengthMax ? ToneLengthMin
                                     : n;
            }
            else
            {
                Tone5ToneLengthValue = ToneLengthMin;
            }

            _toneLengthText = null;
        }

        /// <summary>
        /// Stored zero-based in SettingModel and shown one-based: stored 0 shows 1 and stored 15
        /// shows 16, and an out-of-range stored 20 also shows 16 because of the getter clamp.
        /// Setting 16 stores 15.
        /// </summary>
        private int Tone5SelectChValue
        {
            get => Math.Clamp(SettingModel.Tone5SelectCh, 0, 15) + 1;
            set => SettingModel.Tone5SelectCh = Math.Clamp(value, 1, 16) - 1;
        }

        private string _selectChText;

        private string SelectChText
        {
            get => _selectChText ?? Tone5SelectChValue.ToString(CultureInfo.InvariantCulture);
            set => _selectChText = value;
        }

        /// <summary>
        /// Text that is not a number, or is outside 1 to 16, resets the selection to 1, which is
        /// stored as 0. For example, "17" becomes 1, not 16.
        /// </summary>
        private void SelectChOnBlur()
        {
            if (_selectChText is null)
            {
                return;
            }

            Tone5SelectChValue = int.TryParse(_selectChText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) && n >= 1 && n <= 16
                ? n
                : 1;
            _selectChText = null;
        }

        /// <summary>
        /// Returns empty text for an unknown standard, an index outside the row, or a null slot.
        /// Otherwise it formats with one decimal in invariant culture: 2400 becomes "2400.0" and
        /// 979.8 stays "979.8".
        /// </summary>
        private string StandardFreqText(int digit)
        {
            if (!StandardFreqTable.TryGetValue(Model.Tone5Standard, out var freqs) ||
                digit < 0 || digit >= freqs.Length)
            {
                return string.Empty;
            }

            return freqs[digit]?.ToString("F1", CultureInfo.InvariantCulture) ?? string.Empty;
        }

        /// <summary>
        /// Keeps only the ASCII digits 0-9, up to maxLength, and skips other characters without
        /// counting them. With maxLength 4, "12-34a5" gives "1234". Null or empty input gives an
        /// empty string, never null.
        /// </summary>
        private static string NormalizeDigits(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var sb = new StringBuilder(maxLength);
            foreach (var ch in text)
            {
                if (sb.Length >= maxLength)
                {
                    break;
                }

                if (ch >= '0' && ch <= '9')
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keeps printable ASCII, codes 32 (space) to 126 ('~'), up to maxLength. With maxLength 6,
        /// "Ab", a tab, "cd", an accented e and "fgh" give "Abcdfg".
        /// </summary>
        private static string NormalizeAscii(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var sb = new StringBuilder(maxLength);
            foreach (var ch in text)
            {
                if (sb.Length >= maxLength)
                {
                    break;
                }

                if (ch >= 32 && ch <= 126)
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Puts a two-digit, one-based number after the prefix: index 0 gives "5T-01" and index 15
        /// gives "5T-16".
        /// </summary>
        private static string DefaultName5(int index)
        {
            return $"{Name5Prefix}{(index + 1):D2}";
        }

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
        /// OnInitializedAsync replaces this with the shared object when one exists, so edits made
        /// on this page change that shared object directly.
        /// </summary>
        private RA89_Tone Model { get; set; } = new();

        private RA89_Setting SettingModel { get; set; } = new();

        /// <summary>
        /// The one row currently in edit mode, or null before the first click. Only OnClickRow
        /// changes it.
        /// </summary>
        private ToneRowBase CurrentRow;

        /// <summary>
        /// Indexed by channel; Row5 and Row5Rx extend these lists on demand.
        /// </summary>
        private readonly List<Tone5Row> tone5Rows = new();
        private readonly List<Tone5RxRow> tone5RxRows = new();

        /// <summary>
        /// Holds the edit flag shared by both row kinds. BeginEdit lets OnClickRow discard pending
        /// text without knowing the concrete row type.
        /// </summary>
        private abstract class ToneRowBase
        {
            public bool IsEdit { get; set; }

            public virtual void BeginEdit()
            {
            }
        }

        /// <summary>
        /// Adapts one encode channel's parallel model lists (type, target ID, name, their lengths
        /// and the enable flag) into properties the table can bind to. The target ID is buffered
        /// while typing and written by CommitAll, while type and name are written to the model at
        /// once.
        /// </summary>
        private sealed class Tone5Row : ToneRowBase
        {
            private readonly RA89_Tone model;
            private readonly int index;
            private readonly Func<string> cultureNameProvider;
            private string _targetIdText;

            public Tone5Row(RA89_Tone model, int index, Func<string> cultureNameProvider)
            {
                this.model = model;
                this.index = index;
                this.cultureNameProvider = cultureNameProvider;
            }

            /// <summary>
            /// Whether a row is enabled depends on its flag alone. A disabled row shows blank text
            /// even if the lists still hold older values.
            /// </summary>
            public bool IsRowEnabled => model.Tone5Enable[index];

            public string TypeText
            {
                get
                {
                    if (!IsRowEnabled)
                    {
                        return string.Empty;
                    }
                    return RA89UiOptions.Label(RA89UiOptions.DialType, model.Tone5DataType[index], cultureNameProvider());
                }
            }

            public string TypeSelectValue
            {
                get
                {
                    if (!IsRowEnabled)
                    {
                        return string.Empty;
                    }
                    return model.Tone5DataType[index].ToString(CultureInfo.InvariantCulture);
                }
                // Ignores text that is not a number or is not a valid DialType index. DialType has
                // two items, so only 0 and 1 are accepted.
                set
                {
                    if (string.IsNullOrEmpty(value) ||
                        !int.TryParse(value, out var intValue))
                    {
                        return;
                    }

                    if (intValue < 0 || intValue >= RA89UiOptions.DialType.Count)
                    {
                        return;
                    }

                    // The flag is read before the write so that a previously disabled row gets a
                    // default ID and name, while an enabled row only has its type changed.
                    var oldEnabled = model.Tone5Enable[index];
                    model.Tone5DataType[index] = intValue;

                    // 新建条目时写入默认 ID 和名称。
                    if (!oldEnabled)
                    {
                        SetTargetId(DefaultTargetId);
                        SetName(DefaultName5(index));
                        model.Tone5Enable[index] = true;
                    }
                }
            }

            /// <summary>
            /// While the user types, the buffer is shown. Otherwise the model ID is shown, or empty
            /// text for a disabled row. The setter filters the text to 8 digits without touching
            /// the model.
            /// </summary>
            public string TargetIdValue
            {
                get => _targetIdText ?? (IsRowEnabled ? model.Tone5TargetId[index] : string.Empty);
                set => _targetIdText = NormalizeDigits(value, TargetIdMaxLength);
            }

            public Task TargetIdOnBlur()
            {
                CommitAll();
                return Task.CompletedTask;
            }

            /// <summary>
            /// Does nothing when no text was typed. Otherwise it writes the ID and its length
            /// together and sets the enable flag from the text: committing "" disables the row, and
            /// committing "123" enables it with length 3.
            /// </summary>
            public void CommitAll()
            {
                if (_targetIdText is null)
                {
                    return;
                }
                SetTargetId(_targetIdText);
                model.Tone5Enable[index] = _targetIdText.Length > 0;
                _targetIdText = null;
            }

            /// <summary>
            /// Drops uncommitted text. OnClickRow calls this after CommitAll, so on that path it
            /// only clears a buffer that is already null.
            /// </summary>
            public override void BeginEdit()
            {
                _targetIdText = null;
            }

            public string NameValue
            {
                get
                {
                    if (!IsRowEnabled)
                    {
                        return string.Empty;
                    }
                    return model.Tone5Name[index];
                }
                // The name is filtered to 6 printable ASCII characters and written to the model
                // immediately, together with its length.
                set
                {
                    SetName(NormalizeAscii(value, Name5MaxLength));
                }
            }

            /// <summary>
            /// The ID and its length are always written together, so the length list matches the
            /// stored text.
            /// </summary>
            private void SetTargetId(string id)
            {
                model.Tone5TargetId[index] = id;
                model.Tone5TargetIdLength[index] = id.Length;
            }

            private void SetName(string name)
            {
                model.Tone5Name[index] = name;
                model.Tone5NameLength[index] = name.Length;
            }
        }

        /// <summary>
        /// Decode counterpart of Tone5Row over the Tone5Rx lists, with a function in place of the
        /// type, a 12-digit ID and the RX name lists. It follows the same buffering and commit
        /// rules.
        /// </summary>
        private sealed class Tone5RxRow : ToneRowBase
        {
            private readonly RA89_Tone model;
            private readonly int index;
            private readonly Func<string> cultureNameProvider;
            private string _idText;

            public Tone5RxRow(RA89_Tone model, int index, Func<string> cultureNameProvider)
            {
                this.model = model;
                this.index = index;
                this.cultureNameProvider = cultureNameProvider;
            }

            public bool IsRowEnabled => model.Tone5RxEnable[index];

            public string FunctionText
            {
                get
                {
                    if (!IsRowEnabled)
                    {
                        return string.Empty;
                    }
                    return RA89UiOptions.Label(RA89UiOptions.Tone5RxFunction, model.Tone5RxFunction[index], cultureNameProvider());
                }
            }

            public string FunctionSelectValue
            {
                get
                {
                    if (!IsRowEnabled)
                    {
                        return string.Empty;
                    }
                    return model.Tone5RxFunction[index].ToString(CultureInfo.InvariantCulture);
                }
                // Accepts only Tone5RxFunction indices 0 to 3. Seeding a disabled row uses
                // DefaultRxId and the same "5T-" style name as the encode rows.
                set
                {
                    if (string.IsNullOrEmpty(value) || !int.TryParse(value, out var intValue))
                    {
                        return;
                    }

                    if (intValue < 0 || intValue >= RA89UiOptions.Tone5RxFunction.Count)
                    {
                        return;
                    }

                    var oldEnabled = model.Tone5RxEnable[index];
                    model.Tone5RxFunction[index] = intValue;
                    if (!oldEnabled)
                    {
                        SetId(DefaultRxId);
                        SetName(DefaultName5(index));
                        model.Tone5RxEnable[index] = true;
                    }
                }
            }

            public string IdValue
            {
                get => _idText ?? (IsRowEnabled ? model.Tone5RxId[index] : string.Empty);
                set => _idText = NormalizeDigits(value, RxIdMaxLength);
            }

            public Task IdOnBlur()
            {
                CommitAll();
                return Task.CompletedTask;
            }

            /// <summary>
            /// Committing empty ID text disables the decode row, while any digits enable it.
            /// </summary>
            public void CommitAll()
            {
                if (_idText is null)
                {
                    return;
                }
                SetId(_idText);
                model.Tone5RxEnable[index] = _idText.Length > 0;
                _idText = null;
            }

            public override void BeginEdit()
            {
                _idText = null;
            }

            public string NameValue
            {
                get
                {
                    if (!IsRowEnabled)
                    {
                        return string.Empty;
                    }
                    return model.Tone5RxName[index];
                }
                set
                {
                    SetName(NormalizeAscii(value, RxNameMaxLength));
                }
            }

            /// <summary>
            /// The RX ID and its length are written together, so the two lists stay in step.
            /// </summary>
            private void SetId(string id)
            {
                model.Tone5RxId[index] = id;
                model.Tone5RxIdLength[index] = id.Length;
            }

            private void SetName(string name)
            {
                model.Tone5RxName[index] = name;
                model.Tone5RxNameLength[index] = name.Length;
            }
        }

        /// <summary>
        /// Option lists built in code. Labels containing " / " carry two language variants that
        /// DisplayName splits, and every Id comes from the item's position.
        /// </summary>
        private static class RA89UiOptions
        {
            public static readonly List<ComBoboxType> DialType =
                Items("None / 无", "ANI");

            public static readonly List<ComBoboxType> Tone5RxFunction =
                Items("Select / 选择", "Stun / 遥晕", "Kill / 遥毙", "Wake / 唤醒");

            /// <summary>
            /// 26 entries with Ids 0 to 25, labelled 0 to 25 seconds.
            /// </summary>
            public static readonly List<ComBoboxType> AutoResetTime =
                Range(26, i => $"{i} s / {i} 秒");

            /// <summary>
            /// 11 entries with Ids 0 to 10, labelled 0 to 1000 ms in steps of 100, so Id 3 is
            /// labelled 300 ms.
            /// </summary>
            public static readonly List<ComBoboxType> FirstDigitTime =
                Range(11, i => $"{i * 100} ms / {i * 100} 毫秒");

            public static readonly List<ComBoboxType> Tone5GroupCall =
                Items("A", "B", "C", "D", "*", "#");

            public static readonly List<ComBoboxType> Tone5RepeatTone =
                Items("A", "B", "C", "D", "*", "#");

            public static readonly List<ComBoboxType> Separator =
                Items("A", "B", "C", "D", "*", "#");

            public static readonly List<ComBoboxType> PttIdType =
                Items("None / 无", "Begin / 开始", "End / 结束", "Begin & End / 开始和结束");

            public static readonly List<ComBoboxType> Tone5Standard =
                Items("ZVEI-1", "PZVEI", "ZVEI-2", "ZVEI-3", "DZVEI", "PDZVEI",
                    "CCIR-1", "CCIR-2", "PCCIR", "EEA", "EuroSignal", "Natel", "Modat", "CCITT");

            /// <summary>
            /// Looks up an item by Id and localizes its name. An unknown value such as 7 falls back
            /// to the text "7".
            /// </summary>
            public static string Label(List<ComBoboxType> items, int value, string cultureName)
            {
                var label = items
                    .FirstOrDefault(item => item.Id == value)?.Name
                    ?? value.ToString(CultureInfo.InvariantCulture);
                return DisplayName(label, cultureName);
            }

            /// <summary>
            /// Splits the label at the first " / ". "Begin / " followed by its second variant gives
            /// "Begin" for any culture not starting with "zh", including null, and gives the text
            /// after the separator for a "zh" culture. Labels without the separator, such as "ANI",
            /// come back whole. Adding 3 skips the separator's three characters.
            /// </summary>
            public static string DisplayName(string label, string cultureName)
            {
                if (string.IsNullOrEmpty(label))
                {
                    return string.Empty;
                }

                var separatorIndex = label.IndexOf(" / ", StringComparison.Ordinal);
                if (separatorIndex < 0)
                {
                    return label;
                }

                return cultureName?.StartsWith("zh", StringComparison.OrdinalIgnoreCase) == true
                    ? label[(separatorIndex + 3)..]
                    : label[..separatorIndex];
            }

            /// <summary>
            /// Ids follow the argument order starting at 0, so the list order defines the value
            /// stored in the model.
            /// </summary>
            private static List<ComBoboxType> Items(params string[] labels)
            {
                return labels.Select((label, id) => new ComBoboxType
                {
                    Id = id,
                    Name = label
                }).ToList();
            }

            /// <summary>
            /// Produces Ids 0 to count-1, each labelled by the callback.
            /// </summary>
            private static List<ComBoboxType> Range(int count, Func<int, string> label)
            {
                return Enumerable.Range(0, count).Select(id => new ComBoboxType
                {
                    Id = id,
                    Name = label(id)
                }).ToList();
            }
        }

        /// <summary>
        /// Normalizes a loaded RA89_Tone so the pages can index its lists without range or null
        /// checks. It only pads and cleans, so lists longer than the counts keep their extra
        /// entries.
        /// </summary>
        private static class RA89ToneShared
        {
            /// <summary>
            /// The Tone2 lists are padded here too, to 16 entries each.
            /// </summary>
            public const int Tone2ChCount = 16;

            public const int Tone5ChCount = Tone5.Tone5ChCount;
            public const int Tone5RxChCount = Tone5.Tone5RxChCount;

            /// <summary>
            /// Each list must already exist; only missing entries and null items are repaired.
            /// Padding runs before the null pass, and the null pass runs before SanitizeNames,
            /// which reads every string's Length.
            /// </summary>
            public static void EnsureModelShape(RA89_Tone model)
            {
                EnsureList(model.Tone2EncodeA, Tone2ChCount, 0);
                EnsureList(model.Tone2EncodeB, Tone2ChCount, 0);
                EnsureList(model.Tone2EncodeName, Tone2ChCount, string.Empty);
                EnsureList(model.Tone2EncodeNameLength, Tone2ChCount, 0);
                EnsureList(model.Tone2Enable, Tone2ChCount, false);

                EnsureList(model.Tone5TargetId, Tone5ChCount, string.Empty);
                EnsureList(model.Tone5TargetIdLength, Tone5ChCount, 0);
                EnsureList(model.Tone5Data, Tone5ChCount, string.Empty);
                EnsureList(model.Tone5DataLength, Tone5ChCount, 0);
                EnsureList(model.Tone5DataType, Tone5ChCount, 0);
                EnsureList(model.Tone5Name, Tone5ChCount, string.Empty);
                EnsureList(model.Tone5NameLength, Tone5ChCount, 0);
                EnsureList(model.Tone5Enable, Tone5ChCount, false);

                EnsureList(model.Tone5RxEnable, Tone5RxChCount, false);
                EnsureList(model.Tone5RxFunction, Tone5RxChCount, 0);
                EnsureList(model.Tone5RxDecodeResponse, Tone5RxChCount, 0);
                EnsureList(model.Tone5RxId, Tone5RxChCount, string.Empty);
                EnsureList(model.Tone5RxIdLength, Tone5RxChCount, 0);
                EnsureList(model.Tone5RxName, Tone5RxChCount, string.Empty);
                EnsureList(model.Tone5RxNameLength, Tone5RxChCount, 0);

                EnsureNoNull(model.Tone2EncodeName);
                EnsureNoNull(model.Tone5TargetId);
                EnsureNoNull(model.Tone5Data);
                EnsureNoNull(model.Tone5Name);
                EnsureNoNull(model.Tone5RxId);
                EnsureNoNull(model.Tone5RxName);

                // Only the decode names are cleaned and get recomputed lengths. For example, "Ab"
                // followed by an accented letter and two spaces becomes "Ab" with length 2, while
                // encode names keep their loaded text and lengths.
                SanitizeNames(model.Tone5RxName);
                // The loop is bounded by both list counts, so a shorter length list is never
                // indexed past its end.
                for (var i = 0; i < model.Tone5RxName.Count && i < model.Tone5RxNameLength.Count; i++)
                {
                    model.Tone5RxNameLength[i] = model.Tone5RxName[i].Length;
                }

                // The scalar ID strings get the same null-to-empty rule, so the bound text inputs
                // never receive null.
                model.Tone5OwnId ??= string.Empty;
                model.Tone5PttIdBegin ??= string.Empty;
                model.Tone5PttIdEnd ??= string.Empty;
            }

            /// <summary>
            /// Appends defaultValue until the list reaches count and leaves a longer list alone.
            /// For string lists the same empty string is added each time, which is fine because
            /// strings are immutable.
            /// </summary>
            private static void EnsureList<T>(List<T> list, int count, T defaultValue)
            {
                while (list.Count < count)
                {
                    list.Add(defaultValue);
                }
            }

            private static void EnsureNoNull(List<string> list)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    list[i] ??= string.Empty;
                }
            }

            /// <summary>
            /// Drops every character outside printable ASCII 32 to 126 and then trims trailing
            /// spaces; leading spaces stay.
            /// </summary>
            private static void SanitizeNames(List<string> list)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    var sb = new StringBuilder(list[i].Length);
                    foreach (var ch in list[i])
                    {
                        if (ch >= 32 && ch <= 126)
                        {
                            sb.Append(ch);
                        }
                    }
                    list[i] = sb.ToString().TrimEnd(' ');
                }
            }
        }
    }
}
