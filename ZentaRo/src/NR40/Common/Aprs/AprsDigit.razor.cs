/*
 * Shows and edits the APRS digital settings: a PTT report-mode switch and an eight-row sheet of
 * report entries. On initialisation the component takes its model from the shared NR40_Table entry
 * "NR40_AprsDigit" and builds the channel choices from the stored channel list. It then fills an
 * 8×4 sheet, using select validators whose option lists line up with the Id lists. Each committed
 * cell edit goes through AfterEdit to SetValue, which maps the shown text back to an Id or a
 * number, writes it into the matching model row and calls SaveConfig to put Model back into the
 * table. The switch writes Model directly and does not call SaveConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BlazorComponent;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using BlazorDatasheet.Core.Validation;
using BlazorDatasheet.Formula.Core;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Utils;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.NR40.Common.Aprs;

[Route("/NR40/AprsDigit")]
public class AprsDigit : ProComponentBase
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
    private NavigationManager NavMan { get; set; }


    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }


    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; }


    /// <summary>
    /// Starts as an empty object. OnInitializedAsync replaces it with the table's object when that
    /// entry is an NR40_AprsDigit.
    /// </summary>
    public NR40_AprsDigit Model = new NR40_AprsDigit();

    List<ComBoboxType> IsOpenList = new()
    {
        new ComBoboxType() { Name = "Close", Id = 0 },
        new ComBoboxType() { Name = "Open", Id = 1 },
    };
    
    /// <summary>
    /// OnInitializedAsync fills this with an "off" entry at Id 0, then Ids 1 to 10 labelled in
    /// steps of 100 seconds. For example, Id 3 gets the label "300" plus the seconds suffix.
    /// </summary>
    List<ComBoboxType> DigRptDelayList=new ();

    /// <summary>
    /// Each entry's Id equals its position in the list. SetValue and the sheet validators rely on
    /// this, because a stored ReportChannel is used directly as an index into the option list.
    /// </summary>
    private List<ComBoboxType> ChannelData = new List<ComBoboxType>()
    {
        new ComBoboxType() { Id = 0, Name = "当前信道" },
        new ComBoboxType() { Id = 1, Name = "数字信道 1" },
        new ComBoboxType() { Id = 2, Name = "数字信道 2" },
        new ComBoboxType() { Id = 3, Name = "数字信道 3" },
    };

    private List<ComBoboxType> SlotData = new List<ComBoboxType>()
    {
        new ComBoboxType() { Id = 0, Name = "当前时隙" },
        new ComBoboxType() { Id = 1, Name = "时隙 1" },
        new ComBoboxType() { Id = 2, Name = "时隙 2" },
    };

    private List<ComBoboxType> CallTypeData = new List<ComBoboxType>()
    {
        new ComBoboxType() { Id = 0, Name = "个呼" },
        new ComBoboxType() { Id = 1, Name = "组呼" },
    };

    /// <summary>
    /// Passed to the Datasheet as its theme name. It switches between the dark and default themes
    /// through IsDarkMode.
    /// </summary>
    private string Theme => IsDarkMode ? "dark" : "default";


    private bool IsDarkMode { get; set; }

    /// <summary>
    /// Created in OnInitializedAsync with AfterEdit as its edit callback. It must exist before the
    /// first render, because it is passed to the Datasheet.
    /// </summary>
    private Sheet Sheet;

    private Datasheet _datasheet;

    /// <summary>
    /// Builds the markup by hand, so each sequence number must stay a fixed constant at its
    /// position for the render diff. The layout is a settings card, a divider, then a card holding
    /// the sheet.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardText>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(cardText =>
            {
                cardText.OpenComponent<MxRow>(4);
                cardText.AddComponentParameter(5, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                cardText.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                {
                    // Empty spacer column. The widths 3 + 3 + 1 + 5 fill the 12-column row at
                    // medium size, so the label and switch sit near the middle.
                    row.OpenComponent<MxCol>(7);
                    row.AddComponentParameter(8, "Md", (StringNumber)3);
                    row.AddComponentParameter(9, "Sm", (StringNumber)12);
                    row.CloseComponent();

                    row.OpenComponent<MxCol>(10);
                    row.AddComponentParameter(11, "Md", (StringNumber)3);
                    row.AddComponentParameter(12, "Sm", (StringNumber)12);
                    row.AddAttribute(13, "ChildContent", (RenderFragment)(labelCol =>
                    {
                        labelCol.OpenComponent<MxSubheader>(14);
                        labelCol.AddComponentParameter(15, "Style", "justify-content: flex-end;white-space:nowrap");
                        labelCol.AddAttribute(16, "ChildContent", (RenderFragment)(subheader =>
                        {
                            subheader.AddContent(17, T("PTT上报模式"));
                        }));
                        labelCol.CloseComponent();
                    }));
                    row.CloseComponent();

                    row.OpenComponent<MxCol>(18);
                    row.AddComponentParameter(19, "Md", (StringNumber)1);
                    row.AddComponentParameter(20, "Sm", (StringNumber)12);
                    row.AddAttribute(21, "ChildContent", (RenderFragment)(switchCol =>
                    {
                        switchCol.OpenComponent<MxSwitch<bool>>(22);
                        switchCol.AddComponentParameter(23, "Color", "blue darken-4");
                        switchCol.AddComponentParameter(24, "TrackColor", "#E5E6EB");
                        switchCol.AddComponentParameter(25, "Value", Model.DigPttReportType);
                        // ValueChanged and ValueExpression together give two-way binding on
                        // DigPttReportType. The handler only updates Model and does not save.
                        switchCol.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<bool>(this, (Action<bool>)(isOn =>
                        {
                            Model.DigPttReportType = isOn;
                        })));
                        switchCol.AddComponentParameter(27, "ValueExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => Model.DigPttReportType));
                        switchCol.CloseComponent();
                    }));
                    row.CloseComponent();

                    row.OpenComponent<MxCol>(28);
                    row.AddComponentParameter(29, "Md", (StringNumber)5);
                    row.AddComponentParameter(30, "Sm", (StringNumber)12);
                    row.CloseComponent();
                }));
                cardText.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MxDivider>(31);
        builder.CloseComponent();

        builder.OpenComponent<MxCard>(32);
        builder.AddAttribute(33, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(34);
            card.AddAttribute(35, "ChildContent", (RenderFragment)(actions =>
            {
                actions.AddMarkupContent(36, "上报信道");
            }));
            card.CloseComponent();

            card.OpenComponent<MxCardText>(37);
            card.AddAttribute(38, "ChildContent", (RenderFragment)(cardText =>
            {
                cardText.OpenComponent<Datasheet>(39);
                cardText.AddComponentParameter(40, "Theme", Theme);
                cardText.AddComponentParameter(41, "Sheet", Sheet);
                cardText.AddComponentParameter(42, "IndexHeaderText", T("序号"));
                cardText.AddComponentParameter(43, "ShowColHeadings", true);
                cardText.AddComponentParameter(44, "ShowRowHeadings", true);
                cardText.AddComponentParameter(45, "StickyHeadings", true);
                // Keeps a reference to the rendered Datasheet component in _datasheet.
                cardText.AddComponentReferenceCapture(46, reference => _datasheet = (Datasheet)reference);
                cardText.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The steps must run in order. Model is loaded first, then the option lists are built, then
    /// validators are made from those lists, and finally cells are filled using validator
    /// positions.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        

        #region GetData

        // The pattern match leaves the empty default Model in place when the table value is of
        // another type.
        if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_AprsDigit"] is NR40_AprsDigit aprsDigit)
        {
            Model = aprsDigit;
        }

        // Clearing first keeps repeated initialisation from adding the eleven delay entries twice.
        DigRptDelayList.Clear();
        DigRptDelayList.Add(new ComBoboxType() { Name = T("关闭"), Id = 0 });
        for (int i=1;i<=10;i++)
        {
            DigRptDelayList.Add(new ComBoboxType() { Name =(i*100)+"秒" , Id = i });
        }
        
        #endregion

        #region Init-Table
        // When channels exist, ChannelData is rebuilt with the first entry at Id 0 and channel k
        // at Id k + 1. For example, two channels give Ids 0, 1 and 2. With no channels, the four
        // default entries stay.
        List<NR40_Channel> NR40_ChannelList = GetChannelData();
        if (NR40_ChannelList.Any())
        {
            ChannelData.Clear();
            ChannelData.Add(new ComBoboxType() { Id = 0, Name = "当前信道" });

            for (int i = 0; i < NR40_ChannelList.Count; i++)
            {
                ChannelData.Add(new ComBoboxType() { Id = i + 1, Name = NR40_ChannelList[i].ChName });
            }
        }

        // Each validator holds the translated names in list order. So ValidationSource[n] is the
        // label for Id n, and SetValue compares against these same translated strings.
        var ChannelValidator = new SourceValidator(ChannelData.Select(l => T(l.Name)).ToList());
        var slotValidator = new SourceValidator(SlotData.Select(l => T(l.Name)).ToList());
        var callTypeValidator = new SourceValidator(CallTypeData.Select(l => T(l.Name)).ToList());

        // The sheet has eight rows and four columns, matching the eight model rows. Batching and
        // paused history keep the setup writes below out of undo and are ended once filling is
        // done.
        Sheet = new Sheet(8, 4, AfterEdit);
        Sheet.BatchUpdates();
        Sheet.Commands.PauseHistory();

        Sheet.Columns.SetHeadings(0, 0, T("上报信道"));
        Sheet.Columns.SetHeadings(1, 1, T("上报时隙"));
        Sheet.Columns.SetHeadings(2, 2, T("APRS联系人ID"));
        Sheet.Columns.SetHeadings(3, 3, T("呼叫类型"));
        Sheet.Columns.SetWidth(0, 0, 100);
        Sheet.Columns.SetWidth(1, 1, 200);
        Sheet.Columns.SetWidth(2, 2, 200);
        Sheet.Columns.SetWidth(3, 3, 200);

        // Columns 0, 1 and 3 become drop-downs limited by their validators. Column 2 is an integer
        // cell that starts at 1, the same default used for new model rows.
        for (int i = 0; i < 8; i++)
        {
            Sheet.Cells[i, 0].Type = "select";
            Sheet.Validators.Add(i, 0, ChannelValidator);
            Sheet.Cells[i, 1].Type = "select";
            Sheet.Validators.Add(i, 1, slotValidator);
            Sheet.Cells[i, 2].Type = "int";
            Sheet.Cells[i, 2].Value = 1;
            Sheet.Cells[i, 3].Type = "select";
            Sheet.Validators.Add(i, 3, callTypeValidator);
        }

        #endregion

        #region SetData

        // A null list is replaced so the row loop below can index and append.
        if (Model.AprsDigitObjList == null)
            Model.AprsDigitObjList = new List<NR40_AprsDigitObj>();
        // Existing rows are shown in the sheet. Missing rows are appended with default values, so
        // afterwards the list has at least eight entries and SetValue can index any sheet row.
        // Appended rows leave their select cells unset.
        for (int i = 0; i < 8; i++)
        {
            if (i < Model.AprsDigitObjList.Count)
            {
                var item = Model.AprsDigitObjList[i];

                // A null or too-large stored index falls back to the first option. For example,
                // ReportChannel 5 with four options shows option 0.
                if (item.ReportChannel != null && item.ReportChannel < ChannelValidator.ValidationSource.Count)
                    Sheet.Cells[i, 0].Value = ChannelValidator.ValidationSource[(int)item.ReportChannel];
                else
                    Sheet.Cells[i, 0].Value = ChannelValidator.ValidationSource[0];

                if (item.ReportSlot != null && item.ReportSlot < slotValidator.ValidationSource.Count)
                    Sheet.Cells[i, 1].Value = slotValidator.ValidationSource[(int)item.ReportSlot];
                else
                    Sheet.Cells[i, 1].Value = slotValidator.ValidationSource[0];

                // The contact ID is shown as stored, with no range check.
                Sheet.Cells[i, 2].Value = item.APRSContactID;

                if (item.CallType != null && item.CallType < callTypeValidator.ValidationSource.Count)
                    Sheet.Cells[i, 3].Value = callTypeValidator.ValidationSource[(int)item.CallType];
                else
                    Sheet.Cells[i, 3].Value = callTypeValidator.ValidationSource[0];
            }
            else
            {
                Model.AprsDigitObjList.Add(new NR40_AprsDigitObj
                {
                    ReportChannel = 0,
                    ReportSlot = 0,
                    APRSContactID = 1,
                    CallType = 0,
                });
            }
        }

        Sheet.EndBatchUpdates();
        Sheet.Commands.ResumeHistory();

        #endregion

        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Called by the sheet after a cell edit. It does all its work synchronously in SetValue.
    /// </summary>
    private async Task AfterEdit(int row, int col, CellValue val)
    {
        SetValue(row, col, val);
        await Task.CompletedTask;
    }

    /// <summary>
    /// 设置表格数据
    /// </summary>
    /// <param name="row">行索引</param>
    /// <param name="col">列索引</param>
    /// <param name="value">编辑的内容</param>
    private void SetValue(int row, int col, CellValue value)
    {
        //if col=0 channelData
        //if col=1 SlotData
        //if col=2 APRSContactID

        //if col=3 CallTypeData
        if (value?.Data == null)
        {
            // A cleared cell changes nothing in the model but still ends batching, resumes history
            // and saves.
            Sheet.EndBatchUpdates();
            Sheet.Commands.ResumeHistory();
            SaveConfig();
            return;
        }

        switch (col)
        {
            case 0:
                var channelRow = Model.AprsDigitObjList[row];
                // Finds the Id whose translated name equals the cell text. Text that matches
                // nothing stores 0.
                var channelId = ChannelData.Find(l => T(l.Name).Equals(value.Data.ToString()))?.Id;
                channelRow.ReportChannel = channelId ?? 0;
                break;
            case 1:
                var slotRow = Model.AprsDigitObjList[row];
                var slotId = SlotData.Find(l => T(l.Name).Equals(value.Data.ToString()))?.Id;
                slotRow.ReportSlot = slotId ?? 0;
                break;
            case 2:
                var aprsContactID = value.Data.ToString();
                // An all-digit entry keeps its first six characters, which caps the value at
                // 999999 so Convert.ToInt32 cannot overflow. For example, "12345678" becomes
                // 123456, and the cell is rewritten as that integer.
                if (Regex.IsMatch(aprsContactID, "^[0-9]+$"))
                {
                    if (aprsContactID.Length > 6)
                        aprsContactID = aprsContactID.Substring(0, 6);
                    var intAprsContactID = Convert.ToInt32(aprsContactID);
                    Model.AprsDigitObjList[row].APRSContactID = intAprsContactID;
                    Sheet.Cells[row, 2].Value = intAprsContactID;
                }
                else
                {
                    // The anchored pattern matches either the whole string or nothing, so at most
                    // one match is joined. Only text with uppercase letters reaches this point,
                    // since all-digit text was handled above.
                    var matches = Regex.Matches(aprsContactID, "^[A-Z0-9]+$");
                    if (matches.Any())
                    {
                        aprsContactID = string.Join("", matches.Select(l => l.ToString()).ToList());
                        if (aprsContactID.Length > 6)
                            aprsContactID = aprsContactID.Substring(0, 6);
                        // Parsing succeeds only if truncation removed every letter. For example,
                        // "123456A" becomes "123456", which stores 123456, while "AB12" fails to
                        // parse and stores 1.
                        if (!int.TryParse(aprsContactID, out var hexAprsContactID))
                            hexAprsContactID = 1;
                        Model.AprsDigitObjList[row].APRSContactID = hexAprsContactID;
                        Sheet.Cells[row, 2].Value = hexAprsContactID;
                    }
                    else
                    {
                        // Anything else, such as lowercase letters, spaces or signs, resets both
                        // the model and the cell to 1.
                        Model.AprsDigitObjList[row].APRSContactID = 1;
                        Sheet.Cells[row, 2].Value = 1;
                    }
                }    

                break;

            case 3:
                var callTypeRow = Model.AprsDigitObjList[row];
                // Same text-to-Id lookup as the channel column, with unmatched text giving call
                // type 0.
                var callTypeId = CallTypeData.Find(l => T(l.Name).Equals(value.Data.ToString()))?.Id;
                callTypeRow.CallType = callTypeId ?? 0;
                break;
            default:
                break;
        }

        // Every edit that reaches here ends batching, resumes history and saves.
        Sheet.EndBatchUpdates();
        Sheet.Commands.ResumeHistory();
        SaveConfig();
    }

    /// <summary>
    /// 保存配置
    /// </summary>
    /// <returns></returns>
    private bool SaveConfig()
    {
        // Removing before adding keeps Add from meeting an existing key, so the entry is always
        // replaced with the current Model. Any exception is logged and reported as false instead
        // of being thrown.
        try
        {
            //保存结果
            CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_AprsDigit");
            CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_AprsDigit", Model);
            return true;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
            return false;
        }
    }


    /// <summary>
    /// 获取信道数据
    /// </summary>
    /// <returns></returns>
    private List<NR40_Channel> GetChannelData()
    {
        // The as-cast yields null when the entry is not a List<NR40_Channel>. In that case an
        // empty list is returned, otherwise the table's own list is returned.
        var channelData = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_ChannelList"] as List<NR40_Channel>;
        List<NR40_Channel> data=new List<NR40_Channel>();
        if (channelData != null)
            return channelData;
        
        return data;
    }
}
