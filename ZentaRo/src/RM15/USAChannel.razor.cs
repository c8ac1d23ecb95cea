/*
 * Renders a channel table from two lists kept in CpsHelper.Spec.RM15Cps.RM15_Table, lets the user
 * put one row at a time into edit mode, and writes checkbox and select edits straight into the
 * RM15_CHGroup objects. OnInitializedAsync builds the on/off option list, copies frequencies from
 * the pro channel list onto rows whose ChNum is 103 or more, and filters the rows into List_Model,
 * falling back to five fixed rows when the source list is absent. After the first render every row
 * has IsEdit cleared and its StatusName and IsScanName labels computed. BuildRenderTree nests a
 * card, card text and a fixed-header table, and BuildTable hands the rows to Virtualize, which
 * calls BuildRow for each visible one. A row click goes through OnClickRow, which moves the edit
 * flag from the previous row to the clicked one and re-renders.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RM15
{
	[Route("/RM15/USAChannel")]
    public class USAChannel : ProComponentBase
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
        /// Rows shown by the table. It starts as an empty list so nothing sees null; when the table
        /// data exists, OnInitializedAsync replaces it with a FindAll copy whose elements are the
        /// same objects held in RM15_Table, so edits made on this page change that shared data.
        /// </summary>
        private List<RM15_CHGroup> List_Model = new List<RM15_CHGroup>();

        /// <summary>
        /// Options for the Scan select, with Id 0 and Id 1. IsScanOnChange looks names up here, so
        /// it has to be filled before any label is computed, which OnInitializedAsync does first.
        /// </summary>
        List<ComBoboxType> onOffList { get; set; }

        /// <summary>
        /// The row currently in edit mode, or null before the first click. OnClickRow uses it to
        /// switch the previous row back to read-only, so only the last clicked row keeps IsEdit
        /// set.
        /// </summary>
        private RM15_CHGroup ChannelCurrentItem { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed per source position and let Blazor's diff match
            // frames between renders; they must stay constant and unique within each builder, so
            // new frames need new numbers rather than a renumbering.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MsTable>(4);
                    textBuilder.AddComponentParameter(5, "FixedHeader", true);
                    textBuilder.AddComponentParameter(6, "Class", "cpstable1");
                    textBuilder.AddComponentParameter(7, "Style", "width:600px");
                    // The method group cast to RenderFragment makes BuildTable build the table
                    // content each time the table renders.
                    textBuilder.AddAttribute(8, "ChildContent", (RenderFragment)BuildTable);
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(9, "thead");
            builder.OpenElement(10, "tr");

            builder.OpenElement(11, "th");
            builder.AddContent(12, T("Index"));
            builder.CloseElement();

            builder.OpenElement(14, "th");
            builder.AddAttribute(15, "class", "text-center");
            builder.AddContent(16, T("信道状态"));
            builder.CloseElement();

            builder.OpenElement(18, "th");
            builder.AddAttribute(19, "class", "text-center");
            builder.AddContent(20, T("RxFreq"));
            builder.CloseElement();

            builder.OpenElement(22, "th");
            builder.AddAttribute(23, "class", "text-center");
            builder.AddContent(24, T("TxFreq"));
            builder.CloseElement();

            builder.OpenElement(26, "th");
            builder.AddAttribute(27, "class", "text-center");
            builder.AddContent(28, T("Scan"));
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Virtualize renders only the rows near the viewport. ItemSize is the estimated row
            // height in pixels used to size the spacers, OverscanCount renders 10 extra rows
            // beyond the visible range, and SpacerElement tr keeps the spacers valid children of
            // tbody.
            builder.OpenElement(30, "tbody");
            builder.OpenComponent<Virtualize<RM15_CHGroup>>(31);
            builder.AddComponentParameter(32, "Items", List_Model);
            builder.AddComponentParameter(33, "ItemSize", 10f);
            builder.AddComponentParameter(34, "OverscanCount", 10);
            builder.AddComponentParameter(35, "SpacerElement", "tr");
            // Each item gets its own fragment, so BuildRow's sequence numbers restart per row
            // without clashing.
            builder.AddComponentParameter(36, "ChildContent", (RenderFragment<RM15_CHGroup>)(context => rowBuilder => BuildRow(rowBuilder, context)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildRow(RenderTreeBuilder builder, RM15_CHGroup context)
        {
            builder.OpenElement(37, "tr");
            builder.AddAttribute(38, "id", "row-" + context.ChNum.ToString());
            // The lambda captures this row's object, so a click always targets the channel it was
            // rendered for.
            builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickRow(context)));
            // Keying on ChNum ties each row's DOM and child components to the channel rather than
            // to its position; two rows sharing a ChNum would make Blazor report a duplicate-key
            // error.
            builder.SetKey(context.ChNum);

            builder.OpenElement(40, "td");
            builder.AddAttribute(41, "style", "left: 0px;");
            builder.AddContent(42, context.Alias);
            builder.CloseElement();

            builder.OpenElement(44, "td");
            builder.AddAttribute(45, "class", "h1selecttd text-center");
            builder.AddAttribute(46, "style", "min-width:90px;");
            // The checkbox appears only on the row in edit mode, only for ChNum 103 and up, and
            // only when a receive frequency string exists; for example ChNum 104 with an empty
            // ReciverFreStr still shows the StatusName text.
            if (context.IsEdit && context.ChNum >= 103 && !string.IsNullOrEmpty(context.ReciverFreStr))
            {
                builder.OpenComponent<MxCheckbox<bool>>(48);
                builder.AddComponentParameter(49, "OnChange", EventCallback.Factory.Create<bool>(this, () => StatusOnChange(context)));
                builder.AddComponentParameter(50, "Style", "width:50px;padding-left:37%;");
                builder.AddComponentParameter(51, "Disabled", context.ChNum < 103);
                builder.AddComponentParameter(52, "Value", context.Status);
                // ValueChanged writes the new value into the row object, and OnChange calls
                // StatusOnChange to rebuild StatusName, so the read-only text matches once the row
                // leaves edit mode.
                builder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => context.Status = value));
                builder.AddComponentParameter(54, "ValueExpression", (Expression<Func<bool>>)(() => context.Status));
                builder.CloseComponent();
            }
            else
            {
                builder.AddContent(47, context.StatusName);
            }
            builder.CloseElement();

            builder.OpenElement(56, "td");
            builder.AddAttribute(57, "class", "h1texttd text-center");
            builder.AddAttribute(58, "style", "width:120px;");
            builder.AddContent(59, context.ReciverFreStr);
            builder.CloseElement();

            builder.OpenElement(61, "td");
            builder.AddAttribute(62, "class", "h1texttd text-center");
            builder.AddAttribute(63, "style", "width:120px;");
            builder.AddContent(64, context.LaunchFreStr);
            builder.CloseElement();

            builder.OpenElement(66, "td");
            builder.AddAttribute(67, "class", "h1selecttd text-center");
            builder.AddAttribute(68, "Style", "width:170px;");
            // Read-only unless the row is in edit mode and its Status is true. The read-only text
            // is IsScanName for an active channel and -- otherwise; for example Status false shows
            // -- whatever IsScan holds.
            if (!context.IsEdit || !context.Status)
            {
                builder.AddContent(69, context.Status ? context.IsScanName : "--");
            }
            else
            {
                builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(70);
                builder.AddComponentParameter(71, "Items", (IList<ComBoboxType>)onOffList);
                builder.AddComponentParameter(72, "OnChange", EventCallback.Factory.Create<int?>(this, () => IsScanOnChange(context)));
                builder.AddComponentParameter(73, "Outlined", true);
                builder.AddComponentParameter(74, "Style", "max-width:200px;min-width:100px;");
                builder.AddComponentParameter(75, "Label", "");
                builder.AddComponentParameter(76, "ItemText", new Func<ComBoboxType, string>(r => r.Name));
                builder.AddComponentParameter(77, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                builder.AddComponentParameter(78, "Value", context.IsScan);
                // The chosen Id is stored in IsScan, and OnChange runs IsScanOnChange to refresh
                // IsScanName from onOffList.
                builder.AddComponentParameter(79, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.IsScan = value));
                builder.AddComponentParameter(80, "ValueExpression", (Expression<Func<int?>>)(() => context.IsScan));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        protected override Task OnInitializedAsync()
        {
            // Built before anything else because IsScanOnChange reads it when labels are
            // formatted.
            onOffList = new List<ComBoboxType> { new ComBoboxType() { Name = T("关"), Id = 0 }, new ComBoboxType() { Name = T("开"), Id = 1 } };
            // The as casts yield null when the stored value is not a List<RM15_CHGroup>, which
            // sends the code to the fixed fallback rows below.
            List<RM15_CHGroup> chdata = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_USAChannelData"] as List<RM15_CHGroup>;
            if (chdata != null)
            {
                List<RM15_CHGroup> ProChData = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_ProChannelData"] as List<RM15_CHGroup>;
                if (ProChData != null)
                {
                    // Only rows with ChNum 103 or more take their frequencies from the pro channel
                    // list; for each, the first pro entry with the same ChNum supplies both
                    // decimal values and their display strings, and rows without a match keep
                    // their own.
                    if (chdata.Any(l => l.ChNum >= 103))
                    {
                        foreach (var item in chdata.FindAll(l => l.ChNum >= 103))
                        {
                            if (ProChData.Any(l => l.ChNum.Equals(item.ChNum)))
                            {
                                var proChannel = ProChData.Find(l => l.ChNum.Equals(item.ChNum));
                                item.LaunchFre = proChannel.LaunchFre;
                                item.LaunchFreStr = proChannel.LaunchFreStr;
                                item.ReciverFre = proChannel.ReciverFre;
                                item.ReciverFreStr = proChannel.ReciverFreStr;
                            }
                        }
                    }
                }
                // The && binds before ||, so a row passes if its ChNum is 103 or more, or below
                // 103 with Status true; for example ChNum 5 with Status false is dropped, while
                // ChNum 104 with Status false is kept.
                List_Model = chdata.FindAll(l => l.ChNum < 103 && l.Status || l.ChNum >= 103);//界面调测不显示 101 & 102 开关关闭的信道
            }
            else
            {
                // Fallback rows, used only when the channel data is missing; all have ChNum below
                // 103, so none of them can show the status checkbox.
                List_Model = new List<RM15_CHGroup>()
                {
                new RM15_CHGroup() { ChNum = 0, Alias = "1001", LaunchFre = 156.05M, LaunchFreStr = "156.05000", ReciverFre = 156.05M, ReciverFreStr = "156.05000", Status = true},
                new RM15_CHGroup() { ChNum = 1, Alias = "1005", LaunchFre = 156.25M, LaunchFreStr = "156.25000", ReciverFre = 156.25M, ReciverFreStr = "156.25000" ,Status = true},
                new RM15_CHGroup() { ChNum = 2, Alias = "6", LaunchFre = 156.3M, LaunchFreStr = "156.30000", ReciverFre = 156.3M, ReciverFreStr = "156.30000", Status = true},
                new RM15_CHGroup() { ChNum = 3, Alias = "1007", LaunchFre = 156.35M, LaunchFreStr = "156.35000", ReciverFre = 156.35M, ReciverFreStr = "156.35000", Status = true},
                new RM15_CHGroup() { ChNum = 4, Alias = "8", LaunchFre = 156.4M, LaunchFreStr = "156.40000", ReciverFre = 156.4M, ReciverFreStr = "156.40000", Status = true},
                };
            }

            return base.OnInitializedAsync();
        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // This pass runs on a worker thread and is awaited. It clears IsEdit and fills in
                // StatusName and IsScanName for every row after the first render, and a
                // StateHasChanged follows it, so the text labels show up at once.
                await Task.Run(() =>
                {
                    if (List_Model != null && List_Model.Count > 0)
                    {
                        List_Model.ForEach(l =>
                        {
                            l.IsEdit = false;
                            FormatterItem(l);
                        });
                    }
                });
                StateHasChanged();
            }
        }


        /// <summary>
        /// Fills both display labels for one row. Neither handler contains an await, so both finish
        /// synchronously inside this call.
        /// </summary>
        private void FormatterItem(RM15_CHGroup model)
        {
            StatusOnChange(model);
            IsScanOnChange(model);
        }

        private async Task StatusOnChange(RM15_CHGroup model)
        {
            // StatusName is the text shown whenever the checkbox is not rendered.
            model.StatusName = model.Status ? T("Yes") : T("No");
        }

        private async Task IsScanOnChange(RM15_CHGroup model)
        {
            // Looks up the option whose Id equals IsScan, and a null or unknown value falls back
            // to the first option. For example IsScan 1 gives the Id 1 name, while null or 7 gives
            // the Id 0 name. If onOffList is null or empty, the old label stays unchanged.
            if (model.IsScan.HasValue && onOffList != null && onOffList.Any(l => l.Id.Equals(model.IsScan)))
            {
                model.IsScanName = onOffList.First(l => l.Id.Equals(model.IsScan)).Name;
            }
            else if (onOffList != null && onOffList.Count > 0)
            {
                model.IsScanName = onOffList.First().Name;
            }
        }
        /// <summary>
        /// Moves edit mode to the clicked row. The previous row is cleared first, so a second click
        /// on the same row leaves it in edit mode, and StateHasChanged re-renders so its editors
        /// appear.
        /// </summary>
        private async Task OnClickRow(RM15_CHGroup model)
        {
            if (ChannelCurrentItem != null)
            {
                ChannelCurrentItem.IsEdit = false;
            }
            model.IsEdit = true;
            ChannelCurrentItem = model;
            StateHasChanged();
        }

        /// <summary>
        /// Queues a snackbar with the given text and alert type through PopupService.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
