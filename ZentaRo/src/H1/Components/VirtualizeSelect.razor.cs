/*
 * Shows a persistent modal for picking one contact from the parent-supplied List_Model, with a
 * search box and a virtualized four-column table. A caller opens it with ShowDlg. ShowDlg first
 * renders a loading spinner, then runs FormatterData to fill each contact's index, call type text
 * and ID text before handing the list to the table. Typing filters the rows through
 * SearchStrOnInput, and clicking a row records it as CurrentItem. OK closes the dialog and passes
 * CurrentItem to OnDataChanged, while Cancel only closes it. BuildRenderTree reads the dialog,
 * IsLoading and DataList fields on each render, and the other methods change them.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.H1.Components
{
    public class VirtualizeSelect: ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        IPopupService PopupService { get; set; }
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }

        private string SearchStr { get; set; }

        /// <summary>
        /// Bound two-way to the modal's Value; ShowDlg sets it true, and OnSave, OnCancel or the
        /// modal's own ValueChanged set it back to false.
        /// </summary>
        private bool dialog { get; set; }
        /// <summary>
        /// While true, the table body shows only the spinner row instead of the Virtualize list; it
        /// stays true from ShowDlg until FormatterData finishes.
        /// </summary>
        private bool IsLoading { get; set; }
        [Parameter]
        public List<H1_DMRContact> List_Model { get; set; }
        [Parameter]
        public EventCallback<H1_DMRContact> OnDataChanged { get; set; }

        /// <summary>
        /// Rows the table shows: the same list object as List_Model after FormatterData, or a new
        /// filtered list after a search; null until either runs, or whenever List_Model is null.
        /// </summary>
        private List<H1_DMRContact> DataList { get; set; }
        /// <summary>
        /// Rebuilt on every FormatterData call; maps CallType ids 0, 1 and 2 to display names.
        /// </summary>
        public List<ComBoboxType> CallTypeList { get; set; }
        /// <summary>
        /// Last clicked row; never cleared, so it carries over between openings, and it is null
        /// only if no row has been clicked since the component was created.
        /// </summary>
        public H1_DMRContact CurrentItem { get; set; }

        /// <summary>
        /// Sequence numbers are fixed per call site so Blazor can diff one render against the next;
        /// they need not be contiguous, but they must not vary at runtime or be shared by two
        /// different call sites.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxModal>(0);
            builder.AddComponentParameter(1, "Title", T("联系人"));
            builder.AddComponentParameter(2, "Persistent", true);
            builder.AddComponentParameter(3, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(OnSave)));
            builder.AddComponentParameter(4, "CancelText", T("Cancel"));
            builder.AddComponentParameter(5, "SaveText", T("OK"));
            builder.AddComponentParameter(6, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(OnCancel)));
            builder.AddComponentParameter(7, "MaxWidth", (StringNumber)600);
            builder.AddComponentParameter(8, "Value", dialog);
            // Lets the modal write back its own open state, keeping dialog in step when the modal
            // closes itself.
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => { dialog = value; })));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCard>(11);
                cardBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(cardContent =>
                {
                    cardContent.OpenComponent<MxCardTitle>(13);
                    cardContent.AddAttribute(14, "ChildContent", (RenderFragment)(titleBuilder =>
                    {
                        titleBuilder.OpenComponent<MxRow>(15);
                        titleBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(rowBuilder =>
                        {
                            rowBuilder.OpenComponent<MxCol>(17);
                            rowBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(colBuilder =>
                            {
                                colBuilder.OpenComponent<MxInput<string>>(19);
                                colBuilder.AddComponentParameter(20, "Type", "string");
                                // The Func<Task> overload discards the typed text, so
                                // SearchStrOnInput reads SearchStr, which the ValueChanged binding
                                // below keeps updated.
                                colBuilder.AddComponentParameter(21, "OnInput", EventCallback.Factory.Create<string>(this, new Func<Task>(SearchStrOnInput)));
                                colBuilder.AddComponentParameter(22, "Dense", true);
                                colBuilder.AddComponentParameter(23, "SingleLine", true);
                                colBuilder.AddComponentParameter(24, "Outlined", true);
                                colBuilder.AddComponentParameter(25, "Style", "max-width:200px;min-width:150px;margin-bottom:5px");
                                colBuilder.AddComponentParameter(26, "Value", SearchStr);
                                colBuilder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => { SearchStr = value; })));
                                colBuilder.AddComponentParameter(28, "ValueExpression", (Expression<Func<string>>)(() => SearchStr));
                                colBuilder.CloseComponent();
                            }));
                            rowBuilder.CloseComponent();
                        }));
                        titleBuilder.CloseComponent();
                    }));
                    cardContent.CloseComponent();

                    cardContent.OpenComponent<MxCardText>(30);
                    cardContent.AddAttribute(31, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        textBuilder.OpenComponent<MsTable>(32);
                        textBuilder.AddComponentParameter(33, "FixedHeader", true);
                        textBuilder.AddComponentParameter(34, "Class", "cpstable1");
                        textBuilder.AddAttribute(35, "ChildContent", (RenderFragment)(tableBuilder =>
                        {
                            tableBuilder.OpenElement(36, "thead");
                            tableBuilder.OpenElement(37, "tr");
                            tableBuilder.OpenElement(38, "th");
                            tableBuilder.AddAttribute(39, "class", " text-start m-data-table__column--fixed-left first-fixed-column ");
                            tableBuilder.AddAttribute(40, "style", "width: 80px;min-width: 60px;left: 0px;padding: 0 3px");
                            tableBuilder.AddContent(41, T("Index"));
                            tableBuilder.CloseElement();
                            tableBuilder.OpenElement(43, "th");
                            tableBuilder.AddAttribute(44, "class", "text-left");
                            tableBuilder.AddAttribute(45, "style", "padding: 0 3px;");
                            tableBuilder.AddContent(46, T("CallPeopleAlias"));
                            tableBuilder.CloseElement();
                            tableBuilder.OpenElement(48, "th");
                            tableBuilder.AddAttribute(49, "class", "text-left");
                            tableBuilder.AddAttribute(50, "style", "padding: 0 3px;");
                            tableBuilder.AddContent(51, T("CallType"));
                            tableBuilder.CloseElement();
                            tableBuilder.OpenElement(53, "th");
                            tableBuilder.AddAttribute(54, "class", "text-left");
                            tableBuilder.AddAttribute(55, "style", "padding: 0 3px;");
                            tableBuilder.AddContent(56, T("CallID"));
                            tableBuilder.CloseElement();
                            tableBuilder.CloseElement();
                            tableBuilder.CloseElement();

                            tableBuilder.OpenElement(58, "tbody");
                            // The spinner row's colspan of 10 is larger than the four columns, so
                            // the row spans the full table width.
                            if (IsLoading)
                            {
                                tableBuilder.AddMarkupContent(59, "<tr><td colspan=\"10\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
                            }
                            else
                            {
                                // Virtualize renders only the rows near the visible area plus 10
                                // extra on each side; SpacerElement "tr" keeps its placeholder
                                // elements valid inside tbody.
                                tableBuilder.OpenComponent<Virtualize<H1_DMRContact>>(60);
                                tableBuilder.AddComponentParameter(61, "Items", DataList);
                                tableBuilder.AddComponentParameter(62, "ItemSize", 10f);
                                tableBuilder.AddComponentParameter(63, "OverscanCount", 10);
                                tableBuilder.AddComponentParameter(64, "SpacerElement", "tr");
                                tableBuilder.AddComponentParameter(65, "ChildContent", (RenderFragment<H1_DMRContact>)(context => itemBuilder =>
                                {
                                    itemBuilder.OpenElement(66, "tr");
                                    // Each row's handler captures its own contact, so clicking a
                                    // row passes exactly that item to ItemOnClick.
                                    itemBuilder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ItemOnClick(context))));
                                    itemBuilder.OpenElement(68, "td");
                                    itemBuilder.AddAttribute(69, "style", "left: 0px;");
                                    // Index is the 1-based position in the full list set by
                                    // FormatterData, so a filtered view keeps the original
                                    // numbers; for example, the third contact still shows 3.
                                    itemBuilder.AddContent(70, context.Index);
                                    itemBuilder.CloseElement();
                                    itemBuilder.OpenElement(72, "td");
                                    itemBuilder.AddAttribute(73, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
                                    itemBuilder.AddContent(74, context.CallAlias);
                                    itemBuilder.CloseElement();
                                    itemBuilder.OpenElement(76, "td");
                                    itemBuilder.AddAttribute(77, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
                                    itemBuilder.AddContent(78, context.CallTypeName);
                                    itemBuilder.CloseElement();
                                    itemBuilder.OpenElement(80, "td");
                                    itemBuilder.AddAttribute(81, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
                                    itemBuilder.AddContent(82, context.ContactIDStr);
                                    itemBuilder.CloseElement();
                                    itemBuilder.CloseElement();
                                }));
                                tableBuilder.CloseComponent();
                            }
                            tableBuilder.CloseElement();
                        }));
                        textBuilder.CloseComponent();
                    }));
                    cardContent.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Each call re-runs the formatting over the current List_Model, so changes to the
        /// parameter list appear on the next opening.
        /// </summary>
        public async Task ShowDlg()
        {
            dialog = true;
            IsLoading = true;
            // The dialog renders with the spinner first, then the formatting runs on the
            // renderer's dispatcher. FormatterData triggers its own re-render when it finishes.
            await InvokeAsync(StateHasChanged);
            // Yielding lets the spinner render go through before FormatterData runs, since
            // FormatterData does all its work synchronously on the same dispatcher.
            await Task.Yield();
            await InvokeAsync(FormatterData);
        }

        /// <summary>
        /// Writes Index, CallTypeName and ContactIDStr directly onto the contact objects in
        /// List_Model, so the parent's items carry these values afterwards.
        /// </summary>
        private void FormatterData()
        {
            CallTypeList = new List<ComBoboxType>(){new ComBoboxType(){ Name =T("GroupCall"),Id=0},
                    new ComBoboxType(){ Name =T("PrivateCall"),Id=1},
                    new ComBoboxType(){ Name =T("AllCall"),Id=2},
            };
            if (List_Model != null)
            {
                for (int i = 0; i < List_Model.Count; i++)
                {
                    var model = List_Model[i];
                    model.Index = (i + 1).ToString();

                    // Empty when CallType is null or matches none of the three ids; for example, a
                    // CallType equal to Id 1 gets the Name built from T("PrivateCall").
                    model.CallTypeName = model.CallType != null && CallTypeList.Any(l => l.Id.Equals(model.CallType)) ? (CallTypeList.First(l => l.Id.Equals(model.CallType)).Name) : "";
                    // The search matches against ContactIDStr, so it has to be filled here before
                    // any filtering can find contacts by ID.
                    model.ContactIDStr = model.ContactID == null ? "" : model.ContactID.ToString();
                }
            }
            // The table shares the list object with the parameter rather than working on a copy.
            DataList = List_Model;
            IsLoading = false;
            // This runs on the renderer's dispatcher, so the re-render can be requested directly.
            StateHasChanged();
        }

        private async Task SearchStrOnInput()
        {

            // Filters from the full List_Model each time, not from the current DataList, so
            // deleting characters widens the result again. A contact matches when its alias or ID
            // text contains the search text; for example, "12" matches ID 3120. A null alias or ID
            // text never matches, and a null List_Model leaves DataList null. Index values are not
            // renumbered.
            DataList = List_Model?.FindAll(l=> l.CallAlias?.Contains(SearchStr) == true || l.ContactIDStr?.Contains(SearchStr) == true);
        }

        /// <summary>
        /// Passes CurrentItem as it is, which may be null or a row picked during an earlier
        /// opening.
        /// </summary>
        public async void OnSave()
        {
            dialog = false;
            await OnDataChanged.InvokeAsync(CurrentItem);
            // Requests a re-render so the modal reflects dialog now being false.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Only records the choice; no re-render is requested, so this method gives the row no
        /// visible selection.
        /// </summary>
        private async void ItemOnClick(H1_DMRContact model)
        {
            CurrentItem = model;
        }
        /// <summary>
        /// Closes without calling OnDataChanged and leaves CurrentItem set for the next opening.
        /// </summary>
        public async void OnCancel()
        {
            dialog = false;
            await InvokeAsync(StateHasChanged);
        }
    }
}
