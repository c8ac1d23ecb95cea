/*
 * Builds a settings form by hand in BuildRenderTree, laying out rows of label and control column
 * pairs that all edit one SYVENEX_Settings object held in Model. OnInitializedAsync may swap Model
 * for the shared table entry and fills the option lists whose contents are computed. Each control
 * writes straight into Model through its ValueChanged callback. The password box also runs PwdVer
 * on input, which cleans the value and copies it into the write password. The helpers AddRow,
 * AddCol, AddLabelCol, AddSelect and AddCheckbox keep each control's parameter set in one place.
 */
using BlazorComponent;
using CpsHelper;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using Newtonsoft.Json;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.PR33;

[Route("/PR33/Setting")]
public class Setting : ProComponentBase
{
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



    /// <summary>
    /// Starts as a default instance so the form has something to bind to. When OnInitializedAsync
    /// replaces it with the shared object, every edit lands on that shared instance directly.
    /// </summary>
    private SYVENEX_Settings Model { get; set; } = new SYVENEX_Settings();

    /// <summary>
    /// 接收静噪等级
    /// </summary>
    private List<int> SquelchLevelList = new List<int> {
         0 ,1,2,3, 4,5 , 6,7 , 8, 9
    };


    /// <summary>
    /// 语音激活灵敏度
    /// </summary>
    private List<ComBoboxType> ThresholdVoxList = new();

    /// <summary>
    /// 延迟发射
    /// </summary>
    private List<ComBoboxType> DelayTime_VoxList = new()
    {
        new ComBoboxType{Name="500ms",Id=1},
        new ComBoboxType{Name="1000ms",Id=2},
        new ComBoboxType{Name="1500ms",Id=3},
        new ComBoboxType{Name="2000ms",Id=4},
        new ComBoboxType{Name="2500ms",Id=5},
        new ComBoboxType{Name="3000ms",Id=6},
    };

    /// <summary>
    /// 语音播报类型
    /// </summary>
    private List<ComBoboxType> VoiceBroadcastTypeList = new()
    {
        new ComBoboxType{Name="OFF",Id=0},
        new ComBoboxType{Name="English",Id=1},
        new ComBoboxType{Name="中文",Id=2},
    };

    /// <summary>
    /// Flipped by the append icon click. Because the callback's receiver is this component, the
    /// page re-renders and swaps both the input Type and the eye icon.
    /// </summary>
    private bool show1 = false;

    /// <summary>
    /// Sequence numbers only need to be unique and stable within one fragment. Rows at 2, 10, 20…
    /// and columns at 0, 10, 20, 30 leave room for the +1 to +3 offsets the helpers add: the column
    /// at 10 uses 10 to 13, below the next one at 20.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxContainer>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
        {
            AddRow(content, 2, true, row =>
            {
                // This label adds nowrap to the default right alignment so its text stays on one
                // line.
                AddLabelCol(row, 0, T("Pwd_FreqReadAndWrite"), "justify-content: flex-end;white-space:nowrap");
                AddCol(row, 10, col =>
                {
                    col.OpenComponent<MxInput<string>>(0);
                    col.AddComponentParameter(1, "Type", show1 ? "text" : "password");
                    col.AddComponentParameter(2, "Label", "");
                    col.AddComponentParameter(3, "Dense", true);
                    col.AddComponentParameter(4, "SingleLine", true);
                    // Only toggles show1; the click does not change the password value.
                    col.AddComponentParameter(5, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => show1 = !show1));
                    // PwdVer takes no argument, so it ignores the typed string and works on
                    // whatever Model.Password_ReadFrequency holds when it runs.
                    col.AddComponentParameter(6, "OnInput", EventCallback.Factory.Create<string>(this, PwdVer));
                    col.AddComponentParameter(7, "AppendIcon", show1 ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                    col.AddComponentParameter(8, "Outlined", true);
                    col.AddComponentParameter(9, "Style", "max-width:150px;min-width:150px;");
                    // Value, ValueChanged and ValueExpression together are the expanded form of
                    // two-way binding. The expression lets form validation identify the bound
                    // field.
                    col.AddComponentParameter(10, "Value", Model.Password_ReadFrequency);
                    col.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, v => Model.Password_ReadFrequency = v));
                    col.AddComponentParameter(12, "ValueExpression", (Expression<Func<string>>)(() => Model.Password_ReadFrequency));
                    col.CloseComponent();
                });
                AddLabelCol(row, 20, T("LaunchTime"));
                // Model.TOT stores the item Id, not the shown number. Id 0 is the off entry, and
                // Id n shows n*5, so picking "60" stores 12.
                AddCol(row, 30, col => AddSelect(col, TOTList, T("LaunchTime"), r => T(r.Name),
                    Model.TOT, v => Model.TOT = v, () => Model.TOT));
            });

            AddRow(content, 10, true, row =>
            {
                AddLabelCol(row, 0, T("语音播报类型"));
                AddCol(row, 10, col => AddSelect(col, VoiceBroadcastTypeList, T("语音播报类型"), r => T(r.Name),
                    Model.VoiceBroadcastType, v => Model.VoiceBroadcastType = v, () => Model.VoiceBroadcastType));
                AddLabelCol(row, 20, T("SidekeySetting"));
                // This select has an empty label. Model.Custom_Long receives the chosen item's Id,
                // so it holds 10, 13 or 14.
                AddCol(row, 30, col => AddSelect(col, Custom_List, "", r => T(r.Name),
                    Model.Custom_Long, v => Model.Custom_Long = v, () => Model.Custom_Long));
            });

            AddRow(content, 20, true, row =>
            {
                AddLabelCol(row, 0, T("Threshold_Vox"));
                // Names are plain digits shown without T, and each Id equals its name, so
                // Model.Threshold_Vox holds 0 to 10.
                AddCol(row, 10, col => AddSelect(col, ThresholdVoxList, T("Threshold_Vox"), r => r.Name,
                    Model.Threshold_Vox, v => Model.Threshold_Vox = v, () => Model.Threshold_Vox));
                AddLabelCol(row, 20, T("接收静噪等级"));
                AddCol(row, 30, col =>
                {
                    // Uses plain int rather than AddSelect, which only takes ComBoboxType items
                    // and int? values. With identity ItemText and ItemValue, the stored level
                    // equals the shown number.
                    col.OpenComponent<MxSelect<int, int, int>>(0);
                    col.AddComponentParameter(1, "Items", (IList<int>)SquelchLevelList);
                    col.AddComponentParameter(2, "Label", T("SquelchLevel"));
                    col.AddComponentParameter(3, "ItemText", new Func<int, string>(r => r.ToString()));
                    col.AddComponentParameter(4, "Outlined", true);
                    col.AddComponentParameter(5, "Style", "max-width:150px;min-width:150px;");
                    col.AddComponentParameter(6, "ItemValue", new Func<int, int>(r => r));
                    col.AddComponentParameter(7, "Value", Model.SquelchLevel);
                    col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, v => Model.SquelchLevel = v));
                    col.AddComponentParameter(9, "ValueExpression", (Expression<Func<int>>)(() => Model.SquelchLevel));
                    col.CloseComponent();
                });
            });

            AddRow(content, 30, true, row =>
            {
                AddLabelCol(row, 0, T("DelayTime_Vox"));
                // Ids run 1 to 6 in 500ms steps, so choosing "1500ms" stores 3 in
                // Model.VoxDelayTime.
                AddCol(row, 10, col => AddSelect(col, DelayTime_VoxList, T("DelayTime_Vox"), r => r.Name,
                    Model.VoxDelayTime, v => Model.VoxDelayTime = v, () => Model.VoxDelayTime));
                AddLabelCol(row, 20, T("RogerBeep"));
                AddCol(row, 30, col => AddCheckbox(col, Model.IsTransmissionEndTone,
                    v => Model.IsTransmissionEndTone = v, () => Model.IsTransmissionEndTone));
            });

            // Passes false, so this row gets no baseline alignment.
            AddRow(content, 40, false, row =>
            {
                AddLabelCol(row, 0, T("VoxSwitch"));
                AddCol(row, 10, col => AddCheckbox(col, Model.IsVox, v => Model.IsVox = v, () => Model.IsVox));
                AddLabelCol(row, 20, T("省电功能"));
                AddCol(row, 30, col => AddCheckbox(col, Model.PowerSwitch, v => Model.PowerSwitch = v, () => Model.PowerSwitch));
            });

            // With null content, AddRow adds no ChildContent, so an empty MxRow with baseline
            // alignment is rendered.
            AddRow(content, 50, true, null);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence through sequence+2. Align is set only on request, and ChildContent only when
    /// content is non-null.
    /// </summary>
    private static void AddRow(RenderTreeBuilder builder, int sequence, bool alignBaseline, RenderFragment content)
    {
        builder.OpenComponent<MxRow>(sequence);
        if (alignBaseline)
        {
            builder.AddComponentParameter(sequence + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        }
        if (content != null)
        {
            builder.AddAttribute(sequence + 2, "ChildContent", content);
        }
        builder.CloseComponent();
    }

    /// <summary>
    /// On the 12-column grid, four Md=3 columns fill one row at medium width, while Sm=6 puts two
    /// per line at small width.
    /// </summary>
    private static void AddCol(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenComponent<MxCol>(sequence);
        builder.AddComponentParameter(sequence + 1, "Md", (StringNumber)3);
        builder.AddComponentParameter(sequence + 2, "Sm", (StringNumber)6);
        builder.AddAttribute(sequence + 3, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Puts the text in an MxSubheader inside a standard column. The default style pushes the label
    /// toward its control on the right.
    /// </summary>
    private static void AddLabelCol(RenderTreeBuilder builder, int sequence, string text, string style = "justify-content: flex-end;")
    {
        AddCol(builder, sequence, col =>
        {
            col.OpenComponent<MxSubheader>(0);
            col.AddComponentParameter(1, "Style", style);
            col.AddAttribute(2, "ChildContent", (RenderFragment)(sub => sub.AddContent(0, text)));
            col.CloseComponent();
        });
    }

    /// <summary>
    /// itemText lets each caller choose translated or raw names. ItemValue always maps an item to
    /// its Id, so the bound property receives that Id as int?.
    /// </summary>
    private void AddSelect(RenderTreeBuilder builder, List<ComBoboxType> items, string label, Func<ComBoboxType, string> itemText,
        int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
    {
        builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
        builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
        builder.AddComponentParameter(2, "Label", label);
        builder.AddComponentParameter(3, "ItemText", itemText);
        builder.AddComponentParameter(4, "Outlined", true);
        builder.AddComponentParameter(5, "Style", "max-width:150px;min-width:150px;");
        builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
        builder.AddComponentParameter(7, "Value", value);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
        builder.AddComponentParameter(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    /// <summary>
    /// Fixes the checkbox width at 24px so it takes little room in its column.
    /// </summary>
    private void AddCheckbox(RenderTreeBuilder builder, bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression)
    {
        builder.OpenComponent<MxCheckbox<bool>>(0);
        builder.AddComponentParameter(1, "Style", "min-width:24px;width:24px;");
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
        builder.AddComponentParameter(4, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    protected override Task OnInitializedAsync()
    {
        // When the shared table holds an SYVENEX_Settings under this key, the page edits that
        // object. Otherwise it edits a fresh default that is not stored back here.
        if (SYVENEXCps.SYVENEX_Table.ContainsKey("SYVENEX_SettingsData"))
        {
             if (SYVENEXCps.SYVENEX_Table["SYVENEX_SettingsData"] is SYVENEX_Settings ZS)
                Model = ZS;
        }

        // Rebuilt rather than appended to, so repeated initialization still yields exactly eleven
        // entries, Ids and names 0 to 10.
        ThresholdVoxList = new ();
        for (int i = 0; i <= 10; i++)
        {
            ThresholdVoxList.Add(new ComBoboxType { Name = $"{i}", Id = i });
        }

        // Index 0 is the translated off entry. The loop then adds Ids 1 to 60 labelled i*5: i=1
        // gives "5", i=60 gives "300".
        TOTList = new List<ComBoboxType>() {
            new ComBoboxType{Name=T("关"),Id=0}
        };
        for (int i = 1; i <= 60; i++)
        {
            TOTList.Add(new ComBoboxType() { Name = (i*5).ToString(), Id = i });
        }


        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Empty until OnInitializedAsync fills it. The TOT select reads whatever it holds at render
    /// time.
    /// </summary>
    List<ComBoboxType> TOTList = new();

    /// <summary>
    /// Ids are not contiguous, and names pass through T when rendered.
    /// </summary>
    List<ComBoboxType> Custom_List { get; set; } = new List<ComBoboxType> {
        new ComBoboxType { Name = "扫描开关", Id =10 },
        new ComBoboxType { Name = "WarnMode_NativeWarn", Id = 13 },
        new ComBoboxType { Name = "WarnMode_RemoteWarn", Id = 14 }
    };

    /// <summary>
    /// 读写频率密码只能为数字，最多8位
    /// </summary>
    private void PwdVer()
    {
        // Skips the regex for null or empty values.
        if (!string.IsNullOrEmpty(Model.Password_ReadFrequency))
        {
            // Strips every non-digit, e.g. "12a34 567890" becomes "1234567890".
            Model.Password_ReadFrequency = Regex.Replace(Model.Password_ReadFrequency, @"[^\d]", "");
        }
        Model.Password_ReadFrequency = Model.Password_ReadFrequency.Replace(" ", "");
        // Keeps only the first 8 digits, so "1234567890" becomes "12345678".
        if (!string.IsNullOrEmpty(Model.Password_ReadFrequency) && Model.Password_ReadFrequency.Length > 8)
        {
            Model.Password_ReadFrequency = Model.Password_ReadFrequency.Substring(0, 8);
        }
        // After cleaning, the write password always equals the read password, so one box sets
        // both.
        Model.Password_WriteFrequency = Model.Password_ReadFrequency;
    }
}
