/*
 * Blazor page that lists receive groups and lets the user add, rename, delete, export and import
 * them, and pick each group's members from the DMR contacts whose CallType is 0. Groups live in
 * the shared NR40Cps.NR40_Table under the key "NR40_RxGroupsList". The contact picker is rebuilt
 * from "NR40_DMRContact" when the page initializes, and each change is written back by SaveConfig.
 * A group stores its members as contact Ids, where an Id is the contact's table position plus one;
 * in CSV files members appear as names joined by "|". The render tree binds a table, a member
 * drawer, an import-error modal and a progress dialog, and the export and import paths drive that
 * dialog through its captured reference.
 */
using CsvHelper;
using Masa.Blazor;
using Masa.Blazor.Presets;
using BlazorComponent;
using Mxl.Web.Services;
using Mxl.Web.Global;
using Mxl.Web.Components;
using System.Globalization;
using System.Linq.Expressions;
using ZentaRo.Services;
using ZentaRo.Model;
using ZentaRo.Utils;
using ZentaRo.Model.VM;
using ZentaRo.Model.Spec.NR40.CSVMap.RxGroup;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Pages.H1.Components;
using System.IO;
using ZentaRo.Model.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Routing;
using CpsHelper.Spec;

namespace ZentaRo.Pages.NR40.DMRService {
    /// <summary>
    /// Reachable at /NR40/RxGroupsCallInfo. List_Model, RXPeopleList and currentItem are shared by
    /// the handlers, so the drawer must be opened through EditItem before SetRXGroupMemberValue can
    /// save members to a group.
    /// </summary>
    [Route("/NR40/RxGroupsCallInfo")]
    public class RxGroupsCallInfo : ProComponentBase {
        private BlazorDatasheet.Core.Data.Sheet Sheet;
        private BlazorDatasheet.Datasheet _datasheet;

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

        private bool showDrawer { get; set; }
        private int currentRow { get; set; } = -1;
        private string Theme {
            get {
                return IsDarkMode ? "dark" : "default";
            }
        }
        private bool IsDarkMode { get; set; }
        public List<NR40_DMRContact> RXGroupMemberList { get; set; }

        [Parameter]
        public List<NR40_RxGroups> List_Model { get; set; }
        /// <summary>
        /// Two-way bound to the import-error modal; ImportData sets it when any imported member
        /// name has no matching contact.
        /// </summary>
        public bool dialog { get; set; }
        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree, so it is null until the
        /// first render has run.
        /// </summary>
        private ProgressDlg progressDlg { get; set; }
        /// <summary>
        /// Holds one checkbox entry per call-type-0 contact, rebuilt by GetCallList. Its Status
        /// flags are the drawer's selection for whichever group EditItem loaded last.
        /// </summary>
        public List<CheckBoxListType> RXPeopleList { get; set; }
        /// <summary>
        /// Last parsed CSV. It is kept after a failed import so OnDownErrorList can write it back
        /// together with its ErrorMsg values.
        /// </summary>
        public List<NR40_RxGroups> ImportRXGroupList { get; set; }
        /// <summary>
        /// Group being edited in the drawer; EditItem sets it and SetRXGroupMemberValue reads it.
        /// </summary>
        private NR40_RxGroups currentItem { get; set; }

        /// <summary>
        /// Builds the page by hand: a card with Add, export and import buttons above a virtualized
        /// table of groups, then the member drawer, the import-error modal and the progress dialog.
        /// Each sequence number is fixed to its source position so the renderer can match frames
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder => {
                cardBuilder.OpenComponent<MxCardTitle>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(titleBuilder => {
                    titleBuilder.OpenComponent<MxButton>(4);
                    titleBuilder.AddAttribute(5, "Style", "margin-top:10px");
                    titleBuilder.AddAttribute(6, "Color", "primary");
                    titleBuilder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnAdd)));
                    titleBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(textBuilder => {
                        textBuilder.AddContent(9, T("Add"));
                    }));
                    titleBuilder.CloseComponent();

                    titleBuilder.OpenComponent<MxButton>(11);
                    titleBuilder.AddAttribute(12, "Style", "margin-top:10px;margin-left:20px");
                    titleBuilder.AddAttribute(13, "Color", "primary");
                    titleBuilder.AddAttribute(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnExport)));
                    titleBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(textBuilder => {
                        textBuilder.AddContent(16, T("导出"));
                    }));
                    titleBuilder.CloseComponent();

                    titleBuilder.OpenComponent<MxButton>(18);
                    titleBuilder.AddAttribute(19, "Style", "margin-top:10px;margin-left:20px");
                    titleBuilder.AddAttribute(20, "Color", "primary");
                    titleBuilder.AddAttribute(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnImport)));
                    titleBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(textBuilder => {
                        textBuilder.AddContent(23, T("导入"));
                    }));
                    titleBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();

                cardBuilder.OpenComponent<MxCardText>(25);
                cardBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(textBuilder => {
                    textBuilder.OpenComponent<MsTable>(27);
                    textBuilder.AddAttribute(28, "FixedHeader", true);
                    textBuilder.AddAttribute(29, "Class", "cpstable1");
                    textBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(tableBuilder => {
                        tableBuilder.OpenElement(31, "thead");
                        tableBuilder.OpenElement(32, "tr");
                        tableBuilder.OpenElement(33, "th");
                        tableBuilder.AddContent(34, T("Index"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(36, "th");
                        tableBuilder.AddAttribute(37, "class", "text-left");
                        tableBuilder.AddContent(38, T("RXGroupListAlias"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(40, "th");
                        tableBuilder.AddAttribute(41, "class", "text-left");
                        tableBuilder.AddContent(42, T("RXGroupMembersCount"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(44, "th");
                        tableBuilder.AddAttribute(45, "class", "text-center");
                        tableBuilder.AddContent(46, T("Operation"));
                        tableBuilder.CloseElement();
                        tableBuilder.CloseElement();
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(48, "tbody");
                        // Virtualize renders only the visible rows of List_Model; the spacer is a
                        // tr so the placeholder rows stay valid inside tbody.
                        tableBuilder.OpenComponent<Virtualize<NR40_RxGroups>>(49);
                        tableBuilder.AddAttribute(50, "Items", List_Model);
                        tableBuilder.AddAttribute(51, "ItemSize", 10f);
                        tableBuilder.AddAttribute(52, "OverscanCount", 10);
                        tableBuilder.AddAttribute(53, "SpacerElement", "tr");
                        tableBuilder.AddAttribute(54, "ChildContent", (RenderFragment<NR40_RxGroups>)(context => rowBuilder => {
                            rowBuilder.OpenElement(55, "tr");
                            rowBuilder.AddAttribute(56, "id", "row-" + context.RxGroupsSheetIndex.ToString());
                            // A click anywhere on a row calls DoubleClickRow, which switches that
                            // row's alias cell into an input.
                            rowBuilder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
                            // Rows are keyed by RxGroupsSheetIndex so Blazor keeps each row's
                            // identity when rows are removed; DeleteItem renumbers the indices
                            // from 0.
                            rowBuilder.SetKey(context.RxGroupsSheetIndex);

                            rowBuilder.OpenElement(58, "td");
                            rowBuilder.AddAttribute(59, "style", "left: 0px;max-width:50px");
                            rowBuilder.AddContent(60, context.Index);
                            rowBuilder.CloseElement();

                            rowBuilder.OpenElement(62, "td");
                            // Only rows with IsEdit set show an input. DoubleClickRow clears the
                            // previous edit row before it marks a new one.
                            if (!context.IsEdit) {
                                rowBuilder.AddContent(63, context.Alias);
                            } else {
                                rowBuilder.OpenComponent<MxInput<string>>(64);
                                // OnInput runs ValidateAlias on the item, which trims
                                // context.Alias when it exceeds 16 bytes. ValueChanged stores the
                                // typed text in context.Alias.
                                rowBuilder.AddAttribute(65, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
                                rowBuilder.AddAttribute(66, "Label", "");
                                rowBuilder.AddAttribute(67, "Type", "string");
                                rowBuilder.AddAttribute(68, "Dense", true);
                                rowBuilder.AddAttribute(69, "SingleLine", true);
                                rowBuilder.AddAttribute(70, "Outlined", true);
                                rowBuilder.AddAttribute(71, "Style", "");
                                rowBuilder.AddAttribute(72, "Value", context.Alias);
                                rowBuilder.AddAttribute(73, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { context.Alias = value; }));
                                rowBuilder.AddAttribute(74, "ValueExpression", (Expression<Func<string>>)(() => context.Alias));
                                rowBuilder.CloseComponent();
                            }
                            rowBuilder.CloseElement();

                            rowBuilder.OpenElement(76, "td");
                            rowBuilder.AddContent(77, context.RXPeopleCount);
                            rowBuilder.CloseElement();

                            rowBuilder.OpenElement(79, "td");
                            rowBuilder.AddAttribute(80, "class", "text-center");
                            rowBuilder.AddAttribute(81, "style", "right: 0px;max-width:100px");
                            rowBuilder.OpenComponent<MxIcon>(82);
                            rowBuilder.AddAttribute(83, "Small", true);
                            rowBuilder.AddAttribute(84, "Class", "mr-2");
                            // The edit icon loads this group's members into the drawer checkboxes
                            // and opens the drawer.
                            rowBuilder.AddAttribute(85, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(context)));
                            rowBuilder.AddAttribute(86, "ChildContent", (RenderFragment)(iconBuilder => {
                                iconBuilder.AddContent(87, "iconfont mx-edit");
                            }));
                            rowBuilder.CloseComponent();
                            // No delete icon is rendered for the row whose RxGroupsSheetIndex is
                            // 0; DeleteItem separately refuses to remove the last group.
                            if (context.RxGroupsSheetIndex > 0) {
                                rowBuilder.OpenComponent<MxIcon>(88);
                                rowBuilder.AddAttribute(89, "Small", true);
                                rowBuilder.AddAttribute(90, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => DeleteItem(context))));
                                rowBuilder.AddAttribute(91, "ChildContent", (RenderFragment)(iconBuilder => {
                                    iconBuilder.AddContent(92, "iconfont mx-delete");
                                }));
                                rowBuilder.CloseComponent();
                            }
                            rowBuilder.CloseElement();

                            rowBuilder.CloseElement();
                        }));
                        tableBuilder.CloseComponent();
                        tableBuilder.CloseElement();
                    }));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxDrawer>(94);
            builder.AddAttribute(95, "Title", T("RXGroupMembers"));
            // Saving the drawer copies the checked contacts into currentItem through
            // SetRXGroupMemberValue.
            builder.AddAttribute(96, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Func<Task>(SetRXGroupMemberValue)));
            builder.AddAttribute(97, "SaveProps", (Action<ModalButtonProps>)(prop => {
                prop.Color = "primary";
                prop.Depressed = true;
            }));
            builder.AddAttribute(98, "Width", (StringNumber)500);
            builder.AddAttribute(99, "Value", showDrawer);
            // showDrawer is two-way bound, so closing the drawer with its own controls also resets
            // the flag.
            builder.AddAttribute(100, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { showDrawer = value; }));
            builder.AddAttribute(101, "ChildContent", (RenderFragment)(drawerBuilder => {
                drawerBuilder.OpenComponent<Virtualize<CheckBoxListType>>(102);
                drawerBuilder.AddAttribute(103, "Items", RXPeopleList);
                drawerBuilder.AddAttribute(104, "OverscanCount", 50);
                drawerBuilder.AddAttribute(105, "ChildContent", (RenderFragment<CheckBoxListType>)(context => itemBuilder => {
                    itemBuilder.OpenElement(106, "ItemTemplate");
                    itemBuilder.OpenElement(107, "div");
                    itemBuilder.AddAttribute(108, "class", "m-vir-item");
                    itemBuilder.OpenComponent<MxSubheader>(109);
                    itemBuilder.AddAttribute(110, "Style", "overflow:visible");
                    itemBuilder.AddAttribute(111, "ChildContent", (RenderFragment)(headerBuilder => {
                        headerBuilder.OpenComponent<MxCheckbox<bool?>>(112);
                        // Each checkbox writes its Status through ValueChanged and calls
                        // CheckChange with the contact Id, which unticks the box when more than 64
                        // are checked.
                        headerBuilder.AddAttribute(113, "OnChange", EventCallback.Factory.Create<bool?>(this, new Func<Task>(() => CheckChange(context.Id))));
                        headerBuilder.AddAttribute(114, "Value", context.Status);
                        headerBuilder.AddAttribute(115, "ValueChanged", EventCallback.Factory.Create<bool?>(this, (bool? value) => { context.Status = value; }));
                        headerBuilder.AddAttribute(116, "ValueExpression", (Expression<Func<bool?>>)(() => context.Status));
                        headerBuilder.AddAttribute(117, "LabelContent", (RenderFragment)(labelBuilder => {
                            labelBuilder.AddContent(118, context.Name);
                        }));
                        headerBuilder.CloseComponent();
                    }));
                    itemBuilder.CloseComponent();
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                }));
                drawerBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxModal>(120);
            builder.AddAttribute(121, "Title", T("Error"));
            builder.AddAttribute(122, "Persistent", true);
            // The modal either downloads the failed import with its error messages
            // (OnDownErrorList) or dismisses it (OnCancel).
            builder.AddAttribute(123, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(OnDownErrorList)));
            builder.AddAttribute(124, "CancelText", T("Cancel"));
            builder.AddAttribute(125, "SaveText", T("Download"));
            builder.AddAttribute(126, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(OnCancel)));
            builder.AddAttribute(127, "MaxWidth", (StringNumber)400);
            builder.AddAttribute(128, "Value", dialog);
            builder.AddAttribute(129, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { dialog = value; }));
            builder.AddAttribute(130, "ChildContent", (RenderFragment)(modalBuilder => {
                modalBuilder.AddContent(131, T("ImportErrorMsg"));
            }));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(133);
            // Captures the ProgressDlg instance so OnExport and OnImport can show and update it.
            builder.AddComponentReferenceCapture(134, value => {
                progressDlg = (ProgressDlg)value;
            });
            builder.CloseComponent();
        }

        /// <summary>
        /// Loads the stored groups. When the stored value is not a List&lt;NR40_RxGroups&gt;, it
        /// uses a single default group with sheet index 0 instead. It then builds the contact
        /// picker and recomputes each group's display number and member count.
        /// </summary>
        protected override Task OnInitializedAsync() {
            var result = NR40Cps.NR40_Table["NR40_RxGroupsList"] as List<NR40_RxGroups>;
            if (result != null) {
                List_Model = result;
            } else {
                List_Model = new List<NR40_RxGroups>() {
                    new NR40_RxGroups{
                        Alias = @T("RXGroupList")+ " 1" ,
                        RXPeopleCount = 0,
                        RxGroupsSheetIndex = 0,
                    }
                };
            }
            // GetCallList must run first, because the member counts below are checked against
            // RXPeopleList.
            GetCallList();
            List_Model.ForEach(l => {
                l.Index = (l.RxGroupsSheetIndex + 1).ToString();
                // Counts only stored Ids that still match a call-type-0 contact, so stale Ids are
                // ignored. For example, stored Ids [1, 5, 9] with contacts 1 and 9 present give a
                // count of 2; a null list or an empty picker gives 0.
                l.RXPeopleCount = (RXPeopleList != null && RXPeopleList.Count > 0 && l.RXPeopleList != null && l.RXPeopleList.Any((m) => {
                    return RXPeopleList.Any((k) => k.Id.Equals(m));
                })) ? l.RXPeopleList.Count((l) => RXPeopleList.Any((k) => k.Id.Equals(l))) : 0;
            });
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Adds a group with the first free default alias and a sheet index one above the current
        /// maximum. The list is capped at 32 groups, and any exception is swallowed without a
        /// message.
        /// </summary>
        private void OnAdd() {
            try {
                if (List_Model.Count >= 32) {
                    ShowMsgInfo(@T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                string name = @T("RXGroupList");
                int max = 1;
                // Tries suffixes from 1 upward. If "… 1" and "… 2" are taken, the new alias ends
                // in 3; the search stops at 32 even if that alias already exists.
                while (max < 32 && List_Model.Any((l) => {
                    return l.Alias.Equals("" + name + " " + max);
                })) {
                    max++;
                }
                var group = new NR40_RxGroups {
                    Alias = "" + name + " " + max,
                    RXPeopleCount = 0,
                    RxGroupsSheetIndex = (List_Model.Any() ? List_Model.Max((l) => l.RxGroupsSheetIndex) : 0)
                    + 1
                };
                group.Index = (group.RxGroupsSheetIndex + 1).ToString();
                List_Model.Add(group);
                SaveConfig();
                StateHasChanged();
            } catch (Exception) {

            }
        }
        /// <summary>
        /// Clears every checkbox, then ticks the contacts whose Ids the group holds and skips Ids
        /// with no matching contact. This way the drawer starts from this group's selection, not
        /// the previous group's.
        /// </summary>
        private async void EditItem(NR40_RxGroups item) {
            RXPeopleList.ForEach((l) => {
                l.Status = false;
            });
            currentItem = item;
            if (item.RXPeopleList != null) {
                foreach (var callItem in item.RXPeopleList) {
                    if (RXPeopleList.Any(l => l.Id.Equals(callItem))) {
                        RXPeopleList.Find(l => l.Id.Equals(callItem)).Status = true;
                    }
                }
            }
            showDrawer = true;
        }
        /// <summary>
        /// Rebuilds the picker from the contact table, keeping only entries with CallType 0. Each
        /// Id is the contact's position plus one, so Ids can have gaps: contacts of type 0, 1, 0
        /// yield Ids 1 and 3. A table value that is not a contact list leaves the picker empty.
        /// </summary>
        private void GetCallList() {
            var list = NR40Cps.NR40_Table["NR40_DMRContact"] as List<NR40_DMRContact>;
            this.RXPeopleList = new List<CheckBoxListType>();
            if (list != null) {
                for (int i = 0; i < list.Count; i++) {
                    NR40_DMRContact callItem = list[i];
                    if (callItem.CallType == 0) {
                        this.RXPeopleList.Add(new CheckBoxListType() {
                            Id = i + 1,
                            Name = callItem.CallAlias,
                            Status = false,
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Pages RXPeopleList for a virtualize items provider: it returns the requested slice and
        /// reports the full count as the total.
        /// </summary>
        private async ValueTask<ItemsProviderResult<CheckBoxListType>> GetItems(ItemsProviderRequest request) {
            // 获取当前页的数据
            var currentPageData = RXPeopleList.Skip(request.StartIndex).Take(request.Count);
            return new ItemsProviderResult<CheckBoxListType>(currentPageData, RXPeopleList.Count);
        }
        /// <summary>
        /// Removes the group unless it is the only one, then renumbers the rest so sheet indices
        /// run 0..n-1 and display numbers run 1..n. Removing the middle of three leaves indices 0
        /// and 1 with numbers "1" and "2".
        /// </summary>
        private async Task DeleteItem(NR40_RxGroups item) {
            if (List_Model.Count == 1) {
                return;
            }
            List_Model.Remove(item);
            for (int i = 0; i < List_Model.Count; i++) {
                var l = List_Model[i];
                l.RxGroupsSheetIndex = i;
                l.Index = (i + 1).ToString();
            }
            SaveConfig();
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Returns early when the clicked row is already in edit mode. Otherwise it clears the
        /// first row found in edit mode and puts the clicked row into it.
        /// </summary>
        private void DoubleClickRow(NR40_RxGroups item) {
            if (item != null) {
                if (item.IsEdit) {
                    return;
                }
            }
            var nRX_RxGroups = List_Model.FirstOrDefault((l) => l.IsEdit);
            if (nRX_RxGroups != null) {
                nRX_RxGroups.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }
        /// <summary>
        /// Replaces the edited group's members with the Ids of all checked contacts, in picker
        /// order, and sets the count from them; a null Id becomes 0. A failure in that step is
        /// logged and the save still goes ahead, and the snackbar follows SaveConfig's result. With
        /// no currentItem it only reports failure.
        /// </summary>
        private async Task SetRXGroupMemberValue() {
            if (currentItem != null) {
                try {
                    currentItem.RXPeopleList = RXPeopleList.Where(x => x.Status == true).ToList()?.Select(l => l.Id.GetValueOrDefault())?.ToList();
                    if (currentItem.RXPeopleList == null) {
                        currentItem.RXPeopleList = new List<int>();
                    }
                    currentItem.RXPeopleCount = currentItem.RXPeopleList.Count;
                } catch (Exception ex) {
                    LogsUtil.Error(ex.StackTrace ?? "");
                }
                if (SaveConfig()) {
                    await ShowMsgInfo(@T("SaveSuccessfully"), AlertTypes.Success);
                } else {
                    await ShowMsgInfo(@T("SaveFail"), AlertTypes.Error);
                }
            } else {
                await ShowMsgInfo(@T("SaveFail"), AlertTypes.Error);
            }
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Counts the checked entries in RXPeopleList. Above 64, the entry with the given Id is
        /// unticked and an error snackbar is shown; otherwise nothing changes.
        /// </summary>
        private async Task CheckChange(int? id) {
            if (RXPeopleList.Count((x) => x.Status == true) > 64) {
                var item = RXPeopleList.FirstOrDefault((x) => x.Id == id);
                if (item != null) {
                    item.Status = false;
                }
                await ShowMsgInfo(@T("ChannelCountIsLessThan64"), AlertTypes.Error);
            }
            await Task.CompletedTask;
        }
        /// <summary>
        /// Writes List_Model back by removing and re-adding the key, so the table holds the current
        /// list object even after an import has swapped it. Returns false and logs when either call
        /// throws.
        /// </summary>
        private bool SaveConfig() {
            try {
                NR40Cps.NR40_Table.Remove("NR40_RxGroupsList");
                NR40Cps.NR40_Table.Add("NR40_RxGroupsList", List_Model);
                return true;
            } catch (Exception e) {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }
        private Task ShowMsgInfo(string content, AlertTypes type) {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// The alias is measured in bytes of the encoding from CommUtil.GetGB2312Encoding, not in
        /// characters. Above 16 bytes it is passed to CommUtil.SubstringByBytes with a limit of 16.
        /// </summary>
        public void ValidateAlias(NR40_RxGroups item) {
            if (CommUtil.GetGB2312Encoding().GetByteCount(item.Alias) > 16) {
                item.Alias = CommUtil.SubstringByBytes(item.Alias, 16);
            }
        }
        /// <summary>
        /// Asks for a save path with a timestamped default name and returns silently when no path
        /// comes back. Otherwise it shows the progress dialog at 0, runs ExportData off the UI
        /// thread, then confirms and closes the dialog. Errors are logged and reported in an error
        /// snackbar.
        /// </summary>
        public async void OnExport() {
            try {
                string defaultFilename = $"RxGroups_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                var result = await FileService.SaveCsvFile(defaultFilename);
                var selectedFile = result;
                if (string.IsNullOrEmpty(selectedFile)) {
                    return;
                }
                progressDlg.ProgressTip = @T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;
                await Task.Run(async () => {
                    await ExportData(selectedFile);
                });
                await ShowMsgInfo(@T("CSVDownloadSuccess"), AlertTypes.Success);
                progressDlg.Close();
            } catch (Exception ex) {
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(@T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Refreshes each group's display number from its position and flattens its members into
        /// RXPeopleListMember as contact names joined by "|". For example, Ids [1, 3] for contacts
        /// A and C give "A|C". Ids without a contact are dropped, and a group with no matches gets
        /// an empty string.
        /// </summary>
        private async Task ExportData(string selectedFile) {
            for (int i = 0; i < List_Model.Count; i++) {
                var model = List_Model[i];
                model.Index = (i + 1).ToString();
                var memberList = RXPeopleList.Any((l) => model.RXPeopleList != null && model.RXPeopleList.Any((x) => x.Equals(l.Id))) ? RXPeopleList.FindAll(l => model.RXPeopleList.Any((x) => x.Equals(l.Id))) : new List<CheckBoxListType>();
                model.RXPeopleListMember = string.Join("|", memberList.Select((l) => l.Name));
            }
            // RxGroupsMap.csvModel is shared across calls, so headers are re-translated and the
            // Error column is switched off before each export; OnDownErrorList switches it back
            // on.
            RxGroupsMap.csvModel.ForEach((l) => {
                l.ExportName = T(l.Name);
            });
            if (RxGroupsMap.csvModel.Any((l) => l.Name.Equals("Error"))) {
                RxGroupsMap.csvModel.Find((l) => l.Name.Equals("Error")).IsExport = false;
            }
            // Overwrites the file in the same encoding that ValidateAlias measures against: a
            // header row first, then one record per group.
            using (StreamWriter fileStream = new StreamWriter(selectedFile, false, encoding: CommUtil.GetGB2312Encoding())) {
                using var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, leaveOpen: false);
                csv.Context.RegisterClassMap<RxGroupsMap>();
                csv.WriteHeader<NR40_RxGroups>();
                await csv.NextRecordAsync();
                int processedRecords = 0;
                int totalRecords = List_Model.Count;
                foreach (var p in List_Model) {
                    csv.WriteRecord(p);
                    await csv.NextRecordAsync();
                    processedRecords++;
                    // Progress is the integer percent of rows written, and the dialog only moves
                    // forward. Three groups give 33, 66 and 100; an empty list writes only the
                    // header and never divides.
                    var progress = (processedRecords * 100) / totalRecords;
                    if (progressDlg.CurrentProgress < progress) {
                        progressDlg.SetProgress(progress);

                    }
                }
            }
        }
        /// <summary>
        /// Asks for a CSV path and returns when none is chosen. Otherwise it shows the progress
        /// dialog and runs ImportData in the background; ImportData closes the dialog on each of
        /// its own exits.
        /// </summary>
        public async void OnImport() {
            try {
                string result = await FileService.SelectCSVFile();
                var file = result;

                if (string.IsNullOrEmpty(file)) {
                    return;
                }
                progressDlg.ProgressTip = @T("Importing");
                progressDlg.ShowDlg();
                await Task.Run(async () => {
                    await ImportData(file);
                });
            } catch (Exception ex) {
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(@T("导入失败"), AlertTypes.Success);
            }
        }

        /// <summary>
        /// Parses the file with the shared column map, trims each row's alias and resolves member
        /// names to contact Ids. The parsed groups replace List_Model only when every name
        /// resolves; otherwise the rows keep an ErrorMsg and the error modal opens.
        /// </summary>
        private async Task ImportData(string file) {

            // Prepares the shared column map the same way ExportData does, with the Error column
            // switched off.
            RxGroupsMap.csvModel.ForEach(l => {
                l.ExportName = T(l.Name);
            });
            if (RxGroupsMap.csvModel.Any((l) => l.Name.Equals("Error"))) {
                RxGroupsMap.csvModel.Find((l) => l.Name.Equals("Error")).IsExport = false;
            }
            this.ImportRXGroupList = new List<NR40_RxGroups>();
            try {
                CSVHelper cSVHelper = new CSVHelper();
                // A parse error closes the progress dialog, shows the translated exception message
                // and stops before any group is touched.
                this.ImportRXGroupList = cSVHelper.GetCsvFileData<NR40_RxGroups, RxGroupsMap>(file, RxGroupsMap.csvModel, 250, encoding: CommUtil.GetGB2312Encoding());
            } catch (Exception ex) {
                progressDlg.Close();
                await ShowMsgInfo(T(ex.Message), AlertTypes.Error);
                return;
            }
            var count = 1;
            var status = true;
            int total = ImportRXGroupList.Count;
            foreach (var item in ImportRXGroupList) {
                if (count >= 250) {
                    break;
                }
                item.RxGroupsSheetIndex = count;
                item.Index = (count + 1).ToString();
                // Aliases are cut to 16 bytes with the same helper ValidateAlias uses, so imported
                // names obey the editing limit.
                item.Alias = CommUtil.SubstringByBytes(item.Alias, 16);
                // With four rows, progress reads 25, 50, 75 and 100 as count advances.
                var progress = (count * 100) / total;
                if (progressDlg.CurrentProgress < progress) {
                    progressDlg.SetProgress(progress);
                }
                count++;
                if (!string.IsNullOrEmpty(item.RXPeopleListMember)) {
                    var memberList = item.RXPeopleListMember.Split("|").ToList();
                    // If any name in the cell has no call-type-0 contact with exactly that name,
                    // the whole import is marked failed and the row's ErrorMsg lists the missing
                    // names. For example, "A|Z" with no contact Z appends "Z".
                    if (memberList.Any((l) => !RXPeopleList.Any((x) => x.Name.Equals(l)))) {
                        status = false;
                        var CallMemList = memberList.FindAll((l) => !RXPeopleList.Any((x) => x.Name.Equals(l)));
                        item.ErrorMsg = T("RxGroup_CallListNotContain_Error") + string.Join("|", CallMemList);
                    } else {
                        // Otherwise the Ids of matching contacts are taken in picker order, not in
                        // cell order, and only the first 64 are kept, the same limit CheckChange
                        // enforces in the drawer.
                        item.RXPeopleList = RXPeopleList.FindAll((l) => memberList.Any((x) => x.Equals(l.Name))).Select(l => (int)l.Id).Take(64).ToList();
                        item.RXPeopleCount = item.RXPeopleList.Count;
                    }
                }
            }
            // On success the imported list becomes List_Model and is saved. InvokeAsync is needed
            // because this code runs on the thread pool via Task.Run.
            if (status) {
                progressDlg.SetProgress(100);
                List_Model = ImportRXGroupList;
                SaveConfig();
                progressDlg.Close();
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            } else {
                progressDlg.Close();
                // On failure List_Model is left as it was, and setting dialog opens the error
                // modal, whose download writes ImportRXGroupList.
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Writes the last import back out with the Error column enabled, so each failed row
        /// carries its ErrorMsg, in the same encoding as export. It closes the modal after a
        /// successful write and reports any exception in an error snackbar.
        /// </summary>
        private async void OnDownErrorList() {
            try {
                // 修改导出MAP错误提示为导出错误
                RxGroupsMap.csvModel.ForEach((l) => {
                    l.ExportName = T(l.Name);
                });
                if (RxGroupsMap.csvModel.Any((l) => l.Name.Equals("Error"))) {
                    RxGroupsMap.csvModel.Find((l) => l.Name.Equals("Error")).IsExport = true;
                }
                string defaultFilename = $"RxGroups_Error_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                var result = await FileService.SaveCsvFile(defaultFilename);
                var selectedFile = result;
                if (!string.IsNullOrEmpty(selectedFile)) {
                    using (StreamWriter fileStream = new StreamWriter(selectedFile, false, encoding: CommUtil.GetGB2312Encoding())) {
                        using (var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false)) {
                            csv.Context.RegisterClassMap<RxGroupsMap>();
                            csv.WriteRecords(this.ImportRXGroupList);
                            await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                            dialog = false;
                            await InvokeAsync(StateHasChanged);
                        }

                    }
                }
            } catch (Exception ex) {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }

        }
        /// <summary>
        /// Closes the error modal without writing anything; the parsed rows stay in
        /// ImportRXGroupList until the next import replaces them.
        /// </summary>
        private void OnCancel() {
            dialog = false;
            StateHasChanged();
        }
    }
}
