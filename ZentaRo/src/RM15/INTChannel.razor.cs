/*
 * Shows the RM15 INT channel list as a table inside a card and lets one row at a time be edited.
 * OnInitializedAsync builds the two-entry scan option list, takes the INT channel rows from the
 * shared RM15Cps.RM15_Table, copies frequencies from the Pro channel rows for channels numbered
 * 103 and up, and filters the rows into List_Model. After the first render, OnAfterRenderAsync
 * clears every row's edit flag, fills StatusName and IsScanName, then re-renders. Clicking a row
 * makes it the edited row, which swaps its status and scan cells for input controls whose change
 * handlers refresh those display names.
 */
using CpsHelper.Spec;
using Masa.Blazor;
using Mxl.Web.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using System.Linq.Expressions;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Utils;
using ZentaRo.Model.VM;
using Toolbelt.Blazor.HotKeys2;
using Mxl.Web.Global;
using BlazorDatasheet.Core.Data;
using BlazorComponent;
using Mxl.Web.Components;
using Avalonia.Media;

namespace ZentaRo.Pages.RM15
{
    [Route("/RM15/INTChannel")]
    public class INTChannel: ProComponentBase
    {

        /// <summary>
        /// Options for the scan select, with Id 0 and Id 1; IsScanOnChange also uses it to turn a
        /// row's IsScan value into IsScanName, so it must be built before any name is formatted.
        /// </summary>
        private List<ComBoboxType> onOffList { get; set; }
         /// <summary>
         /// The row currently in edit mode; OnClickRow clears the IsEdit flag on this row before
         /// setting it on the new one.
         /// </summary>
         private RM15_CHGroup ChannelCurrentItem {get;set;}


         /// <summary>
         /// Rows handed to Virtualize; starts empty and is replaced in OnInitializedAsync.
         /// </summary>
         private List<RM15_CHGroup> List_Model = [];

        /// <summary>
        /// Card and table shell only; the header and rows come from BuildChannelTable.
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
                    textBuilder.AddAttribute(8, "ChildContent", (RenderFragment)BuildChannelTable);
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes a five-column header row, then a tbody whose rows are produced by Virtualize
        /// instead of a loop.
        /// </summary>
        private void BuildChannelTable(RenderTreeBuilder builder)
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
            // Virtualize renders only the rows near the visible area. ItemSize is its height
            // estimate in pixels, OverscanCount adds 10 extra rows on each side, and SpacerElement
            // "tr" keeps its spacer elements valid inside tbody.
            builder.OpenComponent<Virtualize<RM15_CHGroup>>(31);
            builder.AddComponentParameter(32, "Items", List_Model);
            builder.AddComponentParameter(33, "ItemSize", 10f);
            builder.AddComponentParameter(34, "OverscanCount", 10);
            builder.AddComponentParameter(35, "SpacerElement", "tr");
            // Each item becomes one table row through BuildChannelRow.
            builder.AddComponentParameter(36, "ChildContent", (RenderFragment<RM15_CHGroup>)(context => rowBuilder => BuildChannelRow(rowBuilder, context)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildChannelRow(RenderTreeBuilder builder, RM15_CHGroup context)
        {
            builder.OpenElement(37, "tr");
            // The row id is built from ChNum, so ChNum 105 gives "row-105".
            builder.AddAttribute(38, "id", "row-" + context.ChNum.ToString());
            builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickRow(context)));
            // Rows are keyed by ChNum so that diffing keeps each tr tied to its channel while
            // scrolling; ChNum values must therefore be unique within List_Model.
            builder.SetKey(context.ChNum);

            builder.OpenElement(40, "td");
            builder.AddAttribute(41, "style", "left: 0px;");
            builder.AddContent(42, context.Alias);
            builder.CloseElement();

            builder.OpenElement(44, "td");
            builder.AddAttribute(45, "class", "h1selecttd text-center");
            builder.AddAttribute(46, "style", "min-width:90px;");
            // The checkbox appears only on the edited row, only for ChNum 103 and above, and only
            // when a receive frequency string exists; for example, an edited row with ChNum 5
            // still shows plain StatusName text.
            if (context.IsEdit && context.ChNum >= 103 && !string.IsNullOrEmpty(context.ReciverFreStr))
            {
                builder.OpenComponent<MxCheckbox<bool>>(48);
                // OnChange refreshes StatusName, while ValueChanged below writes the new value
                // back into context.Status.
                builder.AddComponentParameter(49, "OnChange", EventCallback.Factory.Create<bool>(this, () => StatusOnChange(context)));
                builder.AddComponentParameter(50, "Style", "width:50px;padding-left:37%;");
                // Inside this branch ChNum is already at least 103, so this evaluates to false.
                builder.AddComponentParameter(51, "Disabled", context.ChNum < 103);
                builder.AddComponentParameter(52, "Value", context.Status);
                builder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => context.Status = value));
                builder.AddComponentParameter(54, "ValueExpression", (Expression<Func<bool>>)(() => context.Status));
                builder.CloseComponent();
            }
            else
            {
                // StatusName is empty until OnAfterRenderAsync or StatusOnChange has set it.
                builder.AddContent(47, context.StatusName);
            }
            builder.CloseElement();

            builder.OpenElement(56, "td");
            builder.AddAttribute(57, "class", "h1texttd text-center");
            builder.AddAttribute(58, "Style", "width:130px;");
            builder.AddContent(59, context.ReciverFreStr);
            builder.CloseElement();

            builder.OpenElement(61, "td");
            builder.AddAttribute(62, "class", "h1texttd text-center");
            builder.AddAttribute(63, "Style", "width:130px;");
            builder.AddContent(64, context.LaunchFreStr);
            builder.CloseElement();

            builder.OpenElement(66, "td");
            builder.AddAttribute(67, "class", "h1selecttd text-center");
            builder.AddAttribute(68, "Style", "width:170px;");
            // The select is shown only on the edited row with Status on; otherwise the cell shows
            // IsScanName when Status is true and "--" when it is false, so an edited row with
            // Status off shows "--".
            if (!context.IsEdit || !context.Status)
            {
                builder.AddContent(69, context.Status ? context.IsScanName : "--");
            }
            else
            {
                builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(70);
                // Uses the option list built in OnInitializedAsync; each option shows Name and
                // stores Id.
                builder.AddComponentParameter(71, "Items", (IList<ComBoboxType>)onOffList);
                // OnChange recomputes IsScanName, while ValueChanged below stores the chosen Id in
                // context.IsScan.
                builder.AddComponentParameter(72, "OnChange", EventCallback.Factory.Create<int?>(this, () => IsScanOnChange(context)));
                builder.AddComponentParameter(73, "Outlined", true);
                builder.AddComponentParameter(74, "Style", "max-width:200px;min-width:100px;");
                builder.AddComponentParameter(75, "Label", "");
                builder.AddComponentParameter(76, "ItemText", (Func<ComBoboxType, string>)(r => r.Name));
                builder.AddComponentParameter(77, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
                builder.AddComponentParameter(78, "Value", context.IsScan);
                builder.AddComponentParameter(79, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => context.IsScan = value));
                builder.AddComponentParameter(80, "ValueExpression", (Expression<Func<int?>>)(() => context.IsScan));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// onOffList is built first because the name formatting that runs after the first render
        /// looks values up in it.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            onOffList = [
              new ComBoboxType{
               Name=T("关"),
               Id=0
              },
              new ComBoboxType{
              Name=T("开"),
               Id=1
              }

            ];
            // The as-cast yields null when the entry is not a List<RM15_CHGroup>, which leads to
            // the sample rows below.
            var rm15_intchannel = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_INTChannelData"] as List<RM15_CHGroup>;
            if (rm15_intchannel != null)
            {
                var rm15_prochannel = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_ProChannelData"] as List<RM15_CHGroup>;
                if (rm15_prochannel != null)
                {
                    // For each INT channel at 103 or above, copies the numeric and text transmit
                    // and receive frequencies from the Pro channel with the same ChNum; channels
                    // with no Pro match keep their own values.
                    if (rm15_intchannel.Any(l => l.ChNum >= 103))
                    {
                        foreach (var item in rm15_intchannel.FindAll(l => l.ChNum >= 103))
                        {
                            if (rm15_prochannel.Any(l => l.ChNum.Equals(item.ChNum)))
                            {
                                // Find returns the first Pro channel with this ChNum, which the
                                // Any check above guarantees exists.
                                var proChannel = rm15_prochannel.Find(l => l.ChNum.Equals(item.ChNum));
                                item.LaunchFre = proChannel.LaunchFre;
                                item.LaunchFreStr = proChannel.LaunchFreStr;
                                item.ReciverFre = proChannel.ReciverFre;
                                item.ReciverFreStr = proChannel.ReciverFreStr;
                            }
                        }
                    }
                }
                // Because && binds tighter than ||, channels below 103 are kept only when Status
                // is true, and every channel from 103 up is kept. For example, ChNum 5 with Status
                // false is dropped, while ChNum 110 with Status false stays. The kept objects are
                // the same instances held in RM15_Table, so edits on this page change that data.
                List_Model = rm15_intchannel.FindAll(l => (l.ChNum < 103 && l.Status == true || l.ChNum >= 103));
            }
            else
            {
                // A fixed five-row list with ChNum 0 to 4, each enabled and with equal transmit
                // and receive values, used when the table entry is missing or of another type.
                List_Model = [
                    new RM15_CHGroup {
                   ChNum=0,
                   Alias="1001",
                   LaunchFre=156.05M,
                   LaunchFreStr="156.05000",
                   ReciverFre=156.05M,
                   ReciverFreStr="156.05000",
                   Status=true,
                    },
                    new RM15_CHGroup {
                     ChNum=1,
                     Alias="1005",
                    LaunchFre=156.25M,
                   LaunchFreStr="156.25000",
                   ReciverFre=156.25M,
                   ReciverFreStr="156.25000",
                   Status=true,
                    },
                    new RM15_CHGroup {
                     ChNum=2,
                     Alias="6",
                     LaunchFre=156.3M,
                   LaunchFreStr="156.30000",
                   ReciverFre=156.3M,
                   ReciverFreStr="156.30000",
                   Status=true,
                    },
                    new RM15_CHGroup {
                      ChNum=3,
                     Alias="1007",
                     LaunchFre=156.35M,
                   LaunchFreStr="156.35000",
                   ReciverFre=156.35M,
                   ReciverFreStr="156.35000",
                   Status=true,
                    },
                    new RM15_CHGroup {
                    ChNum=4,
                   Alias="8",
                   LaunchFre=156.4M,
                   LaunchFreStr="156.40000",
                   ReciverFre=156.4M,
                   ReciverFreStr="156.40000",
                   Status=true,
                    },
                ];
                
            }
            return base.OnInitializedAsync();


        }

         /// <summary>
         /// Runs after OnInitializedAsync has filled List_Model, so every row exists when the names
         /// are formatted.
         /// </summary>
         protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The display names are filled in off the render thread; the task is awaited and
                // the page is then re-rendered so StatusName and IsScanName appear.
                await Task.Run(() =>
                {
                    if (List_Model != null && List_Model.Count > 0)
                    {
                        List_Model.ForEach(l =>
                        {
                            // Clears the edit flag on every row so that no row starts in edit
                            // mode.
                            l.IsEdit = false;
                            this.FormatterItem(l);

                        });

                    }

                });
                this.StateHasChanged();
            }
        }

        /// <summary>
        /// Both handlers contain no await, so their work is finished by the time each call returns.
        /// </summary>
        private void FormatterItem(RM15_CHGroup model)
        {
            this.StatusOnChange(model);
            this.IsScanOnChange(model);
        }

        private async Task StatusOnChange(RM15_CHGroup model)
        {
            // Sets the localized text for the boolean status, for example "Yes" when Status is
            // true.
            model.StatusName = model.Status ? T("Yes") : T("No");

        }

        /// <summary>
        /// Maps IsScan to the Name of the option with the same Id. For example, IsScan 1 gives the
        /// second option's name, while a null value or an Id such as 7 falls back to the first
        /// option, the one with Id 0.
        /// </summary>
        private async Task IsScanOnChange(RM15_CHGroup model)
        {
            //不为空，则去余型表内查询
            if (model.IsScan != null && onOffList != null && onOffList.Any(l => l.Id.Equals(model.IsScan)))
            {
                model.IsScanName = (onOffList.First(l => l.Id.Equals(model.IsScan))).Name;
            }
            else
            {
                //没有找到，则默认填充第一个
                if (onOffList != null && onOffList.Count > 0)
                {
                    model.IsScanName = (onOffList.First()).Name;
                }

            }
        }

        /// <summary>
        /// Any row can be clicked, but only rows whose cells meet the conditions in BuildChannelRow
        /// show controls; clicking the same row again leaves it in edit mode.
        /// </summary>
        private async Task OnClickRow(RM15_CHGroup model)
        {

            if (ChannelCurrentItem != null)
            {
                ChannelCurrentItem.IsEdit = false;
            }

            model.IsEdit = true;
            ChannelCurrentItem = model;
            // Re-renders so that the previous row drops its controls and the clicked row gains
            // them.
            this.StateHasChanged();
        }

        /// <summary>
        /// Queues a snackbar message of the given alert type through the popup service.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)

        {
            return PopupService.EnqueueSnackbarAsync(content, type: type);
        }

        [Inject] private UtilService UtilSer { get; set; }

        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }

        [Inject] private ISessionStorageService SessionStorageSer { get; set; }

        [Inject] private ILocalStorageService LocalStorageSer { get; set; }





    }
}
