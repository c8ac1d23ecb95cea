/*
 * Blazor page that edits the 2Tone part of an RA89 tone model kept in a shared hashtable. It
 * renders either a 16-row encode table or, when ToneMode is "2D", the decode settings form, and it
 * builds the markup by hand in BuildRenderTree. OnInitializedAsync loads the tone and setting
 * models, pads their lists through RA89ToneShared.EnsureModelShape, creates the four FreqBox
 * editors and one Tone2Row per channel, and redirects legacy modes that start with '5'.
 * Frequencies are stored as integers in tenths of a hertz. FreqBox and Tone2Row hold typed text in
 * a buffer and write the model only on blur or when another table row is clicked, parsing with the
 * invariant culture and clamping to 300.0–3116.0 Hz.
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
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RA89;

/// <summary>
/// ToneMode selects what is shown. "2D" shows the decode form, a value starting with '5' redirects
/// to the 5Tone page, and any other value or no segment shows the encode table.
/// </summary>
[Route("/RA89/2Tone")]
[Route("/RA89/2Tone/{ToneMode}")]
public class Tone2 : ProComponentBase
{
    // 2Tone 编码通道数
    private const int Tone2ChCount = 16;
    // 2Tone 编码名称最大长度
    private const int Name2MaxLength = 6;
    // Tone modulation 文档范围 300.0–3116.0 Hz
    private const double FreqMin = 300.0;
    /// <summary>
    /// ClampFreq scales both bounds by ten, so stored frequencies stay within 3000..31160.
    /// </summary>
    private const double FreqMax = 3116.0;
    // 新通道默认名前缀
    private const string Name2Prefix = "2T-";
    /// <summary>
    /// These lists are static and shared by every instance of the page, so the same ComBoboxType
    /// objects feed each select.
    /// </summary>
    private static readonly List<ComBoboxType> DecodeFormatOptions = RA89UiOptions.Tone2Format;
    private static readonly List<ComBoboxType> VoiceTimeOptions = RA89UiOptions.Tone2VoiceTime;
    private static readonly List<ComBoboxType> IntervalTimeOptions = RA89UiOptions.Tone2Interval;
    private static readonly List<ComBoboxType> AutoResetOptions = RA89UiOptions.AutoResetTime;

    // 页面布局参数
    private const string CellInputStyle = "max-width:150px;min-width:110px;margin:0 auto;";
    /// <summary>
    /// Inline CSS strings reused by the table cell inputs, the name input and the decode form
    /// fields. They are passed as the Style parameter of the input and select components.
    /// </summary>
    private const string NameInputStyle = "max-width:180px;min-width:120px;margin:0 auto;";
    private const string FieldStyle = "max-width:250px;min-width:150px;";
    private static readonly StringNumber CardElevation = 0;
    private static readonly StringNumber ColMd = 3;
    private static readonly StringNumber ColSm = 6;
    private static readonly StringEnum<AlignTypes> RowAlign = AlignTypes.Baseline;

    #region Inject

    [Inject]
    UtilService UtilSer { get; set; }

    [Inject]
    AvaloniaFileService FileService { get; set; }

    [Inject]
    IPopupService PopupService { get; set; }

    [Inject]
    IDispatchService<VMMsgData> DispatchService { get; set; }

    [Inject]
    NavigationManager NavMan { get; set; }

    [Inject]
    ISessionStorageService SessionStorageSer { get; set; }

    [Inject]
    ILocalStorageService LocalStorageSer { get; set; }

    #endregion Inject

    // 2Tone 编码条目
    private RA89_Tone Model { get; set; } = new RA89_Tone();
    /// <summary>
    /// Both models are replaced in OnInitializedAsync by the objects found in
    /// MivaVik_ReadAndWrite.hashTable when those keys exist. Edits on this page therefore change
    /// the stored objects in place, and no separate save step appears in this class.
    /// </summary>
    private RA89_Setting SettingModel { get; set; } = new RA89_Setting();

    // Display sheet: one isolated field editor per channel row
    private readonly List<Tone2Row> tone2Rows = new();

    /// <summary>
    /// Common shape for a table row that can switch into edit mode. OnClickRow works only through
    /// this type, so it calls BeginEdit to drop pending edits when a row enters or leaves edit
    /// mode.
    /// </summary>
    private abstract class ToneRowBase
    {
        public bool IsEdit { get; set; }
        public virtual void BeginEdit() { }
    }

    /// <summary>
    /// Editor for one 2Tone channel. It reads and writes slot index of the parallel Tone2* lists of
    /// the RA89_Tone it was created with. Frequency text is buffered while typing and is committed
    /// to the model only by the blur handlers or CommitAll.
    /// </summary>
    private sealed class Tone2Row : ToneRowBase
    {
        private readonly RA89_Tone model;
        private readonly int index;
        /// <summary>
        /// A null buffer means "show the model value". A non-null buffer is text the user has typed
        /// but not yet committed.
        /// </summary>
        private string? _firstText;
        private string? _secondText;

        public Tone2Row(RA89_Tone model, int index)
        {
            this.model = model;
            this.index = index;
        }

        /// <summary>
        /// Tone2Enable gates the whole row. A disabled row shows empty cells even if its frequency
        /// and name slots still hold old data.
        /// </summary>
        public bool IsRowEnabled => model.Tone2Enable[index];

        public string FirstText
        {
            // Example: with the row enabled and Tone2EncodeA = 10000, this shows "1000.0" until
            // the user types something.
            get => _firstText ?? (IsRowEnabled ? FormatToneFreq(model.Tone2EncodeA[index]) : string.Empty);
            set => _firstText = value;
        }

        public string SecondText
        {
            // A stored second tone of 0 means no second tone and is shown as an empty cell.
            // Committed frequencies are clamped to at least 3000, so 0 only comes from clearing
            // the field or from padding.
            get => _secondText ?? ((IsRowEnabled && model.Tone2EncodeB[index] != 0) ? FormatToneFreq(model.Tone2EncodeB[index]) : string.Empty);
            set => _secondText = value;
        }

        public string NameValue
        {
            get => IsRowEnabled ? model.Tone2EncodeName[index] : string.Empty;
            set
            {
                // Example: "AB\tCDEFGH" becomes "ABCDEF". The tab is dropped and the text is cut
                // at six kept characters. The length list is kept in step with the stored name.
                string normalized = NormalizeAscii(value, Name2MaxLength);
                model.Tone2EncodeName[index] = normalized;
                model.Tone2EncodeNameLength[index] = normalized.Length;
            }
        }

        /// <summary>
        /// Discards any typed but uncommitted text so the cells show the model values again.
        /// OnClickRow calls it both when a row enters edit mode and when the previous row leaves
        /// it.
        /// </summary>
        public override void BeginEdit()
        {
            _firstText = null;
            _secondText = null;
        }

        public Task FirstOnInput()
        {
            // Replaces the buffer with the result of CommUtil.GetNumStr on the current text, with
            // argument 1, so the input shows that result rather than the raw keystrokes.
            _firstText = CommUtil.GetNumStr(FirstText, 1);
            return Task.CompletedTask;
        }

        public Task SecondOnInput()
        {
            _secondText = CommUtil.GetNumStr(SecondText, 1);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Commits first and then clears the buffer, so the next render shows the stored, clamped
        /// value. Unparsable text is discarded here without changing the model.
        /// </summary>
        public Task FirstOnBlur()
        {
            CommitFirst();
            _firstText = null;
            return Task.CompletedTask;
        }

        public Task SecondOnBlur()
        {
            CommitSecond();
            _secondText = null;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Used when the user clicks another row, so pending text in this row is saved even if no
        /// blur event fired for it.
        /// </summary>
        public void CommitAll()
        {
            CommitFirst();
            CommitSecond();
            _firstText = null;
            _secondText = null;
        }

        private void CommitFirst()
        {
            // Nothing was typed since the last commit, so the model is left as it is.
            if (_firstText == null)
            {
                return;
            }

            // Clearing the first tone disables the whole channel. The old A, B and name values
            // stay in the lists but are hidden by IsRowEnabled.
            if (string.IsNullOrWhiteSpace(_firstText))
            {
                model.Tone2Enable[index] = false;
                return;
            }

            // Text that does not parse, such as "1,5" under the invariant culture, is ignored, and
            // the blur handler then drops it.
            if (!TryParseFreq(_firstText, out double value))
            {
                return;
            }

            // Example: row index 2 is disabled and the user commits "1000". A[2] becomes 10000,
            // the name becomes "2T-03" with length 5, and the row is enabled. An enabled row keeps
            // its current name.
            bool wasEnabled = model.Tone2Enable[index];
            model.Tone2EncodeA[index] = ClampFreq(value);
            if (!wasEnabled)
            {
                string defaultName = DefaultName2(index);
                model.Tone2EncodeName[index] = defaultName;
                model.Tone2EncodeNameLength[index] = defaultName.Length;
                model.Tone2Enable[index] = true;
            }
        }

        /// <summary>
        /// Same buffer rules as CommitFirst, but for the optional second tone. It never changes
        /// Tone2Enable.
        /// </summary>
        private void CommitSecond()
        {
            if (_secondText == null)
            {
                return;
            }

            // An empty field stores 0, which SecondText then shows as blank, meaning the channel
            // has only one tone.
            if (string.IsNullOrWhiteSpace(_secondText))
            {
                model.Tone2EncodeB[index] = 0;
                return;
            }

            if (!TryParseFreq(_secondText, out double value))
            {
                return;
            }

            model.Tone2EncodeB[index] = ClampFreq(value);
        }
    }

    /// <summary>
    /// Buffered text editor for one integer frequency property, reached through the get and set
    /// delegates. It is used for the four decode tone fields, RxA to RxD, in the same way that
    /// Tone2Row handles the table cells.
    /// </summary>
    private sealed class FreqBox
    {
        private readonly Func<int> get;
        private readonly Action<int> set;
        private string? text;

        public FreqBox(Func<int> get, Action<int> set)
        {
            this.get = get;
            this.set = set;
        }

        public string Text
        {
            get => text ?? FormatToneFreq(get());
            set => text = value;
        }

        public Task OnInput()
        {
            text = CommUtil.GetNumStr(Text, 1);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Writes only when something was typed and it parses. In every case the buffer is cleared,
        /// so invalid text falls back to the current stored value on the next render.
        /// </summary>
        public Task OnBlur()
        {
            if (text != null && TryParseFreq(text, out double v))
            {
                set(ClampFreq(v));
            }

            text = null;
            return Task.CompletedTask;
        }
    }

    // Tone display format (Hz, one decimal) ↔ internal value (Hz ×10)
    private static string FormatToneFreq(int rawValue)
    {
        // The stored value is in tenths of a hertz. Example: 12345 is shown as "1234.5", always
        // with a '.' separator because the invariant culture is used.
        double khz = rawValue / 10.0;
        return khz.ToString("F1", CultureInfo.InvariantCulture);
    }

    private static int ClampFreq(double value)
    {
        // Example: 1234.56 gives 12345.6, which rounds to 12346 and is shown as "1234.6". An entry
        // of 100 gives 1000, which is raised to 3000 ("300.0"), and 5000 is lowered to 31160
        // ("3116.0").
        int raw = (int)Math.Round(value * 10.0);
        return Math.Clamp(raw, (int)(FreqMin * 10), (int)(FreqMax * 10));
    }

    private static bool TryParseFreq(string? text, out double value)
    {
        // NumberStyles.Float accepts a sign, an exponent and surrounding whitespace but no
        // thousands separators. With the invariant culture only '.' works as the decimal point.
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// Returns the row for index and creates any missing rows up to it. OnInitializedAsync already
    /// builds all 16 rows, so rendering normally just looks one up. New rows capture the Model
    /// present at the time they are created.
    /// </summary>
    private Tone2Row Row2(int index)
    {
        while (tone2Rows.Count <= index)
        {
            tone2Rows.Add(new Tone2Row(Model, tone2Rows.Count));
        }
        return tone2Rows[index];
    }

    /// <summary>
    /// The single row now in edit mode, or null before any row has been clicked.
    /// </summary>
    private ToneRowBase? CurrentRow;

    /// <summary>
    /// Switches edit mode to the clicked row. The previous row commits its pending text, leaves
    /// edit mode and clears its buffers before the new row is set up, so at most one row shows
    /// inputs at a time.
    /// </summary>
    private void OnClickRow(ToneRowBase row)
    {
        if (row.IsEdit)
        {
            return;
        }

        // Only Tone2Row can commit, so other row types would just leave edit mode and lose their
        // pending text.
        if (CurrentRow != null)
        {
            (CurrentRow as Tone2Row)?.CommitAll();
            CurrentRow.IsEdit = false;
            CurrentRow.BeginEdit();
        }

        // Clearing the buffers first makes the new inputs open on the current model values and not
        // on stale typed text.
        row.BeginEdit();
        row.IsEdit = true;
        CurrentRow = row;

        StateHasChanged();
    }

    // NAME2: printable ASCII only, cut to maxLength
    private static string NormalizeAscii(string? text, int maxLength)
    {
        // Null and empty input both give an empty string, so the name list never receives null
        // from this path.
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        StringBuilder builder = new(maxLength);
        foreach (char ch in text)
        {
            // The limit counts kept characters, so skipped non-printable characters do not use up
            // the length.
            if (builder.Length >= maxLength)
            {
                break;
            }

            if (ch >= ' ' && ch <= '~')
            {
                builder.Append(ch);
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Channel numbers are 1-based with two digits: index 0 gives "2T-01" and index 15 gives
    /// "2T-16", five characters, which fits within Name2MaxLength.
    /// </summary>
    private static string DefaultName2(int index) => Name2Prefix + (index + 1).ToString("D2");

    /// <summary>
    /// Culture name used by RA89UiOptions.DisplayName to choose the Chinese or English half of each
    /// select label. When it is null, the English half is chosen.
    /// </summary>
    [CascadingParameter(Name = "CultureName")]
    private string? UiCultureName { get; set; }

    /// <summary>
    /// Route segment from the second route. It is null when the page is opened at "/RA89/2Tone".
    /// </summary>
    [Parameter]
    public string? ToneMode { get; set; }

    /// <summary>旧 5Tone 路由（5 / 5T / 5R / 5E），跳转到 5Tone 页面。</summary>
    private bool IsLegacy5Tone =>
        ToneMode != null && ToneMode.StartsWith('5');

    /// <summary>
    /// Exact and case-sensitive match, so "2d" is not treated as decode mode and shows the encode
    /// table.
    /// </summary>
    private bool Show2Dec => ToneMode == "2D";

    /// <summary>
    /// The encode table and the decode form are mutually exclusive, and legacy 5Tone modes show
    /// neither while the redirect happens.
    /// </summary>
    private bool Show2Enc => !Show2Dec && !IsLegacy5Tone;

    /// <summary>登录通道 1-based（文档 Channel Selecter）。</summary>
    private int Tone2SelectChValue
    {
        // The model stores the channel 0-based. Reading clamps it first: a stored 20 shows as 16
        // and a stored -3 shows as 1.
        get => Math.Clamp(SettingModel.Tone2SelectCh, 0, 15) + 1;
        set => SettingModel.Tone2SelectCh = Math.Clamp(value, 1, Tone2ChCount) - 1;
    }

    // 登录通道输入框文本（编辑中暂存，失焦时提交）
    private string? _selectChText;

    /// <summary>
    /// Same buffer pattern as FreqBox: text typed in the number field is held here until
    /// SelectChOnBlur commits it.
    /// </summary>
    private string SelectChText
    {
        get => _selectChText ?? Tone2SelectChValue.ToString(CultureInfo.InvariantCulture);
        set => _selectChText = value;
    }

    /// <summary>
    /// Commits the typed channel and then clears the buffer so the field shows the stored value
    /// again.
    /// </summary>
    private void SelectChOnBlur()
    {
        string? raw = _selectChText;
        if (raw == null)
        {
            return;
        }
        // Out-of-range or unparsable input resets to channel 1 instead of clamping. Example: " 5 "
        // stores 4, while "17", "0" and "abc" all store 0, shown as 1.
        Tone2SelectChValue = int.TryParse(raw.Trim(), NumberStyles.Integer,
            CultureInfo.InvariantCulture, out int v) && v >= 1 && v <= Tone2ChCount
            ? v
            : 1;
        _selectChText = null;
    }

    /// <summary>
    /// The order here matters. The models must be loaded and padded before the rows are built,
    /// because each Tone2Row keeps a reference to Model and indexes into its lists during
    /// rendering.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        if (MivaVik_ReadAndWrite.hashTable.ContainsKey("RA89_ToneData"))
        {
            // A missing key keeps the default new model, and an entry of another type also falls
            // back to a fresh model through the ?? operator.
            Model = MivaVik_ReadAndWrite.hashTable["RA89_ToneData"] as RA89_Tone ?? new RA89_Tone();
        }

        if (MivaVik_ReadAndWrite.hashTable.ContainsKey("RA89_SettingData"))
        {
            SettingModel = MivaVik_ReadAndWrite.hashTable["RA89_SettingData"] as RA89_Setting ?? new RA89_Setting();
        }

        // Each box reads and writes Model through closures over this component, so the decode
        // fields edit whatever object Model refers to when they are used.
        RxABox = new FreqBox(() => Model.Tone2RxA, v => Model.Tone2RxA = v);
        RxBBox = new FreqBox(() => Model.Tone2RxB, v => Model.Tone2RxB = v);
        RxCBox = new FreqBox(() => Model.Tone2RxC, v => Model.Tone2RxC = v);
        RxDBox = new FreqBox(() => Model.Tone2RxD, v => Model.Tone2RxD = v);

        // Pads short lists so that indexes 0..15 exist before any row reads Tone2EncodeA[index]
        // and the other lists.
        RA89ToneShared.EnsureModelShape(Model);

        // Rebuilt in full so every row is bound to the Model just loaded and not to the initial
        // placeholder.
        tone2Rows.Clear();
        for (int i = 0; i < Tone2ChCount; i++)
        {
            tone2Rows.Add(new Tone2Row(Model, i));
        }

        // Example: mode "5" goes to "/RA89/Tone5/5E", and "5R" goes to "/RA89/Tone5/5R" unchanged.
        if (IsLegacy5Tone)
        {
            NavMan.NavigateTo("/RA89/Tone5/" + (ToneMode == "5" ? "5E" : ToneMode));
        }

        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Assigned in OnInitializedAsync. The null-forgiving initialisers only satisfy nullable
    /// analysis until then.
    /// </summary>
    private FreqBox RxABox { get; set; } = null!;
    private FreqBox RxBBox { get; set; } = null!;
    private FreqBox RxCBox { get; set; } = null!;
    private FreqBox RxDBox { get; set; } = null!;

    #region Layout

    /// <summary>
    /// Builds a card whose text area holds the encode table, the decode form, or nothing, depending
    /// on ToneMode. Sequence numbers are fixed constants so that Blazor can match frames between
    /// renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", CardElevation);
        builder.AddComponentParameter(2, "Class", "ra89-tone");
        builder.AddAttribute(3, "ChildContent", new RenderFragment(cardBuilder =>
        {
            cardBuilder.OpenComponent<MxCardText>(0);
            cardBuilder.AddComponentParameter(1, "Style", "min-height:90%");
            cardBuilder.AddAttribute(2, "ChildContent", new RenderFragment(textBuilder =>
            {
                if (Show2Enc)
                {
                    RenderEncodeTable(textBuilder, 0);
                }

                if (Show2Dec)
                {
                    RenderDecodeSettings(textBuilder, 1);
                }
            }));
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    // 2Tone 编码表：16 行，点击行进入编辑
    private void RenderEncodeTable(RenderTreeBuilder builder, int sequence)
    {
        // Each helper opens its own region, so its sequence numbers start again at 0 without
        // clashing with those of the caller.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MsTable>(0);
        builder.AddComponentParameter(1, "FixedHeader", true);
        builder.AddComponentParameter(2, "Class", "cpstable1");
        builder.AddComponentParameter(3, "Style", "width:100%;");
        builder.AddAttribute(4, "ChildContent", new RenderFragment(table =>
        {
            table.OpenElement(0, "thead");
            table.OpenElement(1, "tr");
            RenderHeaderCell(table, 2, "width:70px;", "Index");
            RenderHeaderCell(table, 3, "width:170px;", "第一个音频率[Hz]");
            RenderHeaderCell(table, 4, "width:170px;", "第二个音频率[Hz]");
            RenderHeaderCell(table, 5, null, "ChannelDisplay_Name");
            table.CloseElement();
            table.CloseElement();

            table.OpenElement(6, "tbody");
            // Channel rows come from the same constant as the row list, 16, so every Row2 lookup
            // finds an existing row.
            for (int i = 0; i < Tone2ChCount; i++)
            {
                RenderEncodeRow(table, i);
            }
            table.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderHeaderCell(RenderTreeBuilder builder, int sequence, string? style, string textKey)
    {
        // Header text is produced from textKey by T. The style attribute is added only when one is
        // given, so the Name column has no fixed width.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "th");
        builder.AddAttribute(1, "class", "text-center");
        if (style != null)
        {
            builder.AddAttribute(2, "style", style);
        }
        builder.AddContent(3, T(textKey));
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void RenderEncodeRow(RenderTreeBuilder builder, int index)
    {
        // A row out of edit mode shows plain text. A row in edit mode shows inputs bound to the
        // row's buffered properties.
        Tone2Row row = Row2(index);

        builder.OpenElement(0, "tr");
        builder.AddAttribute(1, "style", "height:48px;");
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickRow(row)));
        // Keying by index lets Blazor keep each row's element and its inputs matched to the same
        // channel across renders.
        builder.SetKey(index);

        builder.OpenElement(3, "td");
        builder.AddAttribute(4, "class", "text-center");
        builder.AddAttribute(5, "style", "padding:0 3px;");
        builder.AddContent(6, index + 1);
        builder.CloseElement();

        builder.OpenElement(7, "td");
        builder.AddAttribute(8, "class", "h1texttd text-center");
        // The plain text comes from the same getters as the inputs, so a disabled channel shows
        // empty cells.
        if (!row.IsEdit)
        {
            builder.AddContent(9, row.FirstText);
        }
        else
        {
            RenderTextInput(builder, 10, CellInputStyle, null, row.FirstText, v => row.FirstText = v, () => row.FirstText, row.FirstOnInput, row.FirstOnBlur);
        }
        builder.CloseElement();

        builder.OpenElement(11, "td");
        builder.AddAttribute(12, "class", "h1texttd text-center");
        if (!row.IsEdit)
        {
            builder.AddContent(13, row.SecondText);
        }
        else
        {
            // The second tone and name inputs are disabled until the channel has a first tone.
            // Committing the first tone on blur enables them on the next render.
            RenderTextInput(builder, 14, CellInputStyle, !row.IsRowEnabled, row.SecondText, v => row.SecondText = v, () => row.SecondText, row.SecondOnInput, row.SecondOnBlur);
        }
        builder.CloseElement();

        builder.OpenElement(15, "td");
        builder.AddAttribute(16, "class", "text-center");
        builder.AddAttribute(17, "style", "padding:0 3px;");
        if (!row.IsEdit)
        {
            builder.AddContent(18, row.NameValue);
        }
        else
        {
            // The name has no blur handler. Each value change goes straight through NameValue into
            // the model, already normalised.
            RenderTextInput(builder, 19, NameInputStyle, !row.IsRowEnabled, row.NameValue, v => row.NameValue = v, () => row.NameValue);
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    // 2Tone 解码设置
    private void RenderDecodeSettings(RenderTreeBuilder builder, int sequence)
    {
        // Lays out six form rows, each with two label and field pairs, in this order: tone
        // frequencies A–D, format and side tone, three durations with the interval, then auto
        // reset and the selected channel.
        builder.OpenRegion(sequence);

        RenderFormRow(builder, 0,
            "A音频率[Hz]", field => RenderFreqBox(field, RxABox),
            "B音频率[Hz]", field => RenderFreqBox(field, RxBBox));

        RenderFormRow(builder, 1,
            "C音频率[Hz]", field => RenderFreqBox(field, RxCBox),
            "D音频率[Hz]", field => RenderFreqBox(field, RxDBox));

        RenderFormRow(builder, 2,
            "解码格式", field => RenderSelect(field, DecodeFormatOptions, Model.Tone2DecodeFormat, v => Model.Tone2DecodeFormat = v, () => Model.Tone2DecodeFormat),
            "IsSideToneEnable", RenderSideToneCheckbox);

        RenderFormRow(builder, 3,
            "第一个音持续时间[秒]", field => RenderSelect(field, VoiceTimeOptions, Model.Tone2FirstTime, v => Model.Tone2FirstTime = v, () => Model.Tone2FirstTime),
            "第二个音持续时间[秒]", field => RenderSelect(field, VoiceTimeOptions, Model.Tone2SecondTime, v => Model.Tone2SecondTime = v, () => Model.Tone2SecondTime));

        RenderFormRow(builder, 4,
            "长音持续时间[秒]", field => RenderSelect(field, VoiceTimeOptions, Model.Tone2LongTime, v => Model.Tone2LongTime = v, () => Model.Tone2LongTime),
            "间隔时间[秒]", field => RenderSelect(field, IntervalTimeOptions, Model.Tone2IntervalTime, v => Model.Tone2IntervalTime = v, () => Model.Tone2IntervalTime));

        RenderFormRow(builder, 5,
            "AutoResetTime", field => RenderSelect(field, AutoResetOptions, Model.Tone2AutoResetTime, v => Model.Tone2AutoResetTime = v, () => Model.Tone2AutoResetTime),
            "选定信道", RenderSelectChInput);

        builder.CloseRegion();
    }

    /// <summary>
    /// Places a label, its field, a second label and its field as four columns of one MxRow.
    /// </summary>
    private void RenderFormRow(RenderTreeBuilder builder, int sequence, string firstLabel, RenderFragment firstField, string secondLabel, RenderFragment secondField)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", RowAlign);
        builder.AddAttribute(2, "ChildContent", new RenderFragment(row =>
        {
            RenderCol(row, 0, LabelFragment(firstLabel));
            RenderCol(row, 1, firstField);
            RenderCol(row, 2, LabelFragment(secondLabel));
            RenderCol(row, 3, secondField);
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Every column uses the same Md and Sm widths, so a form row holds four columns on medium
    /// screens and wraps two per line on small ones.
    /// </summary>
    private static void RenderCol(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCol>(0);
        builder.AddComponentParameter(1, "Md", ColMd);
        builder.AddComponentParameter(2, "Sm", ColSm);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Returns a fragment that right-aligns the text produced by T for the key, placed next to its
    /// field.
    /// </summary>
    private RenderFragment LabelFragment(string textKey) => builder =>
    {
        builder.OpenComponent<MxSubheader>(0);
        builder.AddComponentParameter(1, "Style", "justify-content: flex-end;");
        builder.AddAttribute(2, "ChildContent", new RenderFragment(label => label.AddContent(0, T(textKey))));
        builder.CloseComponent();
    };

    private void RenderFreqBox(RenderTreeBuilder builder, FreqBox box)
    {
        // The box's buffered Text is both the displayed value and the ValueChanged target, with
        // its own input and blur handlers.
        RenderTextInput(builder, 0, FieldStyle, null, box.Text, v => box.Text = v, () => box.Text, box.OnInput, box.OnBlur);
    }

    /// <summary>
    /// Shared single-line outlined text input. It binds value, setValue and valueExpression as
    /// Value, ValueChanged and ValueExpression.
    /// </summary>
    private void RenderTextInput(RenderTreeBuilder builder, int sequence, string style, bool? disabled, string value,
        Action<string> setValue, Expression<Func<string>> valueExpression, Func<Task>? onInput = null, Func<Task>? onBlur = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxInput<string>>(0);
        // The input and blur callbacks are attached only when given, which is how the name input
        // skips buffering.
        if (onInput != null)
        {
            builder.AddComponentParameter(1, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
        }
        if (onBlur != null)
        {
            builder.AddComponentParameter(2, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
        }
        builder.AddComponentParameter(3, "Label", "");
        builder.AddComponentParameter(4, "Dense", true);
        builder.AddComponentParameter(5, "SingleLine", true);
        builder.AddComponentParameter(6, "Outlined", true);
        builder.AddComponentParameter(7, "Style", style);
        // A null disabled leaves the Disabled parameter unset instead of passing false.
        if (disabled.HasValue)
        {
            builder.AddComponentParameter(8, "Disabled", disabled.Value);
        }
        builder.AddComponentParameter(9, "Value", value);
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.AddComponentParameter(11, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Binds an integer model field to a list of ComBoboxType. Each item's Id is its value and
    /// DisplayName gives its shown text for the current culture.
    /// </summary>
    private void RenderSelect(RenderTreeBuilder builder, List<ComBoboxType> items, int value,
        Action<int> setValue, Expression<Func<int>> valueExpression)
    {
        Func<ComBoboxType, string> itemText = r => RA89UiOptions.DisplayName(r.Name, UiCultureName);
        Func<ComBoboxType, int?> itemValue = r => r.Id;

        builder.OpenComponent<MxSelect<ComBoboxType, int?, int>>(0);
        builder.AddComponentParameter(1, "Items", items);
        builder.AddComponentParameter(2, "Label", "");
        builder.AddComponentParameter(3, "Outlined", true);
        builder.AddComponentParameter(4, "ItemText", itemText);
        builder.AddComponentParameter(5, "ItemValue", itemValue);
        builder.AddComponentParameter(6, "Style", FieldStyle);
        builder.AddComponentParameter(7, "Value", value);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
        builder.AddComponentParameter(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    /// <summary>
    /// Binds Tone2SideToneEnable directly, so a change is written to the model at once, with no
    /// buffering.
    /// </summary>
    private void RenderSideToneCheckbox(RenderTreeBuilder builder)
    {
        Expression<Func<bool>> valueExpression = () => Model.Tone2SideToneEnable;

        builder.OpenComponent<MxCheckbox<bool>>(0);
        builder.AddComponentParameter(1, "Class", "mycheckbox");
        builder.AddComponentParameter(2, "Value", Model.Tone2SideToneEnable);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => Model.Tone2SideToneEnable = v));
        builder.AddComponentParameter(4, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    /// <summary>
    /// Number input for the selected channel. NumberProps sets the field's 1..16 bounds, but the
    /// stored value is still decided by SelectChOnBlur, which maps anything outside that range to
    /// 1.
    /// </summary>
    private void RenderSelectChInput(RenderTreeBuilder builder)
    {
        Action<TextFieldNumberProperty> numberProps = prop =>
        {
            prop.Min = 1;
            prop.Max = Tone2ChCount;
        };
        Expression<Func<string>> valueExpression = () => SelectChText;

        builder.OpenComponent<MxInput<string>>(0);
        builder.AddComponentParameter(1, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, SelectChOnBlur));
        builder.AddComponentParameter(2, "Label", "");
        builder.AddComponentParameter(3, "Type", "number");
        builder.AddComponentParameter(4, "Dense", true);
        builder.AddComponentParameter(5, "SingleLine", true);
        builder.AddComponentParameter(6, "Outlined", true);
        builder.AddComponentParameter(7, "NumberProps", numberProps);
        builder.AddComponentParameter(8, "Style", FieldStyle);
        builder.AddComponentParameter(9, "Value", SelectChText);
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, v => SelectChText = v));
        builder.AddComponentParameter(11, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    #endregion Layout

    /// <summary>
    /// Builds the option lists for the decode selects. Each option's Id is its position in the
    /// list, and that Id is the value stored in the model.
    /// </summary>
    private static class RA89UiOptions
    {
        public static readonly List<ComBoboxType> Tone2Format = Items("A-B", "A-C", "A-D", "B-A", "B-C", "B-D", "C-A", "C-B", "C-D", "D-A", "D-B", "D-C", "Long A", "Long B", "Long C");
        /// <summary>
        /// 96 entries from 0.5 s to 10.0 s in 0.1 s steps. Example: Id 10 is labelled "1.5 s / 1.5
        /// 秒".
        /// </summary>
        public static readonly List<ComBoboxType> Tone2VoiceTime = Range(96, i => TimeLabel(0.5 + i * 0.1));
        /// <summary>
        /// 21 entries from 0.0 s to 2.0 s in 0.1 s steps.
        /// </summary>
        public static readonly List<ComBoboxType> Tone2Interval = Range(21, i => TimeLabel(i, 0.1));
        /// <summary>
        /// 26 entries, 0 to 25 seconds, with Id equal to the number of seconds.
        /// </summary>
        public static readonly List<ComBoboxType> AutoResetTime = Range(26, i => $"{i} s / {i} 秒");

        /// <summary>
        /// Chooses one half of a bilingual "English / Chinese" label. A label without " / " is
        /// returned whole, and a null or empty label gives an empty string.
        /// </summary>
        public static string DisplayName(string? label, string? cultureName)
        {
            if (string.IsNullOrEmpty(label))
            {
                return string.Empty;
            }
            int sep = label.IndexOf(" / ", StringComparison.Ordinal);
            if (sep < 0)
            {
                return label;
            }
            // Example: "1.5 s / 1.5 秒" gives "1.5 秒" for a culture such as "zh-CN" and "1.5 s" for
            // "en-US" or a null culture.
            return cultureName?.StartsWith("zh", StringComparison.OrdinalIgnoreCase) == true
                ? label[(sep + 3)..]
                : label[..sep];
        }

        /// <summary>
        /// Example: "A-B" gets Id 0 and "Long C" gets Id 14.
        /// </summary>
        private static List<ComBoboxType> Items(params string[] labels)
        {
            return labels.Select((label, id) => new ComBoboxType { Id = id, Name = label }).ToList();
        }

        /// <summary>
        /// The label function receives the same index that becomes the Id, so a label and its value
        /// always match.
        /// </summary>
        private static List<ComBoboxType> Range(int count, Func<int, string> label)
        {
            return Enumerable.Range(0, count)
                .Select(id => new ComBoboxType { Id = id, Name = label(id) })
                .ToList();
        }

        private static string TimeLabel(int index, double step) => TimeLabel(index * step);

        private static string TimeLabel(double value) => $"{value.ToString("0.0", CultureInfo.InvariantCulture)} s / {value.ToString("0.0", CultureInfo.InvariantCulture)} 秒";
    }

    /// <summary>
    /// Prepares a loaded RA89_Tone for the 2Tone and 5Tone pages by padding lists and replacing
    /// null strings. The lists themselves must already exist, since they are used without a null
    /// check.
    /// </summary>
    private static class RA89ToneShared
    {
        public const int Tone2ChCount = 16;
        public const int Tone5ChCount = 16;
        public const int Tone5RxChCount = 8;

        /// <summary>
        /// Lists are only extended, never shortened, so extra entries from loaded data are kept.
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

            EnsureNoNull(model.Tone2EncodeName);
            EnsureNoNull(model.Tone5TargetId);
            EnsureNoNull(model.Tone5Data);
            EnsureNoNull(model.Tone5Name);
            EnsureNoNull(model.Tone5RxId);
            EnsureNoNull(model.Tone5RxName);
            SanitizeNames(model.Tone5RxName);
            model.Tone5OwnId ??= string.Empty;
            model.Tone5PttIdBegin ??= string.Empty;
            model.Tone5PttIdEnd ??= string.Empty;
        }

        /// <summary>
        /// Appends defaultValue until the list reaches count. A list that already has count entries
        /// or more is left untouched.
        /// </summary>
        private static void EnsureList<T>(List<T> list, int count, T defaultValue)
        {
            while (list.Count < count)
            {
                list.Add(defaultValue);
            }
        }

        /// <summary>
        /// Replaces null entries in place, so later code can read .Length and iterate without null
        /// checks.
        /// </summary>
        private static void EnsureNoNull(List<string> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i] ??= string.Empty;
            }
        }

        // Names keep printable 7-bit ASCII only. Trim from the right, but
        // preserve leading padding spaces loaded from binary data.
        private static void SanitizeNames(List<string> list)
        {
            // This relies on EnsureNoNull(model.Tone5RxName) having run first, because
            // list[i].Length is read directly.
            for (int i = 0; i < list.Count; i++)
            {
                StringBuilder builder = new(list[i].Length);
                foreach (char ch in list[i])
                {
                    if (ch >= ' ' && ch <= '~')
                    {
                        builder.Append(ch);
                    }
                }
                // Example: "  AB\0\0 " becomes "  AB". The NUL characters are dropped and the
                // trailing space trimmed, while the leading spaces stay.
                list[i] = builder.ToString().TrimEnd(' ');
            }
        }
    }
}
