/*
 * Lets the user view, edit, add, delete, export and import the NR40 DMR contact list, which is
 * held in the shared CpsHelper.Spec.NR40Cps.NR40_Table under the key "NR40_DMRContact". The page
 * builds its UI by hand in BuildRenderTree: a toolbar, a virtualized table whose rows switch to
 * input controls when clicked, an import-error modal and a progress dialog. Edits change the row
 * objects in place, and the add, delete and input handlers call SaveConfig to put List_Model back
 * into the shared table. Contact IDs are kept unique and within 1 to 16776415, at most one row may
 * use All Call and that row carries 16777215, and text fields are cut to 16 GB2312 bytes. Import
 * and export go through CsvHelper with the ContactMap class map and GB2312 encoding, and run on a
 * background task that reports through ProgressDlg.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Utils;
using System.Drawing;
using System.Globalization;
using System.Linq.Expressions;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Toolbelt.Blazor.HotKeys2;
using ZentaRo.Model.Spec.NR40;
using CpsHelper.Spec;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.NR40.CSVMap.Contact;
using CsvHelper.Configuration;
using CsvHelper;
using System.Linq;
using BlazorComponent;
using Mxl.Web.Global;
using Mxl.Web.Services;

namespace ZentaRo.Pages.NR40.DMRService
{
    [Route("/NR40/ContactInfo")]
    public class ContactInfo : ProComponentBase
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
        /// Row objects shown in the table. When the shared table already holds a list, this is that
        /// same list instance, so in-place edits change it directly and SaveConfig only registers
        /// it again. Each row's DataSheetIndex is 0-based and its Index is the 1-based display
        /// string.
        /// </summary>
        public List<NR40_DMRContact> List_Model { get; set; }

        /// <summary>
        /// Rows read by the last import. They are kept after a failed validation so OnDownErrorList
        /// can write them out with their ErrorMsg text.
        /// </summary>
        public List<NR40_DMRContact>? ImportDMRContactList { get; set; }
        /// <summary>
        /// Call type choices. The ids 0, 1 and 2 are the values stored in NR40_DMRContact.CallType,
        /// and id 2 (the AllCall entry) gets special handling throughout.
        /// </summary>
        public List<ComBoboxType> CallTypeList { get; set; }

        /// <summary>
        /// Bound two-way to the import-error modal's Value. ImportData sets it to true on a failed
        /// validation, and OnDownErrorList or OnCancel clear it.
        /// </summary>
        private bool dialog { get; set; }

        private ProgressDlg progressDlg { get; set; }
        private bool progDlg { get; set; }

        /// <summary>
        /// Passed to ProgressDlg as a parameter; export and import set the tip on the captured
        /// dialog instance instead.
        /// </summary>
        public string ProgressTip { set; get; }

        public double Progress { get; set; }

        /// <summary>
        /// Stays true until FormatterData has filled the display fields. While it is true, the
        /// table body shows a loading image instead of rows.
        /// </summary>
        private bool IsLoading { get; set; }

        private const string CellStyle = "padding: 0 3px;max-width:120px;min-width:100px;";
        private const string InputStyle = "max-width:120px;min-width:100px;";

        /// <summary>
        /// Builds the page by hand: a card with the toolbar and the table, the import-error modal
        /// bound to dialog, and the progress dialog. Sequence numbers are fixed per call site so
        /// the renderer can diff frames, and each nested fragment starts its own numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardTitle>(0);
                cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    AddToolButton(titleBuilder, 0, "margin-top:10px", "Add", OnAdd);
                    AddToolButton(titleBuilder, 1, "margin-top:10px;margin-left:20px", "导出", OnExport);
                    AddToolButton(titleBuilder, 2, "margin-top:10px;margin-left:20px", "导入", OnImport);
                }));
                cardBuilder.CloseComponent();
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)BuildTable);
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxModal>(2);
            builder.AddComponentParameter(3, "Title", T("Error"));
            builder.AddComponentParameter(4, "Persistent", true);
            builder.AddComponentParameter(5, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddComponentParameter(6, "CancelText", T("Cancel"));
            builder.AddComponentParameter(7, "SaveText", T("Download"));
            builder.AddComponentParameter(8, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddComponentParameter(9, "MaxWidth", (StringNumber)400);
            builder.AddComponentParameter(10, "Value", dialog);
            // Two-way binding: when the modal closes itself, it writes the new state back into
            // dialog.
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<bool>(this, (Action<bool>)(value => dialog = value)));
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(modalBuilder => modalBuilder.AddContent(0, T("ImportErrorMsg"))));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(13);
            builder.AddComponentParameter(14, "ProgressTip", ProgressTip);
            // Stores the ProgressDlg instance once it is rendered. OnExport, OnImport and the
            // import and export methods call this instance directly.
            builder.AddComponentReferenceCapture(15, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one primary button whose text is T(textKey). The region lets the caller give each
        /// button a single sequence number while the frames inside reuse 0 to 4 without clashing.
        /// </summary>
        private void AddToolButton(RenderTreeBuilder builder, int sequence, string style, string textKey, Action onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxButton>(0);
            builder.AddComponentParameter(1, "Style", style);
            builder.AddComponentParameter(2, "Color", "primary");
            builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, T(textKey))));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the table: a fixed header row, then a body that is either the loading
        /// placeholder or a Virtualize over List_Model, so only the visible rows plus the overscan
        /// are built.
        /// </summary>
        private void BuildTable(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MsTable>(0);
            builder.AddComponentParameter(1, "FixedHeader", true);
            builder.AddComponentParameter(2, "Class", "cpstable1");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(tableBuilder =>
            {
                tableBuilder.OpenElement(0, "thead");
                tableBuilder.OpenElement(1, "tr");
                AddHeaderCell(tableBuilder, 2, " text-start m-data-table__column--fixed-left first-fixed-column ", "width: 80px;min-width: 60px;left: 0px;padding: 0 3px", "Index");
                AddHeaderCell(tableBuilder, 3, "text-left", "padding: 0 3px;", "CallPeopleAlias");
                AddHeaderCell(tableBuilder, 4, "text-left", "padding: 0 3px;", "CallType");
                AddHeaderCell(tableBuilder, 5, "text-left", "padding: 0 3px;", "CallID");
                AddHeaderCell(tableBuilder, 6, "text-left", "padding: 0 3px;", "City");
                AddHeaderCell(tableBuilder, 7, "text-left", "padding: 0 3px;", "中继号");
                AddHeaderCell(tableBuilder, 8, "text-left", "padding: 0 3px;", "State/Prov");
                AddHeaderCell(tableBuilder, 9, "text-left", "padding: 0 3px;", "Country");
                AddHeaderCell(tableBuilder, 10, "text-left", "padding: 0 3px;", "Remarks");
                // The first and last columns carry the fixed-left and fixed-right column classes
                // with matching left and right offsets; the cells built in BuildRow repeat them.
                AddHeaderCell(tableBuilder, 11, "text-center m-data-table__column--fixed-right first-fixed-column", "width: 100px;min-width: 100px;right: 0px;padding: 0 3px", "Operation");
                tableBuilder.CloseElement();
                tableBuilder.CloseElement();

                tableBuilder.OpenElement(12, "tbody");
                if (IsLoading)
                {
                    // Loading placeholder shown while IsLoading is true.
                    tableBuilder.AddMarkupContent(13, "<tr><td colspan=\"10\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
                }
                else
                {
                    tableBuilder.OpenComponent<Virtualize<NR40_DMRContact>>(14);
                    tableBuilder.AddComponentParameter(15, "Items", List_Model);
                    tableBuilder.AddComponentParameter(16, "ItemSize", 10f);
                    tableBuilder.AddComponentParameter(17, "OverscanCount", 10);
                    // A "tr" spacer makes the placeholders that Virtualize puts above and below
                    // the visible rows into table rows, which a tbody accepts.
                    tableBuilder.AddComponentParameter(18, "SpacerElement", "tr");
                    tableBuilder.AddComponentParameter(19, "ChildContent", (RenderFragment<NR40_DMRContact>)(context => rowBuilder => BuildRow(rowBuilder, context)));
                    tableBuilder.CloseComponent();
                }
                tableBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one th element in its own region, as AddToolButton does, with T(titleKey) as its
        /// text.
        /// </summary>
        private void AddHeaderCell(RenderTreeBuilder builder, int sequence, string cssClass, string style, string titleKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "th");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "style", style);
            builder.AddContent(3, T(titleKey));
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one contact row. In read mode it shows the stored display strings (CallTypeName,
        /// ContactIDStr and the text fields). When the row's IsEdit is set, the same cells become a
        /// select and inputs bound straight to the row object. A click anywhere on the row calls
        /// DoubleClickRow, which puts this row into edit mode.
        /// </summary>
        private void BuildRow(RenderTreeBuilder builder, NR40_DMRContact context)
        {
            builder.OpenElement(0, "tr");
            builder.AddAttribute(1, "id", "row-" + context.DataSheetIndex.ToString());
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
            // Keying on DataSheetIndex lets the diff match rows by identity rather than by
            // position. DeleteItem renumbers these indexes, so the rows after a removed one get
            // new keys.
            builder.SetKey(context.DataSheetIndex);

            builder.OpenElement(3, "td");
            builder.AddAttribute(4, "class", "text-start m-data-table__column--fixed-left first-fixed-column ");
            builder.AddAttribute(5, "style", "left: 0px;padding: 0 3px;");
            builder.AddContent(6, context.Index);
            builder.CloseElement();

            // The alias column uses aliasIndex 0 and a wider input than the other text columns.
            AddTextCell(builder, 7, context, () => context.CallAlias, value => context.CallAlias = value, () => context.CallAlias, 0, "max-width:150px;min-width:100px;");

            builder.OpenElement(8, "td");
            builder.AddAttribute(9, "style", CellStyle);
            // In read mode the cell shows CallTypeName, which FormatterData, OnAdd and
            // ComBoboxTypeOnChange keep in step with CallType.
            if (!context.IsEdit)
            {
                builder.AddContent(10, context.CallTypeName);
            }
            else
            {
                builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(11);
                builder.AddComponentParameter(12, "Items", (IList<ComBoboxType>)CallTypeList);
                builder.AddComponentParameter(13, "Outlined", true);
                builder.AddComponentParameter(14, "Style", InputStyle);
                builder.AddComponentParameter(15, "Label", "");
                builder.AddComponentParameter(16, "ItemText", (Func<ComBoboxType, string>)(r => T(r.Name)));
                builder.AddComponentParameter(17, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
                // OnChange runs ComBoboxTypeOnChange, which expects CallType to already hold the
                // id written by ValueChanged.
                builder.AddComponentParameter(18, "OnChange", EventCallback.Factory.Create<int?>(this, () => ComBoboxTypeOnChange(context)));
                builder.AddComponentParameter(19, "Value", context.CallType);
                builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<int?>(this, (Action<int?>)(value => context.CallType = value)));
                builder.AddComponentParameter(21, "ValueExpression", (Expression<Func<int?>>)(() => context.CallType));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(22, "td");
            builder.AddAttribute(23, "style", CellStyle);
            if (!context.IsEdit)
            {
                builder.AddContent(24, context.ContactIDStr);
            }
            else
            {
                builder.OpenComponent<MxInput<int?>>(25);
                // OnInput clamps the number while it is typed, and OnBlur settles empty or
                // duplicate IDs. Only the blur handler refreshes ContactIDStr.
                builder.AddComponentParameter(26, "OnInput", EventCallback.Factory.Create<int?>(this, () => ValidateNumber(context)));
                builder.AddComponentParameter(27, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, () => ValidateContactID(context)));
                // Gives the number field a range of 1 to 16776415 with step 1, the same ceiling
                // the validators enforce.
                builder.AddComponentParameter(28, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
                {
                    prop.Min = 1;
                    prop.Step = 1;
                    prop.Max = 16776415;
                }));
                builder.AddComponentParameter(29, "Label", "");
                builder.AddComponentParameter(30, "Type", "number");
                builder.AddComponentParameter(31, "Dense", true);
                builder.AddComponentParameter(32, "SingleLine", true);
                builder.AddComponentParameter(33, "Outlined", true);
                builder.AddComponentParameter(34, "Style", InputStyle);
                // ComBoboxTypeOnChange fixes the ID of an All Call row at 16777215, so the input
                // is disabled for CallType 2.
                builder.AddComponentParameter(35, "Disabled", context.CallType == 2);
                builder.AddComponentParameter(36, "Value", context.ContactID);
                builder.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<int?>(this, (Action<int?>)(value => context.ContactID = value)));
                builder.AddComponentParameter(38, "ValueExpression", (Expression<Func<int?>>)(() => context.ContactID));
                builder.CloseComponent();
            }
            builder.CloseElement();

            AddTextCell(builder, 39, context, () => context.CityAlias, value => context.CityAlias = value, () => context.CityAlias, 1, InputStyle);
            AddTextCell(builder, 40, context, () => context.CallSign, value => context.CallSign = value, () => context.CallSign, 2, InputStyle);
            AddTextCell(builder, 41, context, () => context.ProvStateAlias, value => context.ProvStateAlias = value, () => context.ProvStateAlias, 3, InputStyle);
            AddTextCell(builder, 42, context, () => context.CountryAlias, value => context.CountryAlias = value, () => context.CountryAlias, 4, InputStyle);
            AddTextCell(builder, 43, context, () => context.Remarks, value => context.Remarks = value, () => context.Remarks, 5, InputStyle);

            builder.OpenElement(44, "td");
            builder.AddAttribute(45, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
            builder.AddAttribute(46, "style", "right: 0px;padding: 0 3px;");
            // Row 0 gets no delete icon, so the first row can't be removed from the table.
            // DeleteItem also refuses to remove the last remaining row.
            if (context.DataSheetIndex > 0)
            {
                builder.OpenComponent<MxIcon>(47);
                builder.AddComponentParameter(48, "Small", true);
                builder.AddComponentParameter(49, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                builder.AddAttribute(50, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(0, "iconfont mx-delete")));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Renders one text-column cell: plain text in read mode, otherwise a string input bound
        /// through getValue, setValue and valueExpression. aliasIndex tells ValidateAlias which
        /// property to cut: 0 alias, 1 city, 2 call sign, 3 state or province, 4 country, 5
        /// remarks.
        /// </summary>
        private void AddTextCell(RenderTreeBuilder builder, int sequence, NR40_DMRContact context, Func<string> getValue, Action<string> setValue, Expression<Func<string>> valueExpression, int aliasIndex, string inputStyle)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "style", CellStyle);
            if (!context.IsEdit)
            {
                builder.AddContent(2, getValue());
            }
            else
            {
                builder.OpenComponent<MxInput<string>>(3);
                builder.AddComponentParameter(4, "Label", "");
                // getValue() runs when the input event fires, so ValidateAlias reads the field as
                // it is at that moment, not as it was at render time.
                builder.AddComponentParameter(5, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context, getValue(), aliasIndex)));
                builder.AddComponentParameter(6, "Type", "string");
                builder.AddComponentParameter(7, "Dense", true);
                builder.AddComponentParameter(8, "SingleLine", true);
                builder.AddComponentParameter(9, "Outlined", true);
                builder.AddComponentParameter(10, "Style", inputStyle);
                builder.AddComponentParameter(11, "Value", getValue());
                builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                builder.AddComponentParameter(13, "ValueExpression", valueExpression);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Takes the list from the shared table or, when none is there, starts with one default
        /// contact at DataSheetIndex 0, then builds CallTypeList. FormatterData fills the display
        /// fields later, so IsLoading is set here to hide the rows until then.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            IsLoading = true;
            // The as cast gives null if the entry holds another type, and the code then falls back
            // to the default one-row list.
            var tempList = (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_DMRContact"] as List<NR40_DMRContact>);
            if (tempList != null)
            {
                List_Model = tempList;
            }
            else
            {
                // The fallback row has no ContactID, so FormatterData shows it with an empty ID
                // string.
                List_Model = new List<NR40_DMRContact>() { new NR40_DMRContact() { CallAlias = T("Contact") + " 0", CallType = 0, DataSheetIndex = 0 } };
            }
            CallTypeList = new List<ComBoboxType>(){
                new () { Name = T("GroupCall"), Id = 0 },
                new () { Name = T("PrivateCall"), Id = 1 },
                new () { Name = T("AllCall"), Id = 2 },
            };

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// On the first render only, starts FormatterData on a thread-pool task without awaiting
        /// it, so the page keeps its loading state while the fields are computed.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                Task.Run(() => { FormatterData(); });


            }
        }

        /// <summary>
        /// Fills the display-only fields of every row: Index as the 1-based position, CallTypeName
        /// from CallTypeList, and ContactIDStr (empty when ContactID is null). It then clears
        /// IsLoading and re-renders through InvokeAsync, which is needed because this method runs
        /// off the renderer's thread.
        /// </summary>
        private async void FormatterData()
        {
            for (int i = 0; i < List_Model.Count; i++)
            {
                NR40_DMRContact model = List_Model[i];
                model.Index = (i + 1).ToString();
                // For example, a row with CallType 1 gets the Name of the PrivateCall entry, while
                // a null or unknown CallType such as 5 gets an empty string.
                model.CallTypeName = model.CallType != null && CallTypeList.Any(l => l.Id.Equals(model.CallType)) ? CallTypeList.First(l => l.Id.Equals(model.CallType)).Name : "";
                model.ContactIDStr = model.ContactID == null ? "" : model.ContactID.ToString();
            }
            IsLoading = false;
            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// Appends a new contact with the first unused "Contact n" alias, the lowest unused ID,
        /// Group Call type (0) and the next DataSheetIndex, then saves and re-renders. Exceptions
        /// are only logged with their stack trace.
        /// </summary>
        private void OnAdd()
        {
            try
            {
                // 64 rows is the limit for the list.
                if (List_Model.Count >= 64)
                {
                    ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                var contactName = T("Contact");
                var index = 1;
                // For example, with "Contact 1" and "Contact 2" present, index ends at 3. The
                // search stops at 64 even if that alias is already taken.
                while (index < 64 && List_Model.Any(l => l.CallAlias.Equals($"{contactName} {index}")))
                {
                    index++;
                }
                var contactID = 1;
                // Finds the lowest positive ID that no row holds, such as 3 when 1 and 2 are used,
                // capped at 16776415.
                while (contactID < 16776415 && List_Model.Any(l => l.ContactID.Equals(contactID)))
                {
                    contactID++;
                }

                // The new DataSheetIndex is the current maximum plus 1. For example, with indexes
                // 0 to 4 the new row gets 5 and Index "6". The first contact of an empty list gets
                // 0.
                NR40_DMRContact item = new NR40_DMRContact() { CallAlias = $"{contactName} {index}", ContactID = contactID, ContactIDStr = contactID.ToString(), CallType = 0, DataSheetIndex = (List_Model.Max(l => (int?)l.DataSheetIndex) ?? -1) + 1 };
                // Index is DataSheetIndex + 1, the same numbering that FormatterData and
                // DeleteItem use.
                item.Index = (item.DataSheetIndex + 1).ToString();
                item.CallTypeName = item.CallType != null && CallTypeList != null && CallTypeList.Any(l => l.Id.Equals(item.CallType)) ? CallTypeList.First(l => l.Id.Equals(item.CallType)).Name : "";

                List_Model.Add(item);
                SaveConfig();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.StackTrace ?? "");
            }
        }

        /// <summary>
        /// Removes the row unless it is the only one, then renumbers all remaining rows so
        /// DataSheetIndex runs 0..n-1 and Index runs 1..n without gaps. For example, deleting
        /// DataSheetIndex 2 from rows 0 to 4 leaves rows 0 to 3, and the former row 3 becomes 2
        /// with Index "3". The list is saved before the re-render.
        /// </summary>
        private async Task DeleteItem(NR40_DMRContact item)
        {
            if (List_Model.Count == 1)
                return;
            List_Model.Remove(item);
            for (int i = 0; i < List_Model.Count; i++)
            {
                var model = List_Model[i];
                model.DataSheetIndex = i;
                model.Index = (i + 1).ToString();
            }
            SaveConfig();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Puts the clicked row into edit mode and takes any other row out of it, so at most one
        /// row shows inputs at a time. Clicking a row that is already in edit mode does nothing. It
        /// is wired to the row's onclick handler.
        /// </summary>
        private void DoubleClickRow(NR40_DMRContact item)
        {
            if (item != null && item.IsEdit)
            {
                return;
            }
            var model = List_Model.FirstOrDefault(l => l.IsEdit);
            if (model != null)
            {
                model.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Runs after a call type is picked. It takes item.CallType as the new choice and
        /// item.CallTypeName as still naming the previous one, since the name is only updated
        /// further down. Only one row may be All Call; otherwise the handler moves the ID onto or
        /// off the reserved All Call value 16777215 (2^24 - 1).
        /// </summary>
        private async void ComBoboxTypeOnChange(NR40_DMRContact item)
        {
            if (item.CallType != null && item.CallType == 2)
            {
                // The count includes this row, so more than one means another row already uses All
                // Call. The type then rolls back to the id whose Name matches the old
                // CallTypeName, or else to the first list entry, and an error is shown.
                if (List_Model.Count(l => l.CallType == 2) > 1)
                {
                    if (CallTypeList != null && CallTypeList.Any(l => l.Name.Equals(item.CallTypeName)))
                    {
                        item.CallType = CallTypeList.Find(l => l.Name.Equals(item.CallTypeName)).Id;
                    }
                    else if (CallTypeList != null && CallTypeList.Count > 0)
                    {
                        item.CallType = CallTypeList.First().Id;
                        item.CallTypeName = CallTypeList.First().Name;
                    }
                    else
                    {
                        item.CallType = 0;
                        item.CallTypeName = "";
                    }
                    await ShowMsgInfo(T("AllCallTypeError"), AlertTypes.Error);
                    return;
                }
            }
            if (item.CallType != null && item.CallType == 2)
            {
                // All Call rows get 16777215. This is above the 16776415 ceiling that other rows
                // may use, so it can't clash with them.
                item.ContactID = 16777215;
                item.ContactIDStr = "16777215";
            }
            if (item.CallType != null && CallTypeList.Any(l => l.Id.Equals(item.CallType)))
            {
                item.CallTypeName = CallTypeList.First(l => l.Id.Equals(item.CallType)).Name;
            }
            // Leaving All Call frees the reserved ID. The row takes the highest unused ID counting
            // down from 16776415, for example 16776414 if 16776415 is already taken.
            if (item.CallType != 2 && item.ContactID == 16777215)
            {
                var callID = 16776415;
                while (callID > 0 && List_Model.Any(l => l.ContactID != null && l.ContactID.Equals(callID)))
                {
                    callID--;
                }
                item.ContactID = callID;
                item.ContactIDStr = callID.ToString();
            }
        }
        /// <summary>
        /// Called on each keystroke in a text cell with that field's current value. When the value
        /// needs more than 16 bytes in GB2312, the field chosen by i is cut by
        /// CommUtil.SubstringByBytes with a 16-byte limit. GB2312 uses two bytes per Chinese
        /// character and one per ASCII character, so 9 Chinese characters (18 bytes) get cut while
        /// 16 Latin letters pass. SaveConfig runs even when nothing was cut.
        /// </summary>
        public void ValidateAlias(NR40_DMRContact item, string str, int i)
        {
            if (CommUtil.GetGB2312Encoding().GetByteCount(str) > 16)
            {
                switch (i)
                {
                    case 0:
                        item.CallAlias = CommUtil.SubstringByBytes(str, 16);
                        break;
                    case 1:
                        item.CityAlias = CommUtil.SubstringByBytes(str, 16);
                        break;
                    case 2:
                        item.CallSign = CommUtil.SubstringByBytes(str, 16);
                        break;
                    case 3:
                        item.ProvStateAlias = CommUtil.SubstringByBytes(str, 16);
                        break;
                    case 4:
                        item.CountryAlias = CommUtil.SubstringByBytes(str, 16);
                        break;
                    case 5:
                        item.Remarks = CommUtil.SubstringByBytes(str, 16);
                        break;
                }
            }
            SaveConfig();
        }
        /// <summary>
        /// Runs when the ID input loses focus. An empty ID gets the lowest unused positive ID.
        /// Otherwise, a non-All-Call row holding 16777215 is pulled down to 16776415, and an ID
        /// shared with another row is replaced by the lowest free one, with an error message.
        /// ContactIDStr is then brought in line with ContactID for read mode.
        /// </summary>
        private async void ValidateContactID(NR40_DMRContact item)
        {
            if (item.ContactID == null)
            {
                var callID = 1;
                while (callID < 16776415 && List_Model.Any(l => l.ContactID.HasValue && l.ContactID.Equals(callID)))
                {
                    callID++;
                }
                item.ContactID = callID;
                item.ContactIDStr = callID.ToString();
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                if (item.CallType != 2 && item.ContactID == 16777215)
                {
                    // For example, a Private Call row entered as 16777215 becomes 16776415.
                    item.ContactID = 16776415;
                }
                // The count includes this row, so more than one means a duplicate. The search
                // below also treats this row's own value as taken: with rows on 1 and 2 and this
                // row also on 2, this row gets 3.
                if (List_Model == null || List_Model.Count(l => l.ContactID.HasValue && l.ContactID.Equals(item.ContactID)) > 1)
                {
                    var contactId = 1;
                    while (contactId < 16776415 && List_Model.Any(l => l.ContactID != null && l.ContactID.HasValue && l.ContactID == contactId))
                    {
                        contactId++;
                    }
                    item.ContactID = contactId;
                    await ShowMsgInfo(T("CallID") + " " + T("MustBeUnique"), AlertTypes.Error);
                }
                item.ContactIDStr = item.ContactID.ToString();
                await InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Clamps the ID while it is typed: a value below 1 becomes 1, more than 8 digits keeps the
        /// first 8 (123456789 becomes 12345678), and otherwise anything above 16776415 becomes
        /// 16776415. A null ID returns without saving. It leaves ContactIDStr alone, since
        /// ValidateContactID updates it on blur.
        /// </summary>
        public void ValidateNumber(NR40_DMRContact item)
        {
            if (item.ContactID == null)
                return;
            if (item.ContactID < 1)
            {
                item.ContactID = 1;
            }
            var str = item.ContactID.ToString();
            if (str.Length > 8)
            {
                item.ContactID = Convert.ToInt32(str.Substring(0, 8));
            }
            else if (item.ContactID > 16776415)
            {
                item.ContactID = 16776415;
            }
            SaveConfig();
        }
        /// <summary>
        /// Replaces the "NR40_DMRContact" entry in the shared NR40_Table with List_Model, removing
        /// the old entry before adding the new one. Returns false and logs when either call throws;
        /// the callers here ignore the result.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_DMRContact");
                CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_DMRContact", List_Model);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Queues a snackbar of the given alert type through PopupService. Async callers await the
        /// task, and the synchronous ones discard it.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// Asks for a target file named with the current time; an empty path means the dialog was
        /// dismissed, and nothing happens. Otherwise it shows the progress dialog, writes the file
        /// on a background task through ExportData, and reports success or failure, closing the
        /// dialog on both paths.
        /// </summary>
        private async void OnExport()
        {
            try
            {
                var selectedFile = await FileService.SaveCsvFile("Contact_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv");
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;

                await Task.Run(async () =>
                {
                    await ExportData(selectedFile);
                });
                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                progressDlg.Close();
            }
            catch (System.Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Writes List_Model as a GB2312 CSV with the ContactMap mapping: a header row, then one
        /// record per row. Each column's ExportName is first set from T(Name), and the Error column
        /// is switched off, because ContactMap.ContactList is static state that OnDownErrorList
        /// switches back on.
        /// </summary>
        private async Task ExportData(string selectedFile)
        {
            ContactMap.ContactList.ForEach(l => l.ExportName = T(l.Name));
            if (ContactMap.ContactList.Any(l => l.Name.Equals("Error")))
            {
                ContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }

            using (var fileStream = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
            {
                var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);
                csv.Context.RegisterClassMap<ContactMap>();
                csv.WriteHeader<NR40_DMRContact>();
                await csv.NextRecordAsync();
                var processedRecords = 0;
                var totalRecords = List_Model.Count;
                foreach (var item in List_Model)
                {
                    csv.WriteRecord(item);
                    await csv.NextRecordAsync();
                    processedRecords++;
                    // Integer percentage of rows written; for example, 3 of 8 rows gives 300 / 8 =
                    // 37. The dialog is only ever moved forward.
                    var progress = (processedRecords * 100) / totalRecords;
                    if (progressDlg.CurrentProgress < progress)
                    {
                        progressDlg.SetProgress(progress);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a CSV file, does nothing when the choice is empty, and otherwise runs
        /// ImportData on a background task behind the progress dialog. Read errors inside
        /// ImportData are reported there; anything else that throws is logged and shown as an
        /// import failure.
        /// </summary>
        private async void OnImport()
        {
            try
            {
                var file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file))
                {
                    return;
                }
                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();
                await Task.Run(async () =>
                {
                    await ImportData(file);
                });
                progressDlg.Close();
            }
            catch (System.Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T($"导入失败"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Reads contacts from a GB2312 CSV, checks them, and replaces List_Model only if every
        /// check passes; otherwise the current list is left untouched. Each row's ErrorMsg collects
        /// that row's problems, and on failure the modal opens so the user can download the rows.
        /// </summary>
        private async Task ImportData(string file)
        {
            ContactMap.ContactList.ForEach(l => l.ExportName = T(l.Name));
            if (ContactMap.ContactList.Any(l => l.Name.Equals("Error")))
            {
                ContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            ImportDMRContactList = new List<NR40_DMRContact>();
            try
            {
                CSVHelper csvHelper = new CSVHelper();
                // GetCsvFileData receives the column list, 64 and the GB2312 encoding. If it
                // throws, its message is shown and the method stops before any check.
                ImportDMRContactList = csvHelper.GetCsvFileData<NR40_DMRContact, ContactMap>(file, ContactMap.ContactList, 64, CommUtil.GetGB2312Encoding());
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                await ShowMsgInfo(T(ex.Message), AlertTypes.Error);
                return;
            }
            var index = 0;
            bool validateSeccess = true;
            var totalCount = ImportDMRContactList.Count;
            // Rows that share an alias, and below them rows that share an ID string, are marked
            // before the per-row pass. The comparison uses the raw CSV text, so 7 and 07 count as
            // different IDs.
            foreach (var l in ImportDMRContactList.GroupBy(l => l.CallAlias).Where(l => l.Count() > 1))
            {
                foreach (var t in l)
                {
                    t.ErrorMsg = $";{T("CallPeopleAlias")}{T("MustBeUnique")}";
                }
            }
            foreach (var l in ImportDMRContactList.GroupBy(l => l.ContactIDStr).Where(l => l.Count() > 1))
            {
                foreach (var t in l)
                {
                    t.ErrorMsg += $";{T("CallID")} {T("MustBeUnique")}";
                    validateSeccess = false;
                }
            }
            foreach (var item in ImportDMRContactList)
            {
                // Only the first 64 rows are numbered and checked.
                if (index >= 64)
                {
                    break;
                }
                item.DataSheetIndex = index;
                item.Index = (index + 1).ToString();
                // Progress uses the index before it is incremented, so with 10 rows the fifth row
                // reports 40; a successful import later sets 100.
                var progress = (index * 100) / totalCount;
                if (progressDlg.CurrentProgress < progress)
                {
                    progressDlg.SetProgress(progress);
                }
                index++;
                if (string.IsNullOrWhiteSpace(item.CallAlias))
                {
                    validateSeccess = false;
                    item.ErrorMsg = $";{T("CallPeopleAlias")} {T("NotNullAndBeUnique")}";
                }
                else
                {
                    item.CallAlias = CommUtil.SubstringByBytes(item.CallAlias, 16);
                }

                // The CSV carries call types by name. A name must equal one of the CallTypeList
                // Name values built in OnInitializedAsync, and it is mapped back to its id.
                if (!string.IsNullOrWhiteSpace(item.CallTypeName) && CallTypeList.Any(l => l.Name.Equals(item.CallTypeName)))
                {
                    item.CallType = CallTypeList.Find(l => l.Name.Equals(item.CallTypeName)).Id;
                    // A second row naming All Call fails, the same rule ComBoboxTypeOnChange
                    // applies during editing.
                    if (item.CallType == 2 && ImportDMRContactList.Count(l => l.CallTypeName.Equals(item.CallTypeName)) > 1)
                    {
                        validateSeccess = false;
                        item.ErrorMsg += $";{T("CallType")} {T("CallTypeOverError")}";
                    }
                }
                else
                {
                    validateSeccess = false;
                    item.ErrorMsg = $";{T("CallType")} {T("DataMismatch")}";
                }
                // An empty ID string leaves ContactID as read. All Call rows get 16777215 whatever
                // the file says; other rows must parse as an integer below 16776415.
                if (!string.IsNullOrWhiteSpace(item.ContactIDStr))
                {
                    if (item.CallType != null && item.CallType == 2)
                    {
                        item.ContactID = 16777215;
                    }
                    else
                    {
                        if (int.TryParse(item.ContactIDStr, out int ContactID))
                        {
                            if (ContactID < 16776415)
                            {
                                item.ContactID = ContactID;
                            }
                            else
                            {
                                validateSeccess = false;
                                item.ErrorMsg += $";{T("CallID")} {T("OutOfRange")}:0-16776415";
                            }
                        }
                        else
                        {
                            validateSeccess = false;
                            item.ErrorMsg += $";{T("CallID")} {T("IntForamtError")}";
                        }
                    }
                }
                // The remaining text fields are cut to 16 GB2312 bytes like the alias; empty ones
                // are left as they are.
                if (!string.IsNullOrWhiteSpace(item.CityAlias))
                {
                    item.CityAlias = CommUtil.SubstringByBytes(item.CityAlias, 16);
                }
                if (!string.IsNullOrWhiteSpace(item.CallSign))
                {
                    item.CallSign = CommUtil.SubstringByBytes(item.CallSign, 16);
                }
                if (!string.IsNullOrWhiteSpace(item.ProvStateAlias))
                {
                    item.ProvStateAlias = CommUtil.SubstringByBytes(item.ProvStateAlias, 16);
                }
                if (!string.IsNullOrWhiteSpace(item.CountryAlias))
                {
                    item.CountryAlias = CommUtil.SubstringByBytes(item.CountryAlias, 16);
                }

                if (!string.IsNullOrWhiteSpace(item.Remarks))
                {
                    item.Remarks = CommUtil.SubstringByBytes(item.Remarks, 16);
                }


            }

            // On success, the imported rows sorted by ContactID replace List_Model and are saved
            // to the shared table.
            if (validateSeccess)
            {
                progressDlg.CurrentProgress = 100;
                List_Model = ImportDMRContactList.OrderBy(l => l.ContactID).ToList();
                SaveConfig();
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T($"导入成功"), AlertTypes.Success);
            }
            else
            {
                // On failure, the error modal is opened, and its Download button runs
                // OnDownErrorList.
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Writes ImportDMRContactList, including the rows that passed, to a timestamped GB2312 CSV
        /// with the Error column switched on. The modal closes only after a file is written;
        /// dismissing the file dialog leaves it open.
        /// </summary>
        private async void OnDownErrorList()
        {
            try
            {
                ContactMap.ContactList.ForEach(l => l.ExportName = T(l.Name));
                if (ContactMap.ContactList.Any(l => l.Name.Equals("Error")))
                {
                    ContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = true;
                }

                var selectedFile = await FileService.SaveCsvFile("Contact_" + "Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv");
                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }
                using (var fileStream = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
                {
                    var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);
                    csv.Context.RegisterClassMap<ContactMap>();
                    csv.WriteRecords(ImportDMRContactList);
                    await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                }
                dialog = false;
                await InvokeAsync(StateHasChanged);
            }
            catch (System.Exception)
            {
                await ShowMsgInfo(T($"CSVDownloadError"), AlertTypes.Error);
            }
        }
        /// <summary>
        /// Closes the error modal without writing anything, so List_Model stays as it was before
        /// the import.
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
           StateHasChanged();
        }
    }
}
