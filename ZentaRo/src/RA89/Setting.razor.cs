/*
 * Renders an editable form for the RA89 settings as a Blazor component whose render tree is built
 * by hand, binding each dropdown, checkbox and text box to a property of an RA89_Setting model.
 * OnInitializedAsync takes the model from the MivaVik_ReadAndWrite.hashTable entry
 * "RA89_SettingData" when one is present. Each dropdown draws on a static option list in which a
 * label's position is the integer id stored in the model, and bilingual labels are split by the
 * cascaded culture name. The tail-tone dropdown and the no-signal tail checkbox are coupled
 * through wrapper properties. The two intro-screen text boxes are cut down to printable ASCII and
 * 16 characters as the user types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Avalonia.Controls;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using Toolbelt.Blazor.HotKeys2;

namespace ZentaRo.Pages.RA89;

[Route("/RA89/Setting")]
public class Setting : ProComponentBase
{
    /// <summary>
    /// Each option field points at a shared static list, and the index of an item is the value
    /// written to the model. Some lists back several controls: DualWaitOptions serves two dropdowns
    /// and P1P2ShortLongOptions serves four.
    /// </summary>
    private static readonly List<ComBoboxType> ScanTypeOptions = RA89UiOptions.ScanType;
    private static readonly List<ComBoboxType> SquelchLevelOptions = RA89UiOptions.SquelchLevel;
    private static readonly List<ComBoboxType> TxChannelOptions = RA89UiOptions.TxChannel;
    private static readonly List<ComBoboxType> IntroScreenOptions = RA89UiOptions.IntroScreen;
    private static readonly List<ComBoboxType> TotOptions = RA89UiOptions.Tot;
    private static readonly List<ComBoboxType> EndToneOptions = RA89UiOptions.EndTone;
    private static readonly List<ComBoboxType> LanguageOptions = RA89UiOptions.Language;
    private static readonly List<ComBoboxType> TxToneOptions = RA89UiOptions.TxTone;
    private static readonly List<ComBoboxType> LedModeOptions = RA89UiOptions.LedMode;
    private static readonly List<ComBoboxType> DisplayModeOptions = RA89UiOptions.DisplayMode;
    private static readonly List<ComBoboxType> LightOptions = RA89UiOptions.LightLevel;
    private static readonly List<ComBoboxType> DualWaitOptions = RA89UiOptions.DualWait;
    private static readonly List<ComBoboxType> KeyLockOptions = RA89UiOptions.KeyLock;
    private static readonly List<ComBoboxType> VoxLevelOptions = RA89UiOptions.VoxLevel;
    private static readonly List<ComBoboxType> VoxDelayOptions = RA89UiOptions.VoxDelay;
    private static readonly List<ComBoboxType> KeyModeOptions = RA89UiOptions.KeyMode;
    private static readonly List<ComBoboxType> SaveModeOptions = RA89UiOptions.SaveMode;
    private static readonly List<ComBoboxType> P1P2ShortLongOptions = RA89UiOptions.P1P2Function;

    private static class RA89UiOptions
    {
        /// <summary>
        /// Picks one half of a "left / right" label. With "Off / 关闭", a culture of "zh-CN" gives
        /// the text after the separator and "en-US" gives "Off". A label with no separator, such as
        /// "30 s", is returned unchanged. A null culture name makes the null-conditional comparison
        /// false, so the left half is used.
        /// </summary>
        public static string DisplayName(string? label, string? cultureName)
        {
            if (string.IsNullOrEmpty(label))
            {
                return string.Empty;
            }

            // The separator is matched ordinally, and sep + 3 skips its three characters (space,
            // slash, space) so neither half keeps padding.
            var sep = label.IndexOf(" / ", StringComparison.Ordinal);
            if (sep < 0)
            {
                return label;
            }

            return cultureName?.StartsWith("zh", StringComparison.OrdinalIgnoreCase) == true
                ? label.Substring(sep + 3)
                : label.Substring(0, sep);
        }

        /// <summary>
        /// Each label's position becomes its Id, so the order of the arguments encodes the stored
        /// values. Reordering or inserting labels changes what every saved id means.
        /// </summary>
        private static List<ComBoboxType> Items(params string[] labels) =>
            labels.Select((label, id) => new ComBoboxType { Id = id, Name = label }).ToList();

        /// <summary>
        /// Builds count items with ids 0 to count-1 and asks the delegate for each label, for lists
        /// whose labels follow a formula.
        /// </summary>
        private static List<ComBoboxType> Range(int count, Func<int, string> label) =>
            Enumerable.Range(0, count).Select(id => new ComBoboxType { Id = id, Name = label(id) })
                .ToList();

        public static readonly List<ComBoboxType> ScanType = Items(
            "TO / 定时扫描",
            "CO / 载波扫描",
            "SE / 搜索扫描");

        /// <summary>
        /// Id 0 is Off and ids 1 to 9 match the numbers shown.
        /// </summary>
        public static readonly List<ComBoboxType> SquelchLevel = Items(
            "Off / 关闭",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9");

        public static readonly List<ComBoboxType> TxChannel = Items(
            "Main CH / 主频信道",
            "Last CH / 最近接收信道");

        public static readonly List<ComBoboxType> IntroScreen = Items(
            "Off / 关闭",
            "Voltage / 电压",
            "Char String / 字符",
            "Startup logo / 开机标志");

        /// <summary>
        /// Id 0 is Off, and any other id n is shown as n × 30 seconds, so id 3 reads "90 s".
        /// </summary>
        public static readonly List<ComBoboxType> Tot = Items(
            "Off / 关闭",
            "30 s",
            "60 s",
            "90 s",
            "120 s",
            "150 s",
            "180 s",
            "210 s",
            "240 s",
            "270 s");

        public static readonly List<ComBoboxType> EndTone = Items(
            "Frequency / 频率",
            "120 ms",
            "180 ms",
            "240 ms");

        public static readonly List<ComBoboxType> Language = Items(
            "Chinese / 中文",
            "English / 英文");

        public static readonly List<ComBoboxType> TxTone = Items(
            "Off / 关闭",
            "End / 结束");

        /// <summary>
        /// Id 0 is Off and id 1 is always on. Ids 2 to 7 show (id − 1) × 5 seconds, so id 4 reads
        /// "15 s".
        /// </summary>
        public static readonly List<ComBoboxType> LedMode = Items(
            "Off / 关闭",
            "On / 常亮",
            "5 s",
            "10 s",
            "15 s",
            "20 s",
            "25 s",
            "30 s");

        public static readonly List<ComBoboxType> DisplayMode = Items(
            "Frequency / 频率",
            "Channel / 信道",
            "Name / 名称");

        /// <summary>
        /// Ids run 0 to 6 while the labels read 1 to 7, so the stored value is one less than the
        /// number the user sees.
        /// </summary>
        public static readonly List<ComBoboxType> LightLevel = Items(
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7");

        /// <summary>
        /// Same offset as LightLevel: id 0 is shown as "1".
        /// </summary>
        public static readonly List<ComBoboxType> VoxLevel = Items(
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7");

        public static readonly List<ComBoboxType> DualWait = Items(
            "Off / 关闭",
            "On / 开启");

        public static readonly List<ComBoboxType> KeyLock = Items(
            "Manual / 手动",
            "Auto / 自动");

        /// <summary>
        /// Id i is labelled (i + 1) × 0.5 seconds, so id 0 reads "0.5 s" and id 9 reads "5.0 s".
        /// Both halves carry the number, so DisplayName shows it under any culture. The decimal
        /// separator comes from the culture current when the static list is first built.
        /// </summary>
        public static readonly List<ComBoboxType> VoxDelay = Range(
            10,
            i => $"{(i + 1) * 0.5:0.0} s / {(i + 1) * 0.5:0.0} 秒");

        public static readonly List<ComBoboxType> KeyMode = Items(
            "ALL / 全部",
            "PTT / 发射",
            "KEY / 按键",
            "KEY & Side Key / 按键和侧键");

        public static readonly List<ComBoboxType> SaveMode = Items(
            "Off / 关闭",
            "1:1",
            "1:2",
            "1:4");

        /// <summary>
        /// Fourteen functions, ids 0 to 13. All four P1/P2 short and long press dropdowns share
        /// this one list.
        /// </summary>
        public static readonly List<ComBoboxType> P1P2Function = Items(
            "None / 无",
            "VOX",
            "Dual wait / 双守候",
            "Scan / 扫描",
            "Monitor / 监听",
            "1750 Hz tone / 1750 赫兹音",
            "Flashlight / 手电筒",
            "Power select / 功率选择",
            "Alarm / 报警",
            "Noise cancellation / 降噪",
            "Temporary monitor / 临时监听",
            "FM radio / FM 收音机",
            "Talk around / 脱网",
            "Frequency reverse / 倒频");
    }

    /// <summary>
    /// Supplied by an ancestor component under the cascading name "CultureName". It is read at
    /// render time to pick label halves, and when it is null the left halves are shown.
    /// </summary>
    [CascadingParameter(Name = "CultureName")]
    private string? UiCultureName { get; set; }

    #region  变量区
    /// <summary>
    /// Starts as a fresh instance and may be replaced in OnInitializedAsync. Every binding lambda
    /// reads Model when it runs, so each one sees the replacement.
    /// </summary>
    private Model.Spec.RA89_Setting Model { get; set; } = new();
    [Inject]
    private UtilService UtilSer { get; set; }
    [Inject]
    private AvaloniaFileService FileService { get; set; }
    [Inject]
    private IPopupService PopupService { get; set; }
    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject]
    private Microsoft.AspNetCore.Components.NavigationManager NavMan { get; set; }
    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }
    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; }
    #endregion

    /// <summary>
    /// Wraps every row in a flat card whose text area has a minimum height. BuildRows is passed as
    /// the card's inner child content.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "Elevation", (BlazorComponent.StringNumber)0);
        builder.AddAttribute(2, "Class", "ra89-setting");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardText>(0);
            card.AddAttribute(1, "Style", "min-height:90%");
            card.AddAttribute(2, "ChildContent", (RenderFragment)BuildRows);
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits 14 rows, each with two label and control pairs. Every row gets its own sequence
    /// number, which AddRow turns into a region.
    /// </summary>
    private void BuildRows(RenderTreeBuilder builder)
    {
        AddRow(builder, 0, row =>
        {
            AddLabel(row, 0, T("SquelchLevel"));
            AddSelect(row, 1, SquelchLevelOptions, Model.SquelchLevel, v => Model.SquelchLevel = v, () => Model.SquelchLevel);
            AddLabel(row, 2, T("TransmitChannel"));
            AddSelect(row, 3, TxChannelOptions, Model.TxChannelSelect, v => Model.TxChannelSelect = v, () => Model.TxChannelSelect);
        });

        AddRow(builder, 1, row =>
        {
            AddLabel(row, 0, T("开机显示"));
            AddSelect(row, 1, IntroScreenOptions, Model.IntroScreen, v => Model.IntroScreen = v, () => Model.IntroScreen);
            AddLabel(row, 2, T("TOT"));
            AddSelect(row, 3, TotOptions, Model.TOT, v => Model.TOT = v, () => Model.TOT);
        });

        AddRow(builder, 2, row =>
        {
            AddLabel(row, 0, T("TailToneElimination"));
            // Bound through EndToneElimValue rather than Model.EndToneElim directly, so picking id
            // 0 also clears the no-signal tail flag.
            AddSelect(row, 1, EndToneOptions, EndToneElimValue, v => EndToneElimValue = v, () => EndToneElimValue);
            AddLabel(row, 2, T("TxTone"));
            AddSelect(row, 3, TxToneOptions, Model.TxTone, v => Model.TxTone = v, () => Model.TxTone);
        });

        AddRow(builder, 3, row =>
        {
            AddLabel(row, 0, T("Language"));
            // The language dropdown shows the stored choice but is rendered disabled, so it cannot
            // be changed here.
            AddSelect(row, 1, LanguageOptions, Model.LanguageSel, v => Model.LanguageSel = v, () => Model.LanguageSel, disabled: true);
            AddLabel(row, 2, T("ChannelDisplay"));
            AddSelect(row, 3, DisplayModeOptions, Model.DisplayMode, v => Model.DisplayMode = v, () => Model.DisplayMode);
        });

        AddRow(builder, 4, row =>
        {
            AddLabel(row, 0, T("LEDMode"));
            AddSelect(row, 1, LedModeOptions, Model.LedMode, v => Model.LedMode = v, () => Model.LedMode);
            AddLabel(row, 2, T("BackLightLevel"));
            AddSelect(row, 3, LightOptions, Model.Light, v => Model.Light = v, () => Model.Light);
        });

        AddRow(builder, 5, row =>
        {
            AddLabel(row, 0, T("扫描方式"));
            AddSelect(row, 1, ScanTypeOptions, Model.ScanReturnType, v => Model.ScanReturnType = v, () => Model.ScanReturnType);
            AddLabel(row, 2, T("KeyLockMode"));
            AddSelect(row, 3, KeyModeOptions, Model.KeyMode, v => Model.KeyMode = v, () => Model.KeyMode);
        });

        AddRow(builder, 6, row =>
        {
            AddLabel(row, 0, T("DualWait"));
            AddSelect(row, 1, DualWaitOptions, Model.DualWait, v => Model.DualWait = v, () => Model.DualWait);
            AddLabel(row, 2, T("KeyLock"));
            AddSelect(row, 3, KeyLockOptions, Model.KeyLock, v => Model.KeyLock = v, () => Model.KeyLock);
        });

        AddRow(builder, 7, row =>
        {
            AddLabel(row, 0, T("RadioMonitor"));
            // The radio monitor setting reuses the Off/On list from DualWait.
            AddSelect(row, 1, DualWaitOptions, Model.RadioDualWait, v => Model.RadioDualWait = v, () => Model.RadioDualWait);
            AddLabel(row, 2, T("BatterySaveMode"));
            AddSelect(row, 3, SaveModeOptions, Model.SaveMode, v => Model.SaveMode = v, () => Model.SaveMode);
        });

        AddRow(builder, 8, row =>
        {
            AddLabel(row, 0, T("Beep"));
            AddCheckbox(row, 1, Model.Beep, v => Model.Beep = v, () => Model.Beep);
            AddLabel(row, 2, T("SWAudio"));
            AddCheckbox(row, 3, Model.SwAudio, v => Model.SwAudio = v, () => Model.SwAudio);
        });

        AddRow(builder, 9, row =>
        {
            AddLabel(row, 0, T("VOXSwitch"));
            AddCheckbox(row, 1, Model.VoxSw, v => Model.VoxSw = v, () => Model.VoxSw);
            AddLabel(row, 2, T("无信令尾音消除"));
            // IsFreqTailElim is passed as the disabled state, so this checkbox is locked while the
            // end tone is at id 0.
            AddCheckbox(row, 3, NoSignalTailElimValue, v => NoSignalTailElimValue = v, () => NoSignalTailElimValue, IsFreqTailElim);
        });

        AddRow(builder, 10, row =>
        {
            AddLabel(row, 0, T("VoxLevel"));
            AddSelect(row, 1, VoxLevelOptions, Model.VoxLevel, v => Model.VoxLevel = v, () => Model.VoxLevel);
            AddLabel(row, 2, T("Vox_DelayTime"));
            AddSelect(row, 3, VoxDelayOptions, Model.VoxDelay, v => Model.VoxDelay = v, () => Model.VoxDelay);
        });

        AddRow(builder, 11, row =>
        {
            // The " 1" and " 2" suffixes tell apart two labels that share one translated key.
            AddLabel(row, 0, T("开机显示"), " 1");
            AddIntroInput(row, 1, IntroLine1OnInput, Model.IntroScreenLine1, v => Model.IntroScreenLine1 = v, () => Model.IntroScreenLine1);
            AddLabel(row, 2, T("开机显示"), " 2");
            AddIntroInput(row, 3, IntroLine2OnInput, Model.IntroScreenLine2, v => Model.IntroScreenLine2 = v, () => Model.IntroScreenLine2);
        });

        AddRow(builder, 12, row =>
        {
            AddLabel(row, 0, T("P1_ShortPress"));
            AddSelect(row, 1, P1P2ShortLongOptions, Model.P1Short, v => Model.P1Short = v, () => Model.P1Short);
            AddLabel(row, 2, T("P1_LongPress"));
            AddSelect(row, 3, P1P2ShortLongOptions, Model.P1Long, v => Model.P1Long = v, () => Model.P1Long);
        });

        AddRow(builder, 13, row =>
        {
            AddLabel(row, 0, T("P2_ShortPress"));
            AddSelect(row, 1, P1P2ShortLongOptions, Model.P2Short, v => Model.P2Short = v, () => Model.P2Short);
            AddLabel(row, 2, T("P2_LongPress"));
            AddSelect(row, 3, P1P2ShortLongOptions, Model.P2Long, v => Model.P2Long = v, () => Model.P2Long);
        });
    }

    /// <summary>
    /// OpenRegion gives the row's frames their own sequence space. Without it, the small literal
    /// sequence numbers inside each row would clash with those of neighbouring rows when Blazor
    /// diffs the tree.
    /// </summary>
    private static void AddRow(RenderTreeBuilder builder, int sequence, RenderFragment cells)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        builder.AddAttribute(1, "Align", (BlazorComponent.StringEnum<BlazorComponent.AlignTypes>)BlazorComponent.AlignTypes.Baseline);
        builder.AddAttribute(2, "ChildContent", cells);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// On the 12-column grid, Md 3 fits four cells per row on medium screens and Sm 6 fits two on
    /// small screens. Each cell is also wrapped in a region so its inner sequence numbers stay
    /// local.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCol>(0);
        builder.AddAttribute(1, "Md", (BlazorComponent.StringNumber)3);
        builder.AddAttribute(2, "Sm", (BlazorComponent.StringNumber)6);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The header is right-aligned so the label sits against its control. The suffix is added as a
    /// second content frame only when one is given.
    /// </summary>
    private static void AddLabel(RenderTreeBuilder builder, int sequence, string text, string? suffix = null)
    {
        AddColumn(builder, sequence, column =>
        {
            column.OpenComponent<MxSubheader>(0);
            column.AddAttribute(1, "Style", "justify-content: flex-end;");
            column.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
            {
                header.AddContent(0, text);
                if (suffix != null)
                {
                    header.AddContent(1, suffix);
                }
            }));
            column.CloseComponent();
        });
    }

    /// <summary>
    /// Binds an int model value to a select component. ItemValue supplies the item Id and ItemText
    /// runs the label through DisplayName with the current culture. The Disabled attribute is
    /// emitted only when disabled is true, and skipping sequence 4 is allowed because sequence
    /// numbers need only increase.
    /// </summary>
    private void AddSelect(RenderTreeBuilder builder, int sequence, List<ComBoboxType> items, int value,
        Action<int> setValue, Expression<Func<int>> valueExpression, bool disabled = false)
    {
        AddColumn(builder, sequence, column =>
        {
            column.OpenComponent<MxSelect<ComBoboxType, int?, int>>(0);
            column.AddAttribute(1, "Items", (IList<ComBoboxType>)items);
            column.AddAttribute(2, "Label", "");
            column.AddAttribute(3, "Outlined", true);
            if (disabled)
            {
                column.AddAttribute(4, "Disabled", true);
            }
            column.AddAttribute(5, "ItemText", (Func<ComBoboxType, string>)(r => RA89UiOptions.DisplayName(r.Name, UiCultureName)));
            column.AddAttribute(6, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
            column.AddAttribute(7, "Style", "max-width:250px;min-width:150px;");
            column.AddAttribute(8, "Value", value);
            // Using this component as the callback receiver makes Blazor re-render the form after
            // the setter runs. That re-render lets dependent controls, such as the no-signal
            // checkbox, update.
            column.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
            column.AddAttribute(10, "ValueExpression", valueExpression);
            column.CloseComponent();
        });
    }

    /// <summary>
    /// A null disabled value emits no Disabled attribute at all. For the no-signal checkbox the
    /// flag is taken at each render, so it follows EndToneElimValue changes.
    /// </summary>
    private void AddCheckbox(RenderTreeBuilder builder, int sequence, bool value, Action<bool> setValue,
        Expression<Func<bool>> valueExpression, bool? disabled = null)
    {
        AddColumn(builder, sequence, column =>
        {
            column.OpenComponent<MxCheckbox<bool>>(0);
            column.AddAttribute(1, "Class", "mycheckbox");
            if (disabled.HasValue)
            {
                column.AddAttribute(2, "Disabled", disabled.Value);
            }
            column.AddAttribute(3, "Value", value);
            column.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
            column.AddAttribute(5, "ValueExpression", valueExpression);
            column.CloseComponent();
        });
    }

    /// <summary>
    /// store first writes the raw text through setValue and then runs onInput, which reads that
    /// property back and replaces it with the filtered text. The order matters: running the filter
    /// first would act on the old value.
    /// </summary>
    private void AddIntroInput(RenderTreeBuilder builder, int sequence, Action onInput, string value,
        Action<string> setValue, Expression<Func<string>> valueExpression)
    {
        var store = (Action<string>)(v => { setValue(v); onInput(); });
        AddColumn(builder, sequence, column =>
        {
            column.OpenComponent<MxInput<string>>(0);
            // Wired to both OnInput and ValueChanged, so filtering happens on each keystroke as
            // well as when the value is committed.
            column.AddAttribute(1, "OnInput", EventCallback.Factory.Create<string>(this, store));
            column.AddAttribute(2, "Label", "");
            column.AddAttribute(3, "Dense", true);
            column.AddAttribute(4, "SingleLine", true);
            column.AddAttribute(5, "Outlined", true);
            column.AddAttribute(6, "Style", "max-width:250px;min-width:150px;");
            column.AddAttribute(7, "Value", value);
            column.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, store));
            column.AddAttribute(9, "ValueExpression", valueExpression);
            column.CloseComponent();
        });
    }

    /// <summary>
    /// If the key is present but holds something other than an RA89_Setting, the as-cast yields
    /// null and a new model is used. If the key is absent, the initial instance is kept.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (MivaVik_ReadAndWrite.hashTable.ContainsKey("RA89_SettingData"))
        {
            Model = MivaVik_ReadAndWrite.hashTable["RA89_SettingData"] as RA89_Setting ?? new();
        }

        // Brings loaded data in line with the rule that the no-signal tail flag is off whenever
        // the end tone is at id 0, which is also when the checkbox is disabled.
        if (Model.EndToneElim == 0)
        {
            Model.EliminateSquelchTailWhenNoCTCorDCSSignaling = false;
        }

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Id 0 of EndToneOptions is the "Frequency" entry, which is the case that locks the no-signal
    /// tail checkbox.
    /// </summary>
    private bool IsFreqTailElim => Model.EndToneElim == 0;

    /// <summary>
    /// Wrapper for the end-tone dropdown. Choosing id 0 clears the no-signal flag, and switching
    /// back to a nonzero id does not restore the earlier flag value.
    /// </summary>
    private int EndToneElimValue
    {
        get => Model.EndToneElim;
        set
        {
            Model.EndToneElim = value;
            if (IsFreqTailElim)
            {
                Model.EliminateSquelchTailWhenNoCTCorDCSSignaling = false;
            }
        }
    }

    /// <summary>
    /// The getter reports false while the end tone is at id 0, even if the model flag is set. The
    /// setter turns a true into false in that state, so the model cannot hold true while the end
    /// tone is at id 0.
    /// </summary>
    private bool NoSignalTailElimValue
    {
        get => !IsFreqTailElim && Model.EliminateSquelchTailWhenNoCTCorDCSSignaling;
        set => Model.EliminateSquelchTailWhenNoCTCorDCSSignaling = !IsFreqTailElim && value;
    }

    /// <summary>
    /// Called by AddIntroInput after the raw text is stored, so it filters the value just typed.
    /// </summary>
    private void IntroLine1OnInput()
    {
        Model.IntroScreenLine1 = FilterIntroLine(Model.IntroScreenLine1);
    }

    private void IntroLine2OnInput()
    {
        Model.IntroScreenLine2 = FilterIntroLine(Model.IntroScreenLine2);
    }

    /// <summary>
    /// The longest intro-screen line kept after filtering.
    /// </summary>
    private const int IntroLineMaxLength = 16;

    /// <summary>
    /// Keeps only characters from 0x20 to 0x7E, space through tilde, then truncates. A null or
    /// empty input returns an empty string. For example, "Hé llo\t" becomes "H llo", and a
    /// 20-character ASCII string keeps its first 16 characters.
    /// </summary>
    private static string FilterIntroLine(string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        // The buffer is sized to the input, since filtering can only drop characters and never
        // adds any.
        var chars = new char[text.Length];
        var count = 0;
        foreach (var c in text)
        {
            if (c >= 0x20 && c <= 0x7E)
            {
                chars[count++] = c;
            }
        }

        // Truncation comes after filtering, so removed characters do not count toward the
        // 16-character limit.
        var filtered = new string(chars, 0, count);
        return filtered.Length <= IntroLineMaxLength
            ? filtered
            : filtered.Substring(0, IntroLineMaxLength);
    }
}
