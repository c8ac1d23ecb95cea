/*
 * Serves the /RB58/VFOScan page, where the first VFO scan entry stored under the RB58_VFOScanData
 * key of RB58Cps.RB58_Table is edited and saved back. OnInitializedAsync fills the hang-time
 * choices and loads that list, or builds a new one-entry list, and points Model at its first
 * entry. BuildRenderTree then lays out one label/input row per setting, and each input writes
 * straight into Model through its ValueChanged callback. The Save button passes the whole list to
 * StoreVFOScans and reports the outcome in a snackbar. The render code dereferences Model, so it
 * depends on initialization having set Model first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using Mxl.Web.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using ZentaRo.Model;
using ZentaRo.Services;
using CpsHelper.Spec;

using ZentaRo.Model.VM;
using BlazorComponent;
using Mxl.Web.Components;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.AspNetCore.Components.Rendering;

namespace ZentaRo.Pages.RB58
{
    /// <summary>
    /// The page is reached only through this route, so the list it edits always comes from the
    /// shared table and never from a URL value.
    /// </summary>
    [Route("/RB58/VFOScan")]
    public class VFOScan : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }

        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Inject] ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// A value passed in by a parent does not survive, because OnInitializedAsync assigns this
        /// property on every path.
        /// </summary>
        [Parameter] public RB58_VFOScanList List_Model { get; set; }
        /// <summary>
        /// 596-Min-Frequency(MHz,U221033)
        /// </summary>
        private decimal? MinFreq = 400;

        /// <summary>
        /// 597-Max-Frequency(MHz)
        /// </summary>
        private decimal? MaxFreq = 470;
        /// <summary>
        /// Model is the same object as List_Model.VFOScanSheetList[0], not a copy, so every binding
        /// edits the entry that SaveConfig stores. All work before the only await in
        /// OnInitializedAsync is synchronous, so Model is set before the first render reads it.
        /// </summary>
        public RB58_VFOScan Model { get; set; }
        /// <summary>
        /// 扫描停留时间
        /// int 采用查表的值 放到Id中
        /// </summary>
        private List<ComBoboxType> ScanHangTimeList = new List<ComBoboxType>();


        /// <summary>
        /// 指定发送信道
        /// int 采用查表的值 放到Id中
        /// </summary>
        private List<ComBoboxType> SpecifyTransmitChannelList = new List<ComBoboxType>()
        {
            new ComBoboxType{ Name = "ScanMode_Carrier",Id = 0 },
            new ComBoboxType{ Name = "ScanMode_Time",Id = 1 },
        };


        /// <summary>
        /// 扫描模式
        /// </summary>
        private List<ComBoboxType> ScanModeList = new List<ComBoboxType>()
        {
            new ComBoboxType{ Name = "ScanMode_Carrier",Id = 0 },
            new ComBoboxType{ Name = "ScanMode_Time",Id = 1 },
            new ComBoboxType{ Name = "ScanMode_Search",Id = 2 },
        };




        /// <summary>
        /// 开始条件
        /// </summary>
        private List<ComBoboxType> StartConditionList = new List<ComBoboxType>()
        {
            new ComBoboxType{ Name = "Scan_FrequencyCurrent",Id = 0 },
            new ComBoboxType{ Name = "Scan_FrequencyStarting",Id = 1 },
        };


        /// <summary>
        /// 扫描条件
        /// int 0 : 载波检测  1 : CTC/CDC
        /// </summary>
        private List<ComBoboxType> ScanConditionList = new List<ComBoboxType>()
        {
            new ComBoboxType{ Name = "ScanCondition_Carrier",Id = 0 },
            new ComBoboxType{ Name = "ScanCondition_CTC/CDC",Id = 1 },
        };

        /// <summary>
        /// 指定频率信道
        /// 10 扫描寻址-指定频率信道(D320122,D320123)
        /// </summary>
        private List<ComBoboxType> DesignatedTransmissionChannelList = new List<ComBoboxType>()
        {
            new ComBoboxType{ Name = "DesignatedTransmissionChannel_Selected",Id = 0 },
            new ComBoboxType{ Name = "DesignatedTransmissionChannel_LastActiveChannel",Id = 1 },
        };

        /// <summary>
        /// Every select and number field gets the same fixed 220px width, so the right-hand column
        /// lines up from row to row.
        /// </summary>
        private const string FieldStyle = "max-width:220px;min-width:220px;";
        private const string LabelStyle = "justify-content: flex-end;";

        /// <summary>
        /// The tree is built by hand, not from markup. Each lambda handed over as a RenderFragment
        /// fills its own fragment, which is why sequence numbers restart at 0 inside each one. They
        /// must stay constant per call site so the diff can match frames between renders. Rows 0 to
        /// 8 appear top to bottom in the order they are added here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(0, Row(row =>
                    {
                        // This label is long, so it swaps the shared LabelStyle for a style that
                        // adds nowrap to keep it on one line.
                        row.AddContent(0, LabelColumn("DesignatedTransmissionChannel", "justify-content: flex-end;white-space:nowrap"));
                        row.AddContent(1, SelectColumn("DesignatedTransmissionChannel", DesignatedTransmissionChannelList,
                            Model.DesignatedTransmissionChannel, v => Model.DesignatedTransmissionChannel = v, () => Model.DesignatedTransmissionChannel));
                    }));

                    text.AddContent(1, Row(row =>
                    {
                        row.AddContent(0, LabelColumn("ScanConditions", LabelStyle));
                        row.AddContent(1, SelectColumn("ScanConditions", ScanConditionList,
                            Model.ScanConditions, v => Model.ScanConditions = v, () => Model.ScanConditions));
                    }));

                    text.AddContent(2, Row(row =>
                    {
                        row.AddContent(0, LabelColumn("ScanHangTime", LabelStyle));
                        row.AddContent(1, SelectColumn("ScanHangTime", ScanHangTimeList,
                            Model.HangTime, v => Model.HangTime = v, () => Model.HangTime));
                    }));

                    text.AddContent(3, Row(row =>
                    {
                        row.AddContent(0, LabelColumn("IsTalkback", LabelStyle));
                        row.AddContent(1, TalkbackColumn());
                    }));

                    text.AddContent(4, Row(row =>
                    {
                        row.AddContent(0, LabelColumn("StartCondition", LabelStyle));
                        row.AddContent(1, SelectColumn("StartCondition", StartConditionList,
                            Model.StartCondition, v => Model.StartCondition = v, () => Model.StartCondition));
                    }));

                    text.AddContent(5, Row(row =>
                    {
                        row.AddContent(0, LabelColumn("ScanMode", LabelStyle));
                        row.AddContent(1, SelectColumn("ScanMode", ScanModeList,
                            Model.ScanMode, v => Model.ScanMode = v, () => Model.ScanMode));
                    }));

                    text.AddContent(6, Row(row =>
                    {
                        row.AddContent(0, LabelColumn("Scan_FrequencyStart", LabelStyle));
                        // The start and end frequencies are separate decimal fields. Nothing here
                        // checks that the start lies below the end.
                        row.AddContent(1, FrequencyColumn(Model.FrequencyStart, v => Model.FrequencyStart = v, () => Model.FrequencyStart));
                    }));

                    text.AddContent(7, Row(row =>
                    {
                        row.AddContent(0, LabelColumn("Scan_FrequencyEnd", LabelStyle));
                        row.AddContent(1, FrequencyColumn(Model.FrequencyEnd, v => Model.FrequencyEnd = v, () => Model.FrequencyEnd));
                    }));

                    // This row has no label. The empty half-width column pushes the Save button
                    // into the right half, in line with the input fields above it.
                    text.AddContent(8, Row(row =>
                    {
                        row.OpenComponent<MxCol>(0);
                        row.AddComponentParameter(1, "Md", (StringNumber)6);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(2);
                        row.AddComponentParameter(3, "Md", (StringNumber)6);
                        row.AddAttribute(4, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(0);
                            col.AddComponentParameter(1, "Style", "overflow:visible");
                            col.AddAttribute(2, "ChildContent", (RenderFragment)(sub =>
                            {
                                sub.OpenComponent<MxButton>(0);
                                sub.AddComponentParameter(1, "Color", "primary");
                                // The bool returned by SaveConfig is discarded, because success
                                // and failure are already shown by the snackbar SaveConfig queues.
                                sub.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { SaveConfig(); }));
                                sub.AddAttribute(3, "ChildContent", (RenderFragment)(btn => btn.AddContent(0, T("Save"))));
                                sub.CloseComponent();
                            }));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Baseline alignment keeps the label text and the input text of each row on the same line.
        /// The given content is passed through as the row's child content.
        /// </summary>
        private static RenderFragment Row(RenderFragment content) => builder =>
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        };

        /// <summary>
        /// This leaves the MxCol open on purpose, having used sequence numbers 0 to 2. A caller has
        /// to continue at 3 or above and then call CloseComponent, or the tree ends up unbalanced.
        /// </summary>
        private static void OpenHalfColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)6);
            builder.AddComponentParameter(2, "Sm", (StringNumber)6);
        }

        /// <summary>
        /// The key goes through T for display, so the same key is used for translation and for
        /// choosing the row.
        /// </summary>
        private RenderFragment LabelColumn(string key, string style) => builder =>
        {
            OpenHalfColumn(builder);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", style);
                col.AddAttribute(2, "ChildContent", (RenderFragment)(sub => sub.AddContent(0, T(key))));
                col.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// value is read once, when the fragment is created, so the field shows what Model held at
        /// render time. valueChanged writes the picked Id back into Model. valueExpression
        /// identifies the bound property in the way the Blazor binding pattern expects alongside
        /// Value and ValueChanged.
        /// </summary>
        private RenderFragment SelectColumn(string labelKey, List<ComBoboxType> items, int? value,
            Action<int?> valueChanged, Expression<Func<int?>> valueExpression) => builder =>
        {
            OpenHalfColumn(builder);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
                col.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                col.AddComponentParameter(2, "Outlined", true);
                col.AddComponentParameter(3, "Style", FieldStyle);
                col.AddComponentParameter(4, "Label", T(labelKey));
                // ItemText translates each entry's Name, while ItemValue hands back its Id. For
                // example, choosing the ScanMode entry named ScanMode_Search stores 2 in
                // Model.ScanMode.
                col.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                col.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(7, "Value", value);
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// The label is left blank because the label column beside the field already names it.
        /// </summary>
        private RenderFragment FrequencyColumn(decimal? value, Action<decimal?> valueChanged,
            Expression<Func<decimal?>> valueExpression) => builder =>
        {
            OpenHalfColumn(builder);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxTextField<decimal?>>(0);
                col.AddComponentParameter(1, "Label", "");
                col.AddComponentParameter(2, "Type", "number");
                col.AddComponentParameter(3, "Dense", true);
                col.AddComponentParameter(4, "SingleLine", true);
                col.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                {
                    // These bounds are literals. They match the starting values of MinFreq and
                    // MaxFreq, but changing those fields does not change these bounds.
                    prop.Min = 400;
                    prop.Max = 470;
                    // A step of 0.00001 lets values with five decimal places be entered, such as
                    // 433.12345.
                    prop.Step = 0.00001m;
                }));
                col.AddComponentParameter(6, "Outlined", true);
                col.AddComponentParameter(7, "Style", FieldStyle);
                col.AddComponentParameter(8, "Value", value);
                col.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, valueChanged));
                col.AddComponentParameter(10, "ValueExpression", valueExpression);
                col.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// This row binds a bool, and SelectColumn only handles int? values, so the checkbox is
        /// bound to Model.IsTalkback here directly.
        /// </summary>
        private RenderFragment TalkbackColumn() => builder =>
        {
            OpenHalfColumn(builder);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "overflow:visible");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(sub =>
                {
                    sub.OpenComponent<MxCheckbox<bool>>(0);
                    sub.AddComponentParameter(1, "Value", Model.IsTalkback);
                    sub.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => Model.IsTalkback = v));
                    sub.AddComponentParameter(3, "ValueExpression", (Expression<Func<bool>>)(() => Model.IsTalkback));
                    sub.CloseComponent();
                }));
                col.CloseComponent();
            }));
            builder.CloseComponent();
        };

        protected override async Task OnInitializedAsync()
        {
            // The list is cleared before filling, so running initialization again cannot add a
            // second set of sixteen entries.
            ScanHangTimeList.Clear();
            for (int i = 0; i < 16; i++)
            {
                // Id runs from 0 to 15 while the visible name runs from 1 to 16. For example, a
                // stored HangTime of 3 is shown as "4".
                ScanHangTimeList.Add(new ComBoboxType() { Name = (i + 1).ToString(), Id = i });
            }

            // The table value is typed as object. The as cast turns a value of any other type into
            // null, and that null then falls into the same fallback as an empty list.
            object list = StoredVFOScans;
            if (list != null)
            {
                List_Model = list as RB58_VFOScanList;
                if (List_Model != null && List_Model.VFOScanSheetList.Count() > 0)
                {
                    Model = List_Model.VFOScanSheetList[0];
                }
                else
                {
                    // The fallback list lives only on this page until SaveConfig stores it, so the
                    // table is left unchanged if the user never saves.
                    List_Model = new RB58_VFOScanList();
                    Model = new RB58_VFOScan();
                    List_Model.VFOScanSheetList.Add(Model);
                }
            }
            else
            {
                // With nothing stored under the key, the page starts from a single default entry.
                List_Model = new RB58_VFOScanList();
                Model = new RB58_VFOScan();
                List_Model.VFOScanSheetList.Add(Model);
            }
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// The VFO scans the model's Cps reads into its table (an RB58_VFOScanList for RB58).
        /// </summary>
        protected virtual object StoredVFOScans => RB58Cps.RB58_Table["RB58_VFOScanData"];

        /// <summary>
        /// Removing the key before adding it means a list already stored there is replaced rather
        /// than added a second time. The member is virtual, so a derived page can store the list
        /// somewhere else.
        /// </summary>
        protected virtual void StoreVFOScans(RB58_VFOScanList list)
        {
            RB58Cps.RB58_Table.Remove("RB58_VFOScanData");
            RB58Cps.RB58_Table.Add("RB58_VFOScanData", list);
        }

        /// <summary>
        /// Any exception thrown while storing is caught here. It is logged in full, and an error
        /// snackbar replaces the success message, so the button click never throws.
        /// </summary>
        private Boolean SaveConfig()
        {
            try
            {
                StoreVFOScans(List_Model);
                ShowMsgInfo(T("SaveSuccessfully"));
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
        /// type defaults to Success, so only the failure path in SaveConfig passes an alert type.
        /// The returned Task is what PopupService.EnqueueSnackbarAsync gives back.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type = AlertTypes.Success)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }


    }
}
