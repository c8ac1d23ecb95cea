/*
 * Shows an editable table of contacts that lives in the shared H1Cps.H1_Table under the key
 * "H1_FavoriteContact", with add, delete, CSV export and CSV import. The render tree is built by
 * hand: one clicked row at a time switches into edit mode, and its inputs write straight into the
 * H1_DMRContact objects while validators clamp IDs and cut aliases to 16 GB2312 bytes. Adding,
 * deleting, alias and number edits and a clean import call SaveConfig, which stores List_Model
 * back in the shared table. Deleting a contact also renumbers contact references in the
 * "H1_ChannelList" entry. An import is checked in ImportDMRContactList and replaces List_Model
 * only when no row has an error; otherwise the error dialog offers that list for download.
 */
using BlazorComponent;
using CpsHelper.Spec;
using CsvHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Logging;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.CSVMap.Contact;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;

namespace ZentaRo.Pages.H1.DMRService
{
    /// <summary>
    /// Routed page; all markup comes from the BuildRenderTree override below rather than from a
    /// template.
    /// </summary>
    [Route("/H1/FavoriteContactInfo")]
    public class FavoriteContactInfo : ProComponentBase
    {
        /// <summary>
        /// Renders three parts: a card with the tool buttons and the contact table, a modal bound
        /// to dialog that reports import errors, and a ProgressDlg whose reference is captured for
        /// use by export and import.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardTitle>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    // Each button gets its own sequence number here because RenderToolButton opens
                    // a region, so the numbers inside the helper can restart at 0 without
                    // clashing.
                    RenderToolButton(titleBuilder, 4, "margin-top:10px", () => OnAdd(), T("Add"));
                    RenderToolButton(titleBuilder, 5, "margin-top:10px;margin-left:20px", () => OnExport(), T("导出"));
                    RenderToolButton(titleBuilder, 6, "margin-top:10px;margin-left:20px", () => OnImport(), T("导入"));
                }));
                cardBuilder.CloseComponent();
                cardBuilder.OpenComponent<MxCardText>(7);
                cardBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MsTable>(9);
                    textBuilder.AddAttribute(10, "FixedHeader", true);
                    textBuilder.AddAttribute(11, "Class", "cpstable1");
                    textBuilder.AddAttribute(12, "ChildContent", (RenderFragment)RenderTable);
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Persistent keeps the modal open on outside clicks. Save downloads the rejected
            // import rows and Cancel just closes; the modal opens only when ImportData sets dialog
            // to true.
            builder.OpenComponent<MxModal>(13);
            builder.AddAttribute(14, "Title", T("Error"));
            builder.AddAttribute(15, "Persistent", true);
            builder.AddAttribute(16, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, () => OnDownErrorList()));
            builder.AddAttribute(17, "CancelText", T("Cancel"));
            builder.AddAttribute(18, "SaveText", T("Download"));
            builder.AddAttribute(19, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, () => OnCancel()));
            builder.AddAttribute(20, "MaxWidth", (StringNumber)400);
            builder.AddAttribute(21, "Value", dialog);
            // Two-way binding: the modal writes its open state back into dialog so later renders
            // do not reopen it.
            builder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(modalBuilder =>
            {
                modalBuilder.AddContent(0, T("ImportErrorMsg"));
            }));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(24);
            builder.AddAttribute(25, "ProgressTip", ProgressTip);
            // The captured instance is filled in after this component renders, so progressDlg is
            // null until the first render has completed; export and import use it from then on.
            builder.AddComponentReferenceCapture(26, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps the button in a region so several calls can share the inner sequence numbers 0 to
        /// 4; the caller's sequence keeps each button distinct for diffing.
        /// </summary>
        private void RenderToolButton(RenderTreeBuilder builder, int sequence, string style, Action onClick, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxButton>(0);
            builder.AddAttribute(1, "Style", style);
            builder.AddAttribute(2, "Color", "primary");
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.AddContent(0, text);
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Writes the header row, then either a loading placeholder while IsLoading is true or a
        /// Virtualize list over List_Model that only materialises the rows in view.
        /// </summary>
        private void RenderTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "thead");
            builder.OpenElement(1, "tr");
            RenderHeaderCell(builder, 2, T("Index"), " text-start m-data-table__column--fixed-left first-fixed-column ", "width: 80px;min-width: 60px;left: 0px;padding: 0 3px");
            RenderHeaderCell(builder, 3, T("CallPeopleAlias"), "text-left", "padding: 0 3px;");
            RenderHeaderCell(builder, 4, T("CallType"), "text-left", "padding: 0 3px;");
            RenderHeaderCell(builder, 5, T("CallID"), "text-left", "padding: 0 3px;");
            RenderHeaderCell(builder, 6, T("City"), "text-left", "padding: 0 3px;");
            RenderHeaderCell(builder, 7, T("中继号"), "text-left", "padding: 0 3px;");
            RenderHeaderCell(builder, 8, T("State/Prov"), "text-left", "padding: 0 3px;");
            RenderHeaderCell(builder, 9, T("Country"), "text-left", "padding: 0 3px;");
            RenderHeaderCell(builder, 10, T("Remarks"), "text-left", "padding: 0 3px;");
            RenderHeaderCell(builder, 11, T("Operation"), "text-center m-data-table__column--fixed-right first-fixed-column", "width: 100px;min-width: 100px;right: 0px;padding: 0 3px");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(12, "tbody");
            // IsLoading stays true from OnInitializedAsync until FormatterData has filled the
            // display fields, so rows are never shown with an empty Index or CallTypeName.
            if (IsLoading)
            {
                builder.AddMarkupContent(13, "<tr><td colspan=\"10\" style=\"text-align:center\"><div style=\"height:400px;position:relative;padding-top:50%;left: 50%;transform: translate(-50%, -50%);\"><img src=\"img/loading.gif\" style=\"width:30px;height:30px\"></div></td></tr>");
            }
            else
            {
                // Virtualize renders only the visible rows plus 10 overscan rows on each side,
                // which keeps lists of up to 4000 contacts responsive.
                builder.OpenComponent<Virtualize<H1_DMRContact>>(14);
                builder.AddAttribute(15, "Items", List_Model);
                builder.AddAttribute(16, "ItemSize", 10f);
                builder.AddAttribute(17, "OverscanCount", 10);
                // Spacer elements must be tr, because a div placed directly inside tbody would be
                // invalid table markup.
                builder.AddAttribute(18, "SpacerElement", "tr");
                builder.AddAttribute(19, "ChildContent", (RenderFragment<H1_DMRContact>)(context => rowBuilder => RenderRow(rowBuilder, context)));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Same region pattern as RenderToolButton: each header cell reuses inner sequences 0 to 3
        /// under its own outer sequence.
        /// </summary>
        private static void RenderHeaderCell(RenderTreeBuilder builder, int sequence, string text, string cssClass, string style)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "th");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "style", style);
            builder.AddContent(3, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// One table row. Cells show plain text unless context.IsEdit is set, in which case they
        /// become inputs bound directly to the contact's properties, so an edit changes the object
        /// held in List_Model (and in the shared table) with no separate commit step.
        /// </summary>
        private void RenderRow(RenderTreeBuilder builder, H1_DMRContact context)
        {
            builder.OpenElement(0, "tr");
            builder.AddAttribute(1, "id", "row-" + context.DataSheetIndex.ToString());
            // A single click calls DoubleClickRow, which switches this row into edit mode and
            // takes any other row out of it.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
            // Keying by DataSheetIndex lets the diff match rows by position id rather than by
            // render order; DeleteItem renumbers DataSheetIndex, so keys stay unique after a
            // removal.
            builder.SetKey(context.DataSheetIndex);

            builder.OpenElement(3, "td");
            builder.AddAttribute(4, "class", "text-start m-data-table__column--fixed-left first-fixed-column ");
            builder.AddAttribute(5, "style", "left: 0px;padding: 0 3px;");
            builder.AddContent(6, context.Index);
            builder.CloseElement();

            // The last-but-one argument picks the property that ValidateAlias trims: 0 CallAlias,
            // 1 CityAlias, 2 CallSign, 3 ProvStateAlias, 4 CountryAlias, 5 Remarks.
            RenderAliasCell(builder, 7, context, () => context.CallAlias, value => context.CallAlias = value, () => context.CallAlias, 0, "max-width:150px;min-width:100px;");

            builder.OpenElement(8, "td");
            builder.AddAttribute(9, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
            if (!context.IsEdit)
            {
                builder.AddContent(10, context.CallTypeName);
            }
            else
            {
                builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(11);
                builder.AddAttribute(12, "Items", (IList<ComBoboxType>)CallTypeList);
                builder.AddAttribute(13, "Outlined", true);
                builder.AddAttribute(14, "Style", "max-width:120px;min-width:100px;");
                builder.AddAttribute(15, "Label", "");
                builder.AddAttribute(16, "ItemText", (Func<ComBoboxType, string>)(r => T(r.Name)));
                builder.AddAttribute(17, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
                // OnChange runs after ValueChanged has stored the new id in context.CallType;
                // ComBoboxTypeOnChange then checks the single-AllCall rule and adjusts ContactID.
                builder.AddAttribute(18, "OnChange", EventCallback.Factory.Create<int?>(this, () => ComBoboxTypeOnChange(context)));
                builder.AddAttribute(19, "Value", context.CallType);
                builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.CallType = value));
                builder.AddAttribute(21, "ValueExpression", (Expression<Func<int?>>)(() => context.CallType));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(22, "td");
            builder.AddAttribute(23, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
            if (!context.IsEdit)
            {
                builder.AddContent(24, context.ContactIDStr);
            }
            else
            {
                builder.OpenComponent<MxInput<int?>>(25);
                // OnInput clamps the number on every keystroke, and OnBlur then enforces
                // uniqueness once the user leaves the field.
                builder.AddAttribute(26, "OnInput", EventCallback.Factory.Create<int?>(this, () => ValidateNumber(context)));
                builder.AddAttribute(27, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, () => ValidateContactID(context)));
                builder.AddAttribute(28, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
                {
                    prop.Min = 1;
                    prop.Step = 1;
                    prop.Max = 16776415;
                }));
                builder.AddAttribute(29, "Label", "");
                builder.AddAttribute(30, "Type", "number");
                builder.AddAttribute(31, "Dense", true);
                builder.AddAttribute(32, "SingleLine", true);
                builder.AddAttribute(33, "Outlined", true);
                builder.AddAttribute(34, "Style", "max-width:120px;min-width:100px;");
                // When CallType is 2 the ID is set to 16777215 by ComBoboxTypeOnChange, so the
                // field is locked.
                builder.AddAttribute(35, "Disabled", context.CallType == 2);
                builder.AddAttribute(36, "Value", context.ContactID);
                builder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.ContactID = value));
                builder.AddAttribute(38, "ValueExpression", (Expression<Func<int?>>)(() => context.ContactID));
                builder.CloseComponent();
            }
            builder.CloseElement();

            RenderAliasCell(builder, 39, context, () => context.CityAlias, value => context.CityAlias = value, () => context.CityAlias, 1, "max-width:120px;min-width:100px;");
            RenderAliasCell(builder, 40, context, () => context.CallSign, value => context.CallSign = value, () => context.CallSign, 2, "max-width:120px;min-width:100px;");
            RenderAliasCell(builder, 41, context, () => context.ProvStateAlias, value => context.ProvStateAlias = value, () => context.ProvStateAlias, 3, "max-width:120px;min-width:100px;");
            RenderAliasCell(builder, 42, context, () => context.CountryAlias, value => context.CountryAlias = value, () => context.CountryAlias, 4, "max-width:120px;min-width:100px;");
            RenderAliasCell(builder, 43, context, () => context.Remarks, value => context.Remarks = value, () => context.Remarks, 5, "max-width:120px;min-width:100px;");

            builder.OpenElement(44, "td");
            builder.AddAttribute(45, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
            builder.AddAttribute(46, "style", "right: 0px;padding: 0 3px;");
            // The row with DataSheetIndex 0 gets no delete icon, so the list always keeps its
            // first contact.
            if (context.DataSheetIndex > 0)
            {
                builder.OpenComponent<MxIcon>(47);
                builder.AddAttribute(48, "Small", true);
                builder.AddAttribute(49, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                builder.AddAttribute(50, "ChildContent", (RenderFragment)(iconBuilder =>
                {
                    iconBuilder.AddContent(0, "iconfont mx-delete");
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Shared cell for the six text fields. getValue is read at render time and again when
        /// OnInput fires, so ValidateAlias always checks the value held on the item at that moment
        /// rather than a value captured when the row was drawn.
        /// </summary>
        private void RenderAliasCell(RenderTreeBuilder builder, int sequence, H1_DMRContact item, Func<string> getValue, Action<string> setValue, Expression<Func<string>> valueExpression, int aliasIndex, string inputStyle)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "style", "padding: 0 3px;max-width:120px;min-width:100px;");
            if (!item.IsEdit)
            {
                builder.AddContent(2, getValue());
            }
            else
            {
                builder.OpenComponent<MxInput<string>>(3);
                builder.AddAttribute(4, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(item, getValue(), aliasIndex)));
                builder.AddAttribute(5, "Label", "");
                builder.AddAttribute(6, "Type", "string");
                builder.AddAttribute(7, "Dense", true);
                builder.AddAttribute(8, "SingleLine", true);
                builder.AddAttribute(9, "Outlined", true);
                builder.AddAttribute(10, "Style", inputStyle);
                builder.AddAttribute(11, "Value", getValue());
                builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                builder.AddAttribute(13, "ValueExpression", valueExpression);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The working contact list. After SaveConfig the same list object sits in H1Cps.H1_Table,
        /// so changes to its items are visible there too.
        /// </summary>
        public List<H1_DMRContact> List_Model { get; set; }

        public List<H1_DMRContact> PageList { get; set; }

        /// <summary>
        /// Result of the last import. It is kept after a failed import so OnDownErrorList can write
        /// the rows with their ErrorMsg.
        /// </summary>
        public List<H1_DMRContact> ImportDMRContactList { get; set; }

        public List<ComBoboxType> CallTypeList { get; set; }

        /// <summary>
        /// Bound to the error modal's Value; true while the import error dialog is open.
        /// </summary>
        bool dialog { get; set; } = false;

        private ProgressDlg progressDlg { get; set; }

        private bool progDlg { get; set; } = false;

        public string ProgressTip { get; set; }

        public double Progress { get; set; }
        private bool IsLoading { get; set; }

        /// <summary>
        /// Takes the list from the shared table when present and of the right type; otherwise
        /// starts with one default contact with ID 1, CallType 0 and DataSheetIndex 0. CallTypeList
        /// maps ids 0, 1 and 2 to the three call types used throughout the file.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            IsLoading = true;
            List<H1_DMRContact> msgList = null;
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_FavoriteContact"))
            {
                msgList = H1Cps.H1_Table["H1_FavoriteContact"] as List<H1_DMRContact>;
            }
            if (msgList != null)
            {
                List_Model = msgList;
            }
            else
            {
                List_Model = new List<H1_DMRContact> { new H1_DMRContact { CallAlias = T("Contact") + " 1", CallType = 0, DataSheetIndex = 0, ContactID = 1, ContactIDStr = "1" } };
            }
            CallTypeList = new List<ComBoboxType>{new ComBoboxType { Name = T("GroupCall"), Id = 0 },
                                                new ComBoboxType { Name = T("PrivateCall"), Id = 1 },
                                                new ComBoboxType { Name = T("AllCall"), Id = 2 }};
            await base.OnInitializedAsync();
        }
        /// <summary>
        /// On the first render only, formatting is started on a background task and not awaited, so
        /// the loading placeholder shows until FormatterData re-renders.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                _ = Task.Run(() =>
                {
                    FormatterData();
                });
            }
        }
        /// <summary>
        /// Fills the display-only fields of every contact: Index is the 1-based position,
        /// CallTypeName comes from CallTypeList (empty when CallType is null or unknown), and
        /// ContactIDStr is the ID as text. It runs off the render thread, so the refresh goes
        /// through InvokeAsync.
        /// </summary>
        private async void FormatterData()
        {
            for (int i = 0; i < List_Model.Count; i++)
            {
                var model = List_Model[i];
                model.Index = (i + 1).ToString();

                model.CallTypeName = model.CallType != null && CallTypeList.Any(l => l.Id.Equals(model.CallType)) ? CallTypeList.First(l => l.Id.Equals(model.CallType)).Name : "";
                model.ContactIDStr = model.ContactID == null ? "" : model.ContactID.ToString();
            }
            IsLoading = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Appends a new contact with the lowest free values. Example: with aliases "… 1" and "… 2"
        /// taken and IDs 1 to 3 used, the new row gets alias number 3 and ID 4. Any exception is
        /// swallowed, leaving the list as it was before the Add.
        /// </summary>
        private void OnAdd()
        {
            try
            {
                // The list is capped at 4000 contacts, the same cap that import applies.
                if (List_Model.Count >= 4000)
                {
                    _ = ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                var contactName = T("Contact");
                int index = 1;
                // Searches upward from 1 for an alias suffix no existing contact uses, stopping at
                // 4000.
                while (index < 4000 && List_Model.Any(l => l.CallAlias.Equals($"{contactName} {index}")))
                {
                    index++;
                }
                int contactID = 1;
                // Lowest ID from 1 that no contact holds, stopping at 16776415.
                while (contactID < 16776415 && List_Model.Any(l => l.ContactID.Equals(contactID)))
                {
                    contactID++;
                }
                // The first contact of an empty list gets index 0. Index is shown 1-based from
                // DataSheetIndex.
                var add = new H1_DMRContact { CallAlias = $"{contactName} {index}", ContactID = contactID, ContactIDStr = contactID.ToString(), CallType = 0, DataSheetIndex = (List_Model.Max(l => (int?)l.DataSheetIndex) ?? -1) + 1 };
                // Example: with DataSheetIndex values 0, 1 and 2 the new row gets DataSheetIndex 3
                // and Index "4".
                add.Index = (add.DataSheetIndex + 1).ToString();

                add.CallTypeName = add.CallType != null && CallTypeList != null && CallTypeList.Any(l => l.Id.Equals(add.CallType)) ? CallTypeList.First(l => l.Id.Equals(add.CallType)).Name : "";

                List_Model.Add(add);
                SaveConfig();
                StateHasChanged();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Removes a contact and keeps channel references consistent. Channels with
        /// TXContactNameType null or 0 refer to contacts by 1-based position (DataSheetIndex + 1).
        /// Example: deleting DataSheetIndex 2 gives position 3; channels pointing at 3 are reset to
        /// 1, those at 5 become 4, and those at 1 or 2 are untouched.
        /// </summary>
        private async Task DeleteItem(H1_DMRContact item)
        {
            // Refuses to delete the last remaining contact, so the list is never empty.
            if (List_Model.Count == 1)
            {
                return;
            }

            if (H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
            {
                var channelList = H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;
                int faconIndex = item.DataSheetIndex + 1;
                if (channelList != null && channelList.Any(l => (l.TXContactNameType == null || l.TXContactNameType == 0) && l.TXContactName != null && l.TXContactName.Equals(faconIndex)))
                {
                    // The reset to 1 runs before the shift. Reset rows then hold 1, which the
                    // shift's > 1 test excludes.
                    channelList.FindAll(l => (l.TXContactNameType == null || l.TXContactNameType == 0) && l.TXContactName == faconIndex).ForEach(l =>
                    {
                        l.TXContactName = 1;
                    });
                }
                if (channelList != null && channelList.Any(l => (l.TXContactNameType == null || l.TXContactNameType == 0) && l.TXContactName > 1 && l.TXContactName > faconIndex))
                {
                    channelList.FindAll(l => (l.TXContactNameType == null || l.TXContactNameType == 0) && l.TXContactName > 1 && l.TXContactName > faconIndex).ForEach(l =>
                    {
                        l.TXContactName = l.TXContactName - 1;
                    });
                }
            }

            List_Model.Remove(item);

            // Renumbers the remaining rows so DataSheetIndex stays contiguous from 0 and Index
            // from "1"; the channel positions adjusted above assume this order.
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
        /// Puts one row into edit mode. Clicks on a row that is already editing return early, so
        /// clicking into its inputs does not re-render it. Any other editing row is switched back
        /// to display first.
        /// </summary>
        private void DoubleClickRow(H1_DMRContact item)
        {
            if (item != null && item.IsEdit)
            {
                return;
            }

            var edit = List_Model.FirstOrDefault(l => l.IsEdit);

            if (edit != null)
            {
                edit.IsEdit = false;
            }

            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// Handles a new call type after the binding has stored it. Only one contact may use type
        /// 2; a second one is rolled back to the type whose name still sits in CallTypeName (not
        /// yet updated), then to the first list entry, then to 0, and an error is shown.
        /// </summary>
        private async void ComBoboxTypeOnChange(H1_DMRContact item)
        {
            if (item.CallType != null && item.CallType == 2)
            {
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
            // Type 2 always carries the fixed ID 16777215.
            if (item.CallType == 2)
            {
                item.ContactID = 16777215;
                item.ContactIDStr = item.ContactID.ToString();
            }

            if (item.CallType != null && CallTypeList.Any(l => l.Id.Equals(item.CallType)))
            {
                item.CallTypeName = CallTypeList.First(l => l.Id.Equals(item.CallType)).Name;
            }
            // Leaving type 2 frees the fixed ID, so the row takes the highest unused ID at or
            // below 16776415. Example: if 16776415 and 16776414 are taken, it gets 16776413.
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
        /// Slice for page _page. Example: _page 2 with PageListLen 8 skips 8 and takes items 9 to
        /// 16.
        /// </summary>
        private void PageChanged()
        {
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }
        /// <summary>
        /// Page count rounded up. Example: 17 contacts with 8 per page gives 2 full pages plus 1,
        /// so 3.
        /// </summary>
        private void GetPageLen()
        {
            var len = List_Model?.Count ?? 0;
            pageLength = len / PageListLen;
            if (len % PageListLen > 0)
            {
                pageLength += 1;
            }
        }

        /// <summary>
        /// Cuts the field selected by i to 16 GB2312 bytes when longer, then saves. str is the
        /// current field value and i follows the mapping given in RenderAliasCell; an i outside 0
        /// to 5 changes nothing but still saves.
        /// </summary>
        public void ValidateAlias(H1_DMRContact item, string str, int i)
        {
            if (GetGB2312Encoding().GetByteCount(str) > 16)
            {
                switch (i)
                {
                    case 0:
                        item.CallAlias = SubstringByBytes(str, 16);
                        break;
                    case 1:
                        item.CityAlias = SubstringByBytes(str, 16);
                        break;
                    case 2:
                        item.CallSign = SubstringByBytes(str, 16);
                        break;
                    case 3:
                        item.ProvStateAlias = SubstringByBytes(str, 16);
                        break;
                    case 4:
                        item.CountryAlias = SubstringByBytes(str, 16);
                        break;
                    case 5:
                        item.Remarks = SubstringByBytes(str, 16);
                        break;
                }
            }
            SaveConfig();
        }
        /// <summary>
        /// Runs on blur. An empty ID gets the lowest unused ID and returns at once. Otherwise the
        /// value 16777215 is pulled down to 16776415 for non-type-2 rows, and a duplicate is
        /// replaced by the lowest unused ID with an error shown. Example: IDs {1, 2, 5} and the
        /// item set to 2 gives 3.
        /// </summary>
        private async void ValidateContactID(H1_DMRContact item)
        {
            if (item.ContactID == null)
            {
                int contactId = 1;
                while (contactId < 16776415 && List_Model.Any(l => l.ContactID == contactId))
                {
                    contactId++;
                }
                item.ContactID = contactId;
                item.ContactIDStr = contactId.ToString();
                await InvokeAsync(StateHasChanged);
                return;
            }
            else
            {
                if (item.CallType != 2 && item.ContactID == 16777215)
                {
                    item.ContactID = 16776415;
                }
            }
            // Count > 1 because the item itself already holds the value; one match is just itself.
            if (List_Model != null && List_Model.Count(l => l.ContactID != null && l.ContactID.Equals(item.ContactID)) > 1)
            {
                int contactId = 1;
                while (contactId < 16776415 && List_Model.Any(l => l.ContactID != null && l.ContactID == contactId))
                {
                    contactId++;
                }
                item.ContactID = contactId;

                await ShowMsgInfo($"{T("CallID")} {T("MustBeUnique")}", AlertTypes.Error);
            }
            item.ContactIDStr = item.ContactID.ToString();
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Runs on each input event and keeps the number in range while typing: empty becomes the
        /// lowest unused ID, values below 1 become 1, and more than 8 digits keep the first 8
        /// (123456789 becomes 12345678); otherwise values above 16776415 are clamped to it.
        /// </summary>
        public void ValidateNumber(H1_DMRContact item)
        {
            if (item.ContactID == null)
            {
                int contactId = 1;
                while (contactId < 16776415 && List_Model.Any(l => l.ContactID == contactId))
                {
                    contactId++;
                }
                item.ContactID = contactId;
            }
            if (item.ContactID < 1)
            {
                item.ContactID = 1;
            }
            var val = item.ContactID.ToString();
            if (val.Length > 8)
            {
                item.ContactID = Convert.ToInt32(val[..8]);
            }
            else if (item.ContactID > 16776415)
            {
                item.ContactID = 16776415;
            }
            SaveConfig();
        }

        /// <summary>
        /// Stores List_Model under "H1_FavoriteContact" in the shared table. The old entry is
        /// removed first so Add never meets an existing key. Failures are logged and reported as
        /// false.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                if (H1Cps.H1_Table.ContainsKey("H1_FavoriteContact"))
                {
                    H1Cps.H1_Table.Remove("H1_FavoriteContact");
                }
                H1Cps.H1_Table.Add("H1_FavoriteContact", List_Model);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Longest prefix of value that fits in byteLength GB2312 bytes without splitting a
        /// two-byte character. A byte above 127 starts a two-byte pair when another byte follows.
        /// Example: "AB" plus three two-byte characters, limit 6: 1, 2, 4, 6, then 8 exceeds 6, so
        /// "AB" plus two characters is returned. Null, empty or a non-positive limit gives "".
        /// </summary>
        public string SubstringByBytes(string value, int byteLength)
        {
            var gb2312 = GetGB2312Encoding();
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
                return string.Empty;
            var bytes = gb2312.GetBytes(value);
            if (bytes.Length <= byteLength) return value;
            int count = 0;
            int charCount = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                int size = bytes[i] > 127 && i + 1 < bytes.Length ? 2 : 1;
                count += size;
                if (count > byteLength) break;
                charCount += size;
                // Skips the second byte of a pair so it is not read as the start of a character.
                i += size - 1;
            }
            return gb2312.GetString(bytes, 0, charCount);
        }
        /// <summary>
        /// GB2312 is not built into .NET Core, so the code-pages provider is registered before the
        /// lookup; every CSV read and write and every length check in this file goes through this.
        /// </summary>
        public Encoding GetGB2312Encoding()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type);
        }
        /// <summary>
        /// Asks for a target path with a timestamped default name; an empty result means the user
        /// cancelled. The progress dialog opens before the write runs on a background task and is
        /// closed on both success and failure.
        /// </summary>
        private async void OnExport()
        {
            try
            {
                var fileName = $"FavoriteContact_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                var selectedFile = await FileService.SaveCsvFile(fileName);

                if (string.IsNullOrEmpty(selectedFile))
                    return;

                // 显示进度对话框
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;

                await Task.Run(async () =>
                {
                    await ExportData(selectedFile); // 使用包含进度更新的方法
                });

                await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                progressDlg.Close();
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Writes all contacts as CSV through ContactMap. Column headers come from ExportName,
        /// which is set from each column's Name, and the Error column is switched off, since
        /// OnDownErrorList turns it on again and the column list is shared.
        /// </summary>
        private async Task ExportData(string selectedFile)
        {
            ContactMap.ContactList.ForEach(l =>
            {
                l.ExportName = T(l.Name);
            });
            if (ContactMap.ContactList.Any(l => l.Name.Equals("Error")))
            {
                ContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            using var fileStream = new StreamWriter(selectedFile, false, GetGB2312Encoding());
            var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture);

            csv.Context.RegisterClassMap<ContactMap>();
            csv.WriteHeader<H1_DMRContact>();
            await csv.NextRecordAsync();

            // 逐条写入数据并更新进度
            int processedRecords = 0;
            int totalRecords = List_Model.Count;

            foreach (var item in List_Model)
            {
                csv.WriteRecord(item);
                await csv.NextRecordAsync();
                processedRecords++;

                // 计算并更新进度
                var currentProgress = (processedRecords * 100 / totalRecords);
                if (progressDlg.CurrentProgress < currentProgress)
                {
                    progressDlg.SetProgress(currentProgress);
                }
            }
        }
        /// <summary>
        /// Picks a CSV file and runs ImportData on a background task behind the progress dialog.
        /// ImportData reports its own read errors and validation results; this catch covers
        /// anything else thrown.
        /// </summary>
        private async void OnImport()
        {
            try
            {
                var file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file)) return;

                // 显示进度对话框
                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();

                await Task.Run(async () =>
                {
                    await ImportData(file); // 使用包含进度更新的方法
                });
                progressDlg.Close();
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Reads at most 4000 rows and checks them all before touching List_Model. Each problem
        /// appends ";"-prefixed text to the row's ErrorMsg and clears allLengthValid. Only when no
        /// row failed does the import replace the list; otherwise List_Model is unchanged and the
        /// error modal opens.
        /// </summary>
        private async Task ImportData(string file)
        {
            ContactMap.ContactList.ForEach(l =>
            {
                l.ExportName = T(l.Name);
            });
            if (ContactMap.ContactList.Any(l => l.Name.Equals("Error")))
            {
                ContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            ImportDMRContactList = new List<H1_DMRContact>();
            try
            {
                var cSVHelper = new CSVHelper();
                // A read failure closes the progress dialog, shows the exception message and
                // returns, so no error dialog follows.
                ImportDMRContactList = cSVHelper.GetCsvFileData<H1_DMRContact, ContactMap>(file, ContactMap.ContactList, 4000, GetGB2312Encoding());
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                await ShowMsgInfo(T(ex.Message), AlertTypes.Error);
                return;
            }
            int i = 0;
            var allLengthValid = true;
            var totalRecords = ImportDMRContactList.Count;

            // Every row whose alias is shared with another row is flagged, not just the later
            // copies. This assignment overwrites ErrorMsg, while the ID check below appends to it.
            foreach (var item in ImportDMRContactList.GroupBy(l => l.CallAlias).Where(l => l.Count() > 1))
            {
                foreach (var tmp in item)
                {
                    tmp.ErrorMsg = $";{T("CallPeopleAlias")} {T("MustBeUnique")}";
                    allLengthValid = false;
                }
            }

            // Duplicates are found on the ID text as read, before parsing, so "5" and "05" do not
            // count as the same ID.
            foreach (var item in ImportDMRContactList.GroupBy(l => l.ContactIDStr).Where(l => l.Count() > 1))
            {
                foreach (var tmp in item)
                {
                    tmp.ErrorMsg += $";{T("CallID")} {T("MustBeUnique")}";
                    allLengthValid = false;
                }
            }

            foreach (var item in ImportDMRContactList)
            {
                if (i >= 4000)
                    break;

                item.DataSheetIndex = i;
                item.Index = (i + 1).ToString();

                // 更新进度
                var currentProgress = (i * 100 / totalRecords);
                if (progressDlg.CurrentProgress < currentProgress)
                {
                    progressDlg.SetProgress(currentProgress);
                }

                i++;

                if (string.IsNullOrWhiteSpace(item.CallAlias))
                {
                    allLengthValid = false;
                    item.ErrorMsg += $";{T("CallPeopleAlias")} {T("NotNullAndBeUnique")}";
                }
                else
                {
                    item.CallAlias = SubstringByBytes(item.CallAlias, 16);
                }

                // The type is matched by its display Name in CallTypeList, so the file must
                // contain the same text the export writes.
                if (!string.IsNullOrWhiteSpace(item.CallTypeName) && CallTypeList.Any(l => l.Name.Equals(item.CallTypeName)))
                {
                    item.CallType = CallTypeList.Find(l => l.Name.Equals(item.CallTypeName)).Id;

                    if (item.CallType == 2 && ImportDMRContactList.Count(l => l.CallTypeName.Equals(item.CallTypeName)) > 1)
                    {
                        allLengthValid = false;
                        item.ErrorMsg += $";{T("CallType")} {T("CallTypeOverError")}";
                    }
                }
                else
                {
                    allLengthValid = false;
                    item.ErrorMsg += $";{T("CallType")} {T("DataMismatch")}";
                }

                if (!string.IsNullOrWhiteSpace(item.ContactIDStr))
                {
                    // For type 2 any non-empty ID text is replaced by the fixed 16777215.
                    if (item.CallType != null && item.CallType == 2)
                    {
                        item.ContactID = 16777215;
                    }
                    else if (int.TryParse(item.ContactIDStr, out int callID))
                    {
                        // Values of 16776415 or more are rejected, and IDs that are not integers
                        // get a format error.
                        if (callID < 16776415)
                        {
                            item.ContactID = callID;
                        }
                        else
                        {
                            allLengthValid = false;
                            item.ErrorMsg += $";{T("CallID")} {T("OutOfRange")}:0-16776415";
                        }
                    }
                    else
                    {
                        allLengthValid = false;
                        item.ErrorMsg += $";{T("CallID")} {T("IntForamtError")}";
                    }
                }

                if (!string.IsNullOrWhiteSpace(item.CityAlias))
                {
                    item.CityAlias = SubstringByBytes(item.CityAlias, 16);
                }

                if (!string.IsNullOrWhiteSpace(item.CallSign))
                {
                    item.CallSign = SubstringByBytes(item.CallSign, 16);
                }

                if (!string.IsNullOrWhiteSpace(item.ProvStateAlias))
                {
                    item.ProvStateAlias = SubstringByBytes(item.ProvStateAlias, 16);
                }

                if (!string.IsNullOrWhiteSpace(item.CountryAlias))
                {
                    item.CountryAlias = SubstringByBytes(item.CountryAlias, 16);
                }

                if (!string.IsNullOrWhiteSpace(item.Remarks))
                {
                    item.Remarks = SubstringByBytes(item.Remarks, 16);
                }

                // Drops the leading ";" of the first message. Example: ";A;B" becomes "A;B".
                item.ErrorMsg = !string.IsNullOrEmpty(item.ErrorMsg) ? item.ErrorMsg[1..] : "";
            }

            if (allLengthValid)
            {
                progressDlg.CurrentProgress = 100;

                // The imported list replaces List_Model as a whole, and SaveConfig then puts it in
                // the shared table.
                List_Model = ImportDMRContactList;
                SaveConfig();

                PageList = List_Model.Take(PageListLen).ToList();
                GetPageLen();

                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            }
            else
            {
                // ImportDMRContactList keeps the rows and their messages for OnDownErrorList.
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Writes the last import, including the Error column with each row's ErrorMsg. The dialog
        /// closes only after a file is written; cancelling the file picker leaves it open.
        /// </summary>
        private async void OnDownErrorList()
        {
            try
            {
                ContactMap.ContactList.ForEach(l =>
                {
                    l.ExportName = T(l.Name);
                });
                if (ContactMap.ContactList.Any(l => l.Name.Equals("Error")))
                {
                    // Switched on here because ExportData and ImportData switch it off in the
                    // shared column list.
                    ContactMap.ContactList.Find(l => l.Name.Equals("Error")).IsExport = true;
                }
                var fileName = $"Contact_Error_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                var selectedFile = await FileService.SaveCsvFile(fileName);
                if (!string.IsNullOrEmpty(selectedFile))
                {
                    using var fileStream = new StreamWriter(selectedFile, false, GetGB2312Encoding());
                    var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture);

                    // 注册映射类
                    csv.Context.RegisterClassMap<ContactMap>();
                    csv.WriteRecords(ImportDMRContactList);
                    await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                    dialog = false;
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Closes the error dialog without downloading; the rejected import stays in
        /// ImportDMRContactList.
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
            StateHasChanged();
        }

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
        /// Current page for PageChanged, starting at 1.
        /// </summary>
        private int _page { get; set; } = 1;

        /// <summary>
        /// Rows per page; PageChanged, GetPageLen and the import's first PageList slice all use it.
        /// </summary>
        private int PageListLen = 8;

        /// <summary>
        /// Page count, set by GetPageLen.
        /// </summary>
        private int pageLength { get; set; } = 1;
    }
}
