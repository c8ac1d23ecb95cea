/*
 * Renders an RM15 emergency-alarm settings card as five label-and-select rows, each bound to one
 * nullable int field of Model. OnInitializedAsync runs before the first render. It takes the first
 * RM15_Emer from the shared "RM15_EmerData" table entry, or creates and stores one. It then fills
 * the option lists that the rows read. Each select's change callback writes into Model through the
 * setter passed to AddSelectRow. SaveConfig puts list back under the same key and reports the
 * outcome in a snackbar.
 */
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.RM15;

[Route("/RM15/Emer")]
public class Emer : ProComponentBase
{
    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }

    [Inject] Masa.Blazor.IPopupService PopupService { get; set; }

    [Inject] private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

    [Inject] private NavigationManager NavMan { get; set; }

    [Inject] private ISessionStorageService SessionStorageSer { get; set; }

    [Inject] private ILocalStorageService LocalStorageSer { get; set; }



    /// <summary>
    /// Every select reads and writes this record, and OnInitializedAsync replaces this default
    /// before rendering.
    /// </summary>
    RM15_Emer Model = new RM15_Emer();

    /// <summary>
    /// Alarm records that SaveConfig stores back under "RM15_EmerData".
    /// </summary>
    List<RM15_Emer> list = new List<RM15_Emer>();

    /// <summary>
    /// Names in these fixed lists are resource keys, and AddSelectRow passes them through T only
    /// for rows built with translateItems set to true.
    /// </summary>
    private List<ComBoboxType> AlarmTypeList = new List<ComBoboxType>
    {
        new ComBoboxType{ Name="AlarmType_Siren" ,Id=0},
        new ComBoboxType{ Name="AlarmType_Regular" ,Id=1},
        new ComBoboxType{ Name="AlarmType_Silent" ,Id=2},
        new ComBoboxType{ Name="AlarmType_Silent&w/Voice" ,Id=3}
    };

    private List<ComBoboxType> AlarmModeList = new List<ComBoboxType>
    {
        new ComBoboxType{ Name="AlarmMode_Alarm" ,Id=0},
        new ComBoboxType{ Name="AlarmMode_Call" ,Id=1},
        new ComBoboxType{ Name="AlarmMode_Alarm&Call" ,Id=2}
    };

    private List<ComBoboxType> AlarmToneModeList = new List<ComBoboxType>
    {
        new ComBoboxType{ Name="AlarmToneMode_CarrierWave" ,Id=0},
        new ComBoboxType{ Name="AlarmToneMode_CTCSS_DCS" ,Id=1}
    };
    private List<ComBoboxType> AlarmRevertChList = new List<ComBoboxType>();

    private List<ComBoboxType> LocalAlarmToneList = new List<ComBoboxType>
    {
        new ComBoboxType{ Name="AlarmMode_Local" ,Id=0},
        new ComBoboxType{ Name="AlarmMode_Distant" ,Id=1}
    };

    /// <summary>
    /// These four lists start empty and OnInitializedAsync fills them, clearing each first so that
    /// running initialization again does not duplicate entries.
    /// </summary>
    private List<ComBoboxType> AlarmDurationList = new List<ComBoboxType>();
    private List<ComBoboxType> EmerMICTimeList = new List<ComBoboxType>();
    private List<ComBoboxType> EmerIntervalList = new List<ComBoboxType>();
    private List<ComBoboxType> EmerCycleTimeList = new List<ComBoboxType>();


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardText>(0);
            card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
            {
                // Row sequences step by 10 because AddSelectRow uses sequence, sequence+1 and
                // sequence+2 at this level, so rows 0, 10, 20 and so on never overlap. Only this
                // row translates item names and uses a one-column-wide select; the others show
                // generated labels at width 6.
                AddSelectRow(text, 0, "LocalAlarmTone", LocalAlarmToneList, 1, true,
                    Model.LocalAlarmTone, v => Model.LocalAlarmTone = v, () => Model.LocalAlarmTone);
                AddSelectRow(text, 10, "AlarmDuration", AlarmDurationList, 6, false,
                    Model.AlarmDuration, v => Model.AlarmDuration = v, () => Model.AlarmDuration);
                AddSelectRow(text, 20, "AlarmCycle", EmerCycleTimeList, 6, false,
                    Model.AlarmCycle, v => Model.AlarmCycle = v, () => Model.AlarmCycle);
                // The row labelled ReceiveSecond edits AlarmFiringInterval from EmerIntervalList.
                AddSelectRow(text, 30, "ReceiveSecond", EmerIntervalList, 6, false,
                    Model.AlarmFiringInterval, v => Model.AlarmFiringInterval = v, () => Model.AlarmFiringInterval);
                AddSelectRow(text, 40, "AlarmMICTime", EmerMICTimeList, 6, false,
                    Model.AlarmMICTime, v => Model.AlarmMICTime = v, () => Model.AlarmMICTime);
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Value is the field's value as captured at this render. setValue is wrapped in an
    /// EventCallback on this component, so a change also re-renders the page, and valueExpression
    /// identifies the bound field to the select.
    /// </summary>
    private void AddSelectRow(RenderTreeBuilder builder, int sequence, string label, List<ComBoboxType> items, int selectMd,
        bool translateItems, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
    {
        builder.OpenComponent<MxRow>(sequence);
        builder.AddComponentParameter(sequence + 1, "Dense", true);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(row =>
        {
            row.OpenComponent<MxCol>(0);
            row.AddComponentParameter(1, "Md", (StringNumber)4);
            row.AddAttribute(2, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(label))));
                col.CloseComponent();
            }));
            row.CloseComponent();

            row.OpenComponent<MxCol>(3);
            row.AddComponentParameter(4, "Md", (StringNumber)selectMd);
            row.AddAttribute(5, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "overflow:visible");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                {
                    // Item names are shown as-is unless the row asked for translation.
                    Func<ComBoboxType, string> itemText = translateItems
                        ? r => T(r.Name)
                        : r => r.Name;

                    header.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                    header.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                    header.AddComponentParameter(2, "Outlined", true);
                    header.AddComponentParameter(3, "Style", "max-width:300px;min-width:300px;");
                    header.AddComponentParameter(4, "Label", T(label));
                    header.AddComponentParameter(5, "ItemText", itemText);
                    // The model stores the item's Id, not its text. For example, picking "30s" in
                    // AlarmDurationList stores 2.
                    header.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                    header.AddComponentParameter(7, "Value", value);
                    header.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                    header.AddComponentParameter(9, "ValueExpression", valueExpression);
                    header.CloseComponent();
                }));
                col.CloseComponent();
            }));
            row.CloseComponent();
        }));
        builder.CloseComponent();
    }


    protected override Task OnInitializedAsync()
    {
        // The as cast yields null when the table entry is not a List<RM15_Emer>, and the check
        // below then falls back to a new model.
        List<RM15_Emer> emerList = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_EmerData"] as List<RM15_Emer>;
        // A missing or empty table entry gives a fresh default model, stored at once as the list's
        // one alarm (the page has no Save button), so the edits reach Write.
        if (emerList != null && emerList.Count > 0)
        {
            list = emerList;
            Model = list.First();
        }
        else
        {
            list = new List<RM15_Emer>();
            Model = new RM15_Emer();
            list.Add(Model);
            CpsHelper.Spec.RM15Cps.RM15_Table["RM15_EmerData"] = list;
        }


        AlarmDurationList.Clear();
        // Duration Id i shows (i + 1) * 10 seconds, so Id 0 shows "10s" and Id 15 shows "160s".
        // The MIC-time and interval lists below use the same mapping.
        for (int i = 0; i < 16; i++)
        {
            AlarmDurationList.Add(new() { Name = $"{(i + 1) * 10}s", Id = i });
        }

        EmerCycleTimeList.Clear();
        // Cycle Id 0 is the translated "Infinite". Ids 1 to 15 show multiples of five, so Id 3
        // shows "15".
        EmerCycleTimeList.Add(new() { Name = T("Infinite"), Id = 0 });
        for (int i = 1; i <= 15; i++)
        {
            EmerCycleTimeList.Add(new() { Name = (i * 5).ToString(), Id = i });
        }

        EmerMICTimeList.Clear();
        for (int i = 0; i < 16; i++)
        {
            EmerMICTimeList.Add(new() { Name = $"{(i + 1) * 10}s", Id = i });
        }

        EmerIntervalList.Clear();
        for (int i = 0; i < 16; i++)
        {
            EmerIntervalList.Add(new() { Name = $"{(i + 1) * 10}s", Id = i });
        }
        return base.OnInitializedAsync();
    }




    private bool SaveConfig()
    {
        try
        {
            // Removing the key first and then adding it replaces whatever the table held under
            // "RM15_EmerData" with the current list.
            CpsHelper.Spec.RM15Cps.RM15_Table.Remove("RM15_EmerData");
            CpsHelper.Spec.RM15Cps.RM15_Table.Add("RM15_EmerData", list);
            // The snackbar task is not awaited, so true is returned while the message is still
            // queued.
            ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
            return true;
        }
        catch (Exception e)
        {
            // The full exception text goes to the log at Info level, while the user only sees the
            // translated SaveFail message.
            LogsUtil.Info(e.ToString());
            ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
            return false;
        }
    }

    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Queues a snackbar with the given alert type that stays for 5000 milliseconds.
        return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }
}
