/*
 * Renders an editable table of one-touch-call entries for the H1 model, read from the shared
 * tables in CpsHelper.Spec.H1Cps.H1_Table. OnInitializedAsync loads the entry list and builds
 * option lists from the quick-text, imported-contact and favorite-contact tables, then points each
 * entry at its contact options. BuildRenderTree and BuildTableContent draw one row per entry, with
 * selects bound directly to the entry's fields, so edits change the table's objects in place.
 * Changing a row's call list type swaps its contact options, falling back to local contacts with a
 * warning snackbar when no imported contacts exist. After the first render, the table height is
 * requested through JS interop.
 */
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Services;
using Masa.Blazor;
using Mxl.Web.Global;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Mxl.Web.Services;
using Mxl.Web.Components;
using ZentaRo.Model.VM;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Pages.H1.Components;
using System.Linq.Expressions;

namespace ZentaRo.Pages.H1.Common
{
    [Route("/H1/OneTouchCall")]
    public class OneTouchCall : ProComponentBase
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }

        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// Holds the list stored in the spec table when one is found, so the row selects write
        /// straight into those shared entries.
        /// </summary>
        public List<H1_OneTouchCall> List_Model { get; set; } = new();
        public List<ComBoboxType> QuickTextList = new();
        public List<ComBoboxType> CallModeList { get; set; } = new();
        public List<ComBoboxType> CallTypeList { get; set; } = new();
        public List<ComBoboxType> CallListType { get; set; } = new();
        public List<ComBoboxType> ContactNameList = new();
        /// <summary>
        /// Built once in OnInitializedAsync and shared by reference: every row on the local type
        /// points at this same list instance.
        /// </summary>
        private List<ComBoboxType> LocalContactList = new();
        private List<ComBoboxType> ImportContactList = new();
        private double? TableHeight { get; set; }
        /// <summary>
        /// Captured during rendering, so it only refers to a real element after the first render;
        /// GetTableHeight passes it to JS.
        /// </summary>
        public ElementReference TableRef { get; set; }

        /// <summary>
        /// Nests card, card text, a referenced div and a fixed-header MsTable, with the table body
        /// delegated to BuildTableContent. The sequence numbers are fixed constants per call site,
        /// which Blazor's diffing uses to match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenElement(4, "div");
                    textBuilder.AddElementReferenceCapture(5, value => TableRef = value);
                    textBuilder.OpenComponent<MsTable>(6);
                    textBuilder.AddComponentParameter(7, "FixedHeader", true);
                    textBuilder.AddComponentParameter(8, "Class", "cpstable1");
                    textBuilder.AddAttribute(9, "ChildContent", (RenderFragment)BuildTableContent);
                    textBuilder.CloseComponent();
                    textBuilder.CloseElement();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildTableContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(10, "thead");
            builder.OpenElement(11, "tr");
            builder.OpenElement(12, "th");
            builder.AddContent(13, T("序号"));
            builder.CloseElement();
            // Each header takes three consecutive sequence numbers, so the starting values step by
            // four.
            AddCenteredHeader(builder, 15, T("呼叫类型"));
            AddCenteredHeader(builder, 19, T("呼叫列表类型"));
            AddCenteredHeader(builder, 23, T("呼叫列表"));
            AddCenteredHeader(builder, 27, T("快捷文本"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(31, "tbody");
            if (List_Model != null)
            {
                // Every iteration reuses the same sequence numbers; rows are matched by position
                // because no key is set.
                for (int index = 0; index < List_Model.Count; index++)
                {
                    H1_OneTouchCall item = List_Model[index];
                    builder.OpenElement(32, "tr");

                    builder.OpenElement(33, "td");
                    // The label is one-based: index 0 shows as "One Touch Call 1".
                    builder.AddContent(34, $"{T("One Touch Call")} {index + 1}");
                    builder.CloseElement();

                    builder.OpenElement(36, "td");
                    builder.AddAttribute(37, "style", "padding: 0 3px;");
                    // AddSelect uses the base sequence plus offsets up to eleven for its
                    // parameters.
                    AddSelect(builder, 38, CallTypeList, item.ColumnCallType,
                        value => item.ColumnCallType = value, () => item.ColumnCallType);
                    builder.CloseElement();

                    builder.OpenElement(49, "td");
                    builder.AddAttribute(50, "style", "padding: 0 3px;");
                    // After the value is written, the row's contact options are reloaded by
                    // CallListTypeOnChange for this item.
                    AddSelect(builder, 51, CallListType, item.CallListType,
                        value => item.CallListType = value, () => item.CallListType,
                        onChange: EventCallback.Factory.Create<int?>(this, () => CallListTypeOnChange(item)));
                    builder.CloseElement();

                    builder.OpenElement(63, "td");
                    builder.AddAttribute(64, "style", "padding: 0 3px;");
                    // Options come from the row's own ContactNameList, so switching the call list
                    // type changes what this select offers. SelectedValueChanged also stores the
                    // contact name; ValueChanged stores only the id.
                    builder.OpenComponent<HSelect<ComBoboxType, int?, int?>>(65);
                    builder.AddComponentParameter(66, "Options", item.ContactNameList);
                    builder.AddComponentParameter(67, "FHeight", (double?)500d);
                    builder.AddComponentParameter(68, "ItemName", new Func<ComBoboxType, string>(r => r.Name));
                    builder.AddComponentParameter(69, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                    builder.AddComponentParameter(70, "SelectedValueChanged", EventCallback.Factory.Create<int?>(this, (int? e) => CallListNameOnChange(e, item)));
                    builder.AddComponentParameter(71, "style", "max-width:200px;min-width:100px;");
                    builder.AddComponentParameter(72, "Value", item.CallList);
                    builder.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => item.CallList = value));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.OpenElement(75, "td");
                    builder.AddAttribute(76, "style", "padding: 0 3px;");
                    // Quick text can only be chosen when the call type is Id 1, the second
                    // CallTypeList option; for any other value the select is disabled.
                    AddSelect(builder, 77, QuickTextList, item.ColumnQuickText,
                        value => item.ColumnQuickText = value, () => item.ColumnQuickText,
                        disabled: item.ColumnCallType != 1);
                    builder.CloseElement();

                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        private static void AddCenteredHeader(RenderTreeBuilder builder, int sequence, string text)
        {
            builder.OpenElement(sequence, "th");
            builder.AddAttribute(sequence + 1, "class", "text-center");
            builder.AddContent(sequence + 2, text);
            builder.CloseElement();
        }

        /// <summary>
        /// Shared builder for the option selects, showing each ComBoboxType's Name and binding its
        /// Id. Optional OnChange and Disabled keep their own offsets even when omitted, so the
        /// other parameters keep the same sequence numbers in either case.
        /// </summary>
        private void AddSelect(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, int? value,
            Action<int?> setValue, Expression<Func<int?>> valueExpression,
            EventCallback<int?>? onChange = null, bool? disabled = null)
        {
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Items", items);
            builder.AddComponentParameter(sequence + 2, "Outlined", true);
            builder.AddComponentParameter(sequence + 3, "Style", "max-width:120px;min-width:100px;");
            builder.AddComponentParameter(sequence + 4, "Label", "");
            builder.AddComponentParameter(sequence + 5, "ItemText", new Func<ComBoboxType, string>(r => r.Name));
            if (onChange.HasValue)
            {
                builder.AddComponentParameter(sequence + 6, "OnChange", onChange.Value);
            }
            builder.AddComponentParameter(sequence + 7, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            if (disabled.HasValue)
            {
                builder.AddComponentParameter(sequence + 8, "Disabled", disabled.Value);
            }
            builder.AddComponentParameter(sequence + 9, "Value", value);
            // setValue is the caller's lambda that assigns the chosen id to one field of the row
            // item.
            builder.AddComponentParameter(sequence + 10, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentParameter(sequence + 11, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs before the first render, so the lists and each row's ContactNameList are ready when
        /// BuildTableContent reads them.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // Yields null when the table is missing, lacks the key, or holds something other than
            // a List of H1_OneTouchCall; the page then shows an empty table.
            var onetouchcalllist = CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_OneTouchCall") ? CpsHelper.Spec.H1Cps.H1_Table["H1_OneTouchCall"] as List<H1_OneTouchCall> : null;
            if (onetouchcalllist != null) List_Model = onetouchcalllist;
            else List_Model = new();

            CallModeList = new List<ComBoboxType>()
        {
          new ComBoboxType {
            Name = T("None") , Id = 0
          },
          new ComBoboxType {
            Name = T("数字"),
            Id = 1
          },
          new ComBoboxType {
            Name = T("模拟") ,
            Id = 2
          },
        };
            CallListType = new List<ComBoboxType>()
        {
          new ComBoboxType {
            Name = T("本地联系人") ,
            Id = 0
          },
          new ComBoboxType {
            Name = T("导入联系人") ,
            Id = 1
          },
        };
            CallTypeList = new List<ComBoboxType>()
        {
          new ComBoboxType {
            Name = T("语音呼叫") ,
            Id = 0
          },
          new ComBoboxType {
            Name = T("快捷文本") ,
            Id = 1
          },
        };

            // Clearing before refilling keeps the options from doubling if initialization runs on
            // lists that already hold items.
            QuickTextList.Clear();

            var QuickTextlist = CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_QuickTextList") ? CpsHelper.Spec.H1Cps.H1_Table["H1_QuickTextList"] as List<H1_QuickText> : null;
            if (QuickTextlist != null && QuickTextlist.Any())
            {
                for (int i = 0; i < QuickTextlist.Count; i++)
                {
                    // Quick text ids are zero-based positions in H1_QuickTextList: the third quick
                    // text gets Id 2, and ColumnQuickText stores that position.
                    QuickTextList.Add(new ComBoboxType { Name = QuickTextlist[i].QuickText, Id = i });
                }
            }
            ImportContactList.Clear();
            LocalContactList.Clear();
            var importlist = CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_DMRContact") ? CpsHelper.Spec.H1Cps.H1_Table["H1_DMRContact"] as List<H1_DMRContact> : null;
            if (importlist != null && importlist.Any())
            {
                for (int i = 0; i < importlist.Count; i++)
                {
                    // Contact ids are one-based positions: the first contact gets Id 1, so a
                    // stored CallList of n refers to entry n-1, and no contact has Id 0.
                    ComBoboxType box = new() { Name = importlist[i].CallAlias, Id = (i + 1) };
                    ImportContactList.Add(box);
                }
            }
            // Favorite contacts use the same H1_DMRContact type and fill the local contact list
            // with the same one-based ids.
            var localist = CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_FavoriteContact") ? CpsHelper.Spec.H1Cps.H1_Table["H1_FavoriteContact"] as List<H1_DMRContact> : null;
            if (localist != null && localist.Any())
            {
                for (int i = 0; i < localist.Count; i++)
                {
                    ComBoboxType box = new() { Name = localist[i].CallAlias, Id = (i + 1) };
                    LocalContactList.Add(box);
                }
            }

            // A null CallListType becomes 0, the local type; any value other than 0, not only 1,
            // gets the imported contact list.
            foreach (H1_OneTouchCall item in List_Model)
            {
                item.CallListType = item.CallListType ?? 0;
                item.ContactNameList = item.CallListType == 0 ? LocalContactList : ImportContactList;
            }


            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Only the first render starts the height lookup, and the task is not awaited, so this
        /// method returns before the height arrives.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                Task.Run(() =>
                {
                    GetTableHeight();
                });
            }
        }
        private async Task GetTableHeight()
        {

            // Calls the page-level JS function getHeight with the captured div and stores the
            // returned number.
            var height = await JS.InvokeAsync<double>("getHeight", TableRef);
            TableHeight = height;
        }
        /// <summary>
        /// Copies the picked contact's name and id into the row; a null selection leaves the row
        /// unchanged.
        /// </summary>
        private async void ContactNameOnChange(VirtualItem<ComBoboxType> currentitem, H1_OneTouchCall item)
        {
            if (currentitem != null)
            {
                item.CallListName = currentitem.Item.Name;
                item.CallList = currentitem.Item.Id;
            }

        }
        /// <summary>
        /// Ignores a null id. Otherwise it looks up the name by Id in the row's current contact
        /// list, with an empty string when not found: value 2 on the local type picks the second
        /// favorite contact's alias.
        /// </summary>
        private async void CallListNameOnChange(int? value, H1_OneTouchCall item)
        {
            if (item == null || value == null) return;
            item.CallList = value;
            item.CallListName = (item.ContactNameList != null && item.ContactNameList.Any(l => l.Id.Equals(value))) ? item.ContactNameList.First(l => l.Id.Equals(value)).Name : "";

        }
        /// <summary>
        /// Only type 1 selects the imported list; every other value, including null, falls back to
        /// local contacts.
        /// </summary>
        private async void CallListTypeOnChange(H1_OneTouchCall item)
        {
            if (item != null && item.CallListType.HasValue && item.CallListType == 1)
            {
                if (ImportContactList == null || ImportContactList.Count == 0)
                {
                    // With no imported contacts, the type is reset to 0 and the method returns
                    // early: ContactNameList is left unchanged and no re-render is requested here.
                    await ShowMsgInfo(T(("导入联系人为空")), BlazorComponent.AlertTypes.Warning);
                    item.CallListType = 0;
                    return;
                }

                item.ContactNameList = ImportContactList;
            }
            else
            {
                item.ContactNameList = LocalContactList;
            }

            // Re-renders through the dispatcher so the contact select shows the swapped options.
            await InvokeAsync(StateHasChanged);


        }

        /// <summary>
        /// Queues a snackbar message of the given alert type through the popup service.
        /// </summary>
        private async Task ShowMsgInfo(string content, BlazorComponent.AlertTypes type)
        {
            await PopupService.EnqueueSnackbarAsync(content, type);
        }
    }
}
