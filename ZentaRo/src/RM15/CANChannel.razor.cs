/*
 * Defines a Blazor page that shows RM15 channels in a scrolling table, where the user can switch a
 * channel's status and its scan setting. On startup it reads channel rows from the shared
 * RM15Cps.RM15_Table. For channels numbered 103 or higher, it takes frequencies from the matching
 * "pro" rows and then filters the list. Each row is drawn through a Virtualize component. After
 * the first render, a background pass fills each row's display names. Clicking a row puts that row
 * alone into edit mode, so a checkbox and a scan select replace the plain text.
 */
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Toolbelt.Blazor.HotKeys2;
using System.Linq.Expressions;

namespace ZentaRo.Pages.RM15
{
    [Route("/RM15/CANChannel")]
    public class CANChannel : ProComponentBase
    {
        /// <summary>
        /// Holds the rows the table shows. OnInitializedAsync replaces the list, but its entries
        /// are the same objects held in RM15_Table, so edits here change the shared table data.
        /// </summary>
        private List<RM15_CHGroup> List_Model = new List<RM15_CHGroup>();
        /// <summary>
        /// Holds the two scan options built in OnInitializedAsync, with Id 0 first and Id 1 second.
        /// The scan select offers them and IsScanOnChange uses them to look up names.
        /// </summary>
        private List<ComBoboxType> onOffList { get; set; }

        /// <summary>
        /// Holds the row that is in edit mode, or null before any click. OnClickRow relies on this
        /// field to turn the old row off.
        /// </summary>
        private RM15_CHGroup ChannelCurrentItem { get; set; }

        /// <summary>
        /// Nests a card, then card text, then a table whose content comes from BuildTable. Every
        /// sequence number is a fixed literal, because Blazor's diffing matches output by these
        /// numbers at each code position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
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
                    textBuilder.AddAttribute(8, "ChildContent", (RenderFragment)BuildTable);
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes a header with five columns that match the cells BuildRow emits, then a body whose
        /// rows come from Virtualize.
        /// </summary>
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

            builder.OpenElement(30, "tbody");
            // Renders only the rows in view plus 10 overscan rows, with an item size estimate of
            // 10 pixels. Spacers are emitted as tr elements so the tbody stays valid markup.
            builder.OpenComponent<Virtualize<RM15_CHGroup>>(31);
            builder.AddComponentParameter(32, "Items", List_Model);
            builder.AddComponentParameter(33, "ItemSize", 10f);
            builder.AddComponentParameter(34, "OverscanCount", 10);
            builder.AddComponentParameter(35, "SpacerElement", "tr");
            builder.AddComponentParameter(36, "ChildContent", (RenderFragment<RM15_CHGroup>)(context => rowBuilder => BuildRow(rowBuilder, context)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds one row with cells for alias, status, receive frequency, send frequency and scan,
        /// in the same order as the header. Which control appears depends on the row's IsEdit flag.
        /// </summary>
        private void BuildRow(RenderTreeBuilder builder, RM15_CHGroup context)
        {
            builder.OpenElement(37, "tr");
            builder.AddAttribute(38, "id", "row-" + context.ChNum.ToString());
            // Any click on the row, including clicks on its inner controls, goes to OnClickRow.
            builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickRow(context)));
            // Keys the row by ChNum so diffing follows channels rather than positions. Channel
            // numbers must be unique among rows.
            builder.SetKey(context.ChNum);

            builder.OpenElement(40, "td");
            builder.AddAttribute(41, "style", "left: 0px;");
            builder.AddContent(42, context.Alias);
            builder.CloseElement();

            builder.OpenElement(44, "td");
            builder.AddAttribute(45, "class", "h1selecttd text-center");
            builder.AddAttribute(46, "style", "min-width:90px;");
            // Shows the checkbox only for the row being edited, only when ChNum is 103 or more,
            // and only when it has a receive frequency string. For example, a row with ChNum 2
            // always shows StatusName text.
            if (context.IsEdit && context.ChNum >= 103 && !string.IsNullOrEmpty(context.ReciverFreStr))
            {
                builder.OpenComponent<MxCheckbox<bool>>(48);
                // Recomputes StatusName after a change, so the text is right once the row leaves
                // edit mode.
                builder.AddComponentParameter(49, "OnChange", EventCallback.Factory.Create<bool>(this, () => StatusOnChange(context)));
                builder.AddComponentParameter(50, "Style", "width:50px;padding-left:37%;");
                builder.AddComponentParameter(51, "Disabled", context.ChNum < 103);
                builder.AddComponentParameter(52, "Value", context.Status);
                // Together with Value and ValueExpression, this forms a two-way binding that
                // writes the new state straight into the row's Status.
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
            builder.AddAttribute(58, "style", "width:130px;");
            builder.AddContent(59, context.ReciverFreStr);
            builder.CloseElement();

            builder.OpenElement(61, "td");
            builder.AddAttribute(62, "class", "h1texttd text-center");
            builder.AddAttribute(63, "style", "width:130px;");
            builder.AddContent(64, context.LaunchFreStr);
            builder.CloseElement();

            builder.OpenElement(66, "td");
            builder.AddAttribute(67, "class", "h1selecttd text-center");
            builder.AddAttribute(68, "Style", "width:170px;");
            // Shows plain text unless the row is being edited with Status on. A row whose Status
            // is off shows "--" whether or not it is being edited.
            if (!context.IsEdit || !context.Status)
            {
                builder.AddContent(69, context.Status ? context.IsScanName : "--");
            }
            else
            {
                // Binds the nullable IsScan to the option Ids, 0 or 1, and shows each option's
                // Name.
                builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(70);
                builder.AddComponentParameter(71, "Items", (IList<ComBoboxType>)onOffList);
                // Refreshes IsScanName after the value changes, just as the status checkbox does
                // for StatusName.
                builder.AddComponentParameter(72, "OnChange", EventCallback.Factory.Create<int?>(this, () => IsScanOnChange(context)));
                builder.AddComponentParameter(73, "Outlined", true);
                builder.AddComponentParameter(74, "Style", "max-width:200px;min-width:100px;");
                builder.AddComponentParameter(75, "Label", "");
                builder.AddComponentParameter(76, "ItemText", (Func<ComBoboxType, string>)(r => r.Name));
                builder.AddComponentParameter(77, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
                builder.AddComponentParameter(78, "Value", context.IsScan);
                builder.AddComponentParameter(79, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.IsScan = value));
                builder.AddComponentParameter(80, "ValueExpression", (Expression<Func<int?>>)(() => context.IsScan));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        protected override Task OnInitializedAsync()
        {
            // Sets the off option to Id 0 and the on option to Id 1. IsScanOnChange falls back to
            // the first of these two.
            onOffList = new List<ComBoboxType>() {
                new ComBoboxType() { Name = T("关"), Id = 0 },
                new ComBoboxType{ Name = T("开"), Id = 1 }
            };

            // The as cast yields null when the stored value is not a List<RM15_CHGroup>, and in
            // that case the five sample rows below are used.
            var RM15_ChannelData = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_CANChannelData"] as List<RM15_CHGroup>;
            if (RM15_ChannelData != null)
            { 
                var RM15_ProChannelData = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_ProChannelData"] as List<RM15_CHGroup>; 

                if (RM15_ProChannelData != null)
                {
                    // For each channel at 103 or above that has a pro row with the same ChNum,
                    // copies both frequencies and their strings from the pro row. For example, if
                    // ChNum 105 exists in both lists, the pro row's frequencies win. Channels with
                    // no match keep their own values.
                    if (RM15_ChannelData.Any(l => l.ChNum >= 103))
                    {
                        List<RM15_CHGroup> temps = RM15_ChannelData.FindAll(l => l.ChNum >= 103);
                        foreach (var Channel in temps)
                        {
                            if (RM15_ProChannelData.Any(l => l.ChNum.Equals(Channel.ChNum)))
                            {
                                var proCh = RM15_ProChannelData.Find(l => l.ChNum.Equals(Channel.ChNum));
                                Channel.LaunchFre = proCh.LaunchFre;
                                Channel.LaunchFreStr = proCh.LaunchFreStr;
                                Channel.ReciverFre = proCh.ReciverFre;
                                Channel.ReciverFreStr = proCh.ReciverFreStr;
                            }
                        }
                    } 
                }

                // Keeps channels below 103 only when their Status is true, and keeps channels from
                // 103 up whatever their Status. For example, ChNum 5 with Status false is dropped,
                // while ChNum 110 with Status false stays.
                List_Model = RM15_ChannelData.FindAll(l => (l.ChNum < 103 && l.Status == true) || (l.ChNum >= 103));
            }
            else
            {
                // Provides five sample rows, all below 103 with Status true. None of them can show
                // the status checkbox.
                List_Model = new List<RM15_CHGroup>()
                {
                    new RM15_CHGroup{ ChNum = 0,Alias="1001",LaunchFre = 156.05M, LaunchFreStr = "156.05000", ReciverFre = 156.05M, ReciverFreStr="156.05000",Status=true},
                    new RM15_CHGroup{ ChNum = 1,Alias="1005",LaunchFre = 156.25M, LaunchFreStr = "156.25000", ReciverFre = 156.25M, ReciverFreStr="156.25000",Status=true},
                    new RM15_CHGroup{ ChNum = 2,Alias="6",LaunchFre = 156.3M, LaunchFreStr = "156.30000", ReciverFre = 156.3M, ReciverFreStr="156.30000",Status=true},
                    new RM15_CHGroup{ ChNum = 3,Alias="1007",LaunchFre = 156.35M, LaunchFreStr = "156.35000", ReciverFre = 156.35M, ReciverFreStr="156.35000",Status=true},
                    new RM15_CHGroup{ ChNum = 4,Alias="8",LaunchFre = 156.4M, LaunchFreStr = "156.40000", ReciverFre = 156.4M, ReciverFreStr="156.40000",Status=true},
                };
            }
            return base.OnInitializedAsync();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The formatting work clears every row's edit flag and fills StatusName and
                // IsScanName off the render thread, and a re-render is requested once it finishes.
                await Task.Run(() =>
                {
                    // Skips the formatting pass on an empty list, so a page with no rows does
                    // nothing here.
                    if (List_Model != null && List_Model.Count > 0)
                    {
                        List_Model.ForEach((l) =>
                        {
                            // Resets any IsEdit value that came with the data, so no row opens in
                            // edit mode before it is clicked.
                            l.IsEdit = false;
                            FormatterItem(l);
                        });
                    }
                });
                StateHasChanged();
            }
        }

        /// <summary>
        /// Both calls run to completion before FormatterItem returns, because the async methods
        /// contain no await.
        /// </summary>
        private void FormatterItem(RM15_CHGroup model)
        {
            StatusOnChange(model);
            IsScanOnChange(model);
        }

        private async Task StatusOnChange(RM15_CHGroup model)
        {
            // Gives the translated "Yes" text when Status is true and "No" otherwise.
            model.StatusName = model.Status ? T("Yes") : T("No");
        }

        /// <summary>
        /// Takes the name of the option whose Id equals IsScan. When IsScan is null or matches no
        /// option, it uses the first option's name. For example, IsScan 1 gives the second option's
        /// name, while null or 7 gives the first. If onOffList is null or empty, IsScanName is left
        /// unchanged.
        /// </summary>
        private async Task IsScanOnChange(RM15_CHGroup model)
        {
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
        /// Keeps at most one row in edit mode by clearing the flag on the previous row before
        /// setting it on the clicked row. Clicking the same row twice leaves it in edit mode.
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

        [Inject]
        private UtilService UtilSer { get; set; }
         

        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        IPopupService PopupService { get; set; }
        [Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; }

        /// <summary>
        /// Passes the message and its alert type to the popup service's snackbar queue and returns
        /// the task from that call.
        /// </summary>
        Task ShowMsgInfo(string content, BlazorComponent.AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        [Inject]
        NavigationManager NavMan { get; set; }

        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }

    }
}
