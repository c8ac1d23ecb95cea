/*
 * Builds the RT668 settings form in code alone. BuildRenderTree lays out rows of paired label and
 * input columns, and every input is bound to one shared RT668_Settings model. OnInitializedAsync
 * fills the six option lists. It then takes the model from RT68Cps.hashTable under "SettingsData"
 * when that entry exists, so the form reopens with saved values. Each select or checkbox writes
 * changes straight into Model through a setter lambda, and SaveConfig puts Model back into that
 * same table entry and reports the result in a snackbar.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;


namespace ZentaRo.Pages.RT668;
[Route("/RT668/Setting")]
public class Setting : ProComponentBase
{
    [Inject] private UtilService UtilSer { get; set; }

    [Inject] private AvaloniaFileService FileService { get; set; }

    [Inject] private IPopupService PopupService { get; set; }

    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }

    [Inject] private NavigationManager NavMan { get; set; }

    [Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    /// <summary>
    /// Replaced in OnInitializedAsync, either by the stored settings object or by a fresh instance,
    /// so it is not null after initialization.
    /// </summary>
    public RT668_Settings Model { get; set; } = new RT668_Settings();

    /// <summary>
    /// Columns 0 and 2 of every row hold translated labels and columns 1 and 3 hold the matching
    /// inputs. Sequence numbers restart at 0 inside each lambda because every helper wraps its
    /// output in its own region.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Style", "width:100%;padding:20px;30px");
        builder.AddComponentParameter(2, "Elevation", (StringNumber)0);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<MxCardText>(0);
            cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(textBuilder =>
            {
                AddRow(textBuilder, 0, rowBuilder =>
                {
                    AddLabelCol(rowBuilder, 0, "SquelchLevel");
                    // The arguments after the key are the current value for display, the setter
                    // that ValueChanged invokes, and an expression naming the same property so the
                    // input is tied to that model field.
                    AddSelectCol(rowBuilder, 1, SquelchLevelList, "SquelchLevel", Model.SquelchLevel, value => Model.SquelchLevel = value, () => Model.SquelchLevel);
                    AddLabelCol(rowBuilder, 2, "ScanMode");
                    AddSelectCol(rowBuilder, 3, ScanModeList, "ScanMode", Model.ScanMode, value => Model.ScanMode = value, () => Model.ScanMode);
                });
                AddRow(textBuilder, 1, rowBuilder =>
                {
                    AddLabelCol(rowBuilder, 0, "TxTimeOutS");
                    // Model.TOT holds the option Id, not the seconds shown, so picking "60" stores
                    // 2 and picking the first entry stores 0.
                    AddSelectCol(rowBuilder, 1, TOTList, "TxTimeOutS", Model.TOT, value => Model.TOT = value, () => Model.TOT);
                    AddLabelCol(rowBuilder, 2, "VoiceAnnunciation");
                    AddSelectCol(rowBuilder, 3, VoicePromptsList, "VoiceAnnunciation", Model.VoicePrompts, value => Model.VoicePrompts = value, () => Model.VoicePrompts);
                });
                AddRow(textBuilder, 2, rowBuilder =>
                {
                    AddLabelCol(rowBuilder, 0, "VoxLevel");
                    AddSelectCol(rowBuilder, 1, VoxLevelList, "VoxLevel", Model.VoxLevel, value => Model.VoxLevel = value, () => Model.VoxLevel);
                    AddLabelCol(rowBuilder, 2, "BatterySave");
                    // Checkbox columns bind a plain bool, so unlike the selects they have no empty
                    // state.
                    AddCheckboxCol(rowBuilder, 3, Model.BatterySave, value => Model.BatterySave = value, () => Model.BatterySave);
                });
                AddRow(textBuilder, 3, rowBuilder =>
                {
                    AddLabelCol(rowBuilder, 0, "VoxDelayTimeS");
                    AddSelectCol(rowBuilder, 1, VoxDelayTimeList, "VoxDelayTimeS", Model.VoxDelayTime, value => Model.VoxDelayTime = value, () => Model.VoxDelayTime);
                    AddLabelCol(rowBuilder, 2, "BeepTone");
                    AddCheckboxCol(rowBuilder, 3, Model.IsBeep, value => Model.IsBeep = value, () => Model.IsBeep);
                });
                // With null content the row renders as an empty MxRow with no ChildContent, which
                // leaves a blank row under the inputs.
                AddRow(textBuilder, 4, null);
            }));
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private static void AddRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        // The region gives each row its own sequence-number scope. The helper can therefore start
        // at 0 wherever it is called, and the renderer still matches the same frames across
        // renders.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        // ChildContent is added only when given, so a null fragment yields an empty row instead of
        // a null parameter.
        if (content != null)
        {
            builder.AddAttribute(2, "ChildContent", content);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddCol(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCol>(0);
        // In the 12-column grid, Md 3 fits all four columns of a row on one line on medium screens
        // and wider, while Sm 6 wraps them into two label and input pairs on small screens.
        builder.AddComponentParameter(1, "Md", (StringNumber)3);
        builder.AddComponentParameter(2, "Sm", (StringNumber)6);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void AddLabelCol(RenderTreeBuilder builder, int sequence, string key)
    {
        AddCol(builder, sequence, colBuilder =>
        {
            colBuilder.OpenComponent<MxSubheader>(0);
            colBuilder.AddComponentParameter(1, "Style", "justify-content: flex-end;");
            // The key goes through T on every render rather than once, so the label follows
            // whatever T returns at that moment.
            colBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(headerBuilder => headerBuilder.AddContent(0, T(key))));
            colBuilder.CloseComponent();
        });
    }

    private void AddSelectCol(RenderTreeBuilder builder, int sequence, List<ComBoboxType> items, string labelKey, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
    {
        AddCol(builder, sequence, colBuilder =>
        {
            colBuilder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
            colBuilder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
            colBuilder.AddComponentParameter(2, "Label", T(labelKey));
            // The select shows Name but binds Id through ItemValue, so Value and ValueChanged
            // always carry an option Id.
            colBuilder.AddComponentParameter(3, "ItemText", new Func<ComBoboxType, string>(r => r.Name));
            colBuilder.AddComponentParameter(4, "Outlined", true);
            colBuilder.AddComponentParameter(5, "Style", "max-width:250px;min-width:150px;");
            colBuilder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            colBuilder.AddComponentParameter(7, "Value", value);
            // Creating the callback with this as receiver re-renders the component after setValue
            // runs, so the control then shows the value just written into Model.
            colBuilder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            colBuilder.AddComponentParameter(9, "ValueExpression", valueExpression);
            colBuilder.CloseComponent();
        });
    }

    private void AddCheckboxCol(RenderTreeBuilder builder, int sequence, bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression)
    {
        AddCol(builder, sequence, colBuilder =>
        {
            colBuilder.OpenComponent<MxCheckbox<bool>>(0);
            colBuilder.AddComponentParameter(1, "Style", "min-width:24px;width:24px");
            colBuilder.AddComponentParameter(2, "Value", value);
            colBuilder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
            colBuilder.AddComponentParameter(4, "ValueExpression", valueExpression);
            colBuilder.CloseComponent();
        });
    }

    /// <summary>
    /// Returns true once the entry is replaced and a success snackbar is queued. On any exception
    /// it logs the text through LogsUtil.Info, queues an error snackbar and returns false.
    /// </summary>
    public bool SaveConfig()
    {
        try
        {
            // Removing an existing entry first means Add never meets a key that is already
            // present, so a second save replaces the first instead of failing.
            if (RT68Cps.hashTable.ContainsKey("SettingsData"))
            {
                RT68Cps.hashTable.Remove("SettingsData");
            }
            RT68Cps.hashTable.Add("SettingsData", Model);

            ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);

            return true;
        }
        catch (Exception ex)
        {
            LogsUtil.Info(ex.ToString());
            ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            return false;
        }
    }
    /// <summary>
    /// Options are appended rather than assigned, so each list is filled once per component
    /// instance. Every Id equals its item's position in the list, starting at 0, which is the value
    /// the selects store in the model.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        //Squelch
        SquelchLevelList.Add(new() { Name = "0", Id = 0 });
        SquelchLevelList.Add(new() { Name = "1", Id = 1 });
        SquelchLevelList.Add(new() { Name = "2", Id = 2 });
        SquelchLevelList.Add(new() { Name = "3", Id = 3 });
        SquelchLevelList.Add(new() { Name = "4", Id = 4 });
        SquelchLevelList.Add(new() { Name = "5", Id = 5 });
        SquelchLevelList.Add(new() { Name = "6", Id = 6 });
        SquelchLevelList.Add(new() { Name = "7", Id = 7 });
        SquelchLevelList.Add(new() { Name = "8", Id = 8 });
        SquelchLevelList.Add(new() { Name = "9", Id = 9 });
        //ScanMode
        ScanModeList.Add(new() { Name = T("载波"), Id = 0 });
        ScanModeList.Add(new() { Name = T("时间"), Id = 1 });

        //TOT
        TOTList.Add(new() { Name = T("关闭"), Id = 0 });
        TOTList.Add(new() { Name = "30", Id = 1 });
        TOTList.Add(new() { Name = "60", Id = 2 });
        TOTList.Add(new() { Name = "90", Id = 3 });
        TOTList.Add(new() { Name = "120", Id = 4 });
        TOTList.Add(new() { Name = "150", Id = 5 });
        TOTList.Add(new() { Name = "180", Id = 6 });
        TOTList.Add(new() { Name = "210", Id = 7 });
        TOTList.Add(new() { Name = "240", Id = 8 });
        TOTList.Add(new() { Name = "270", Id = 9 });
        TOTList.Add(new() { Name = "300", Id = 10 });

        //VoicePrompts
        VoicePromptsList.Add(new() { Name = T("无"), Id = 0 });
        VoicePromptsList.Add(new() { Name = T("中文"), Id = 1 });
        VoicePromptsList.Add(new() { Name = T("英语"), Id = 2 });

        //VoxLeve
        VoxLevelList.Add(new() { Name = T("关闭"), Id = 0 });
        VoxLevelList.Add(new() { Name = "1", Id = 1 });
        VoxLevelList.Add(new() { Name = "2", Id = 2 });
        VoxLevelList.Add(new() { Name = "3", Id = 3 });
        VoxLevelList.Add(new() { Name = "4", Id = 4 });
        VoxLevelList.Add(new() { Name = "5", Id = 5 });
        VoxLevelList.Add(new() { Name = "6", Id = 6 });
        VoxLevelList.Add(new() { Name = "7", Id = 7 });
        VoxLevelList.Add(new() { Name = "8", Id = 8 });
        VoxLevelList.Add(new() { Name = "9", Id = 9 });

        //VoxDelayTime
        VoxDelayTimeList.Add(new() { Name = "0.5", Id = 0 });
        VoxDelayTimeList.Add(new() { Name = "1.0", Id = 1 });
        VoxDelayTimeList.Add(new() { Name = "1.5", Id = 2 });
        VoxDelayTimeList.Add(new() { Name = "2.0", Id = 3 });
        VoxDelayTimeList.Add(new() { Name = "2.5", Id = 4 });
        VoxDelayTimeList.Add(new() { Name = "3.0", Id = 5 });

        // The cast with as yields null when the stored entry is not an RT668_Settings. The next
        // check turns that null into a fresh default model, so rendering always has a model to
        // bind to.
        if (RT68Cps.hashTable != null && RT68Cps.hashTable.ContainsKey("SettingsData"))
        {
            Model = RT68Cps.hashTable["SettingsData"] as RT668_Settings;
        }
        if (Model == null)
        {
            Model = new();
        }




        // All setup above is synchronous, so the base task is returned directly without awaiting
        // anything.
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Each list supplies one select: an item's Name is what the user sees and its Id is what the
    /// model stores.
    /// </summary>
    public List<ComBoboxType> SquelchLevelList { get; set; } = [];
    public List<ComBoboxType> ScanModeList { get; set; } = [];
    public List<ComBoboxType> TOTList { get; set; } = [];
    public List<ComBoboxType> VoicePromptsList { get; set; } = [];
    public List<ComBoboxType> VoxLevelList { get; set; } = [];
    public List<ComBoboxType> VoxDelayTimeList { get; set; } = [];
    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        // The true argument makes the snackbar closeable, and 5000 is its display timeout in
        // milliseconds.
        return PopupService.EnqueueSnackbarAsync(content, type, true, 5000);
    }
}
