/*
 * A Blazor page for editing a list of encryption key entries, each with a key ID, an alias and a
 * hex key value, kept in the shared NR40Cps.NR40_Table under "NR40_EncryptInfoList".
 * OnInitializedAsync reuses the stored list or seeds one entry with a random AES key. Clicking a
 * row puts it into edit mode, the input handlers clamp and normalise what is typed, and SaveConfig
 * writes List_Model back to the shared table after each change. Export writes the list to a GB2312
 * CSV through EncryptMap. Import parses and validates a CSV and replaces the list only if every
 * row passes; otherwise it opens a modal whose Download button writes the rows with their error
 * messages. Both file paths report progress through the ProgressDlg captured while rendering.
 */
using BlazorComponent;
using CpsHelper.Spec;
using CsvHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EncryptMap = ZentaRo.Model.Spec.NR40.CSVMap.EncryptInfo.EncryptMap;

namespace ZentaRo.Pages.NR40.DMRService;

/// <summary>
/// Served at /NR40/EncryptInfo. Adding and importing both stop at 32 entries.
/// </summary>
[Route("/NR40/EncryptInfo")]
public class EncryptInfo : ProComponentBase
{

    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] private NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    /// <summary>
    /// The live list the table renders. When OnInitializedAsync finds a stored list, this is that
    /// same List instance, so edits to its entries change the shared table directly. A successful
    /// import replaces it with a new list.
    /// </summary>
    public List<NR40_EncryptInfo> List_Model { get; set; }
    /// <summary>
    /// Filled only by PageChanged. The rendered table binds List_Model through Virtualize, not this
    /// list.
    /// </summary>
    public List<NR40_EncryptInfo> PageList { get; set; }
    /// <summary>
    /// Rows parsed by the most recent import, each carrying its ErrorMsg. They are kept after a
    /// failed import so OnDownErrorList can write them out.
    /// </summary>
    private List<NR40_EncryptInfo> ImportEncryptList { get; set; }
    /// <summary>
    /// Bound to the error modal's Value. ImportData sets it when any row fails; OnCancel,
    /// OnDownErrorList and the modal's ValueChanged clear it.
    /// </summary>
    private bool dialog { get; set; }
    /// <summary>
    /// One-based page number that PageChanged uses to pick rows.
    /// </summary>
    private int _page { get; set; } = 1;
    /// <summary>
    /// Rows per page, used by GetPageLen and PageChanged.
    /// </summary>
    private int PageListLen = 8;
    /// <summary>
    /// Page count from GetPageLen, rounded up so that a partial last page still counts.
    /// </summary>
    private int pageLength { get; set; } = 1;
    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so it is only set after the first
    /// render. OnExport, OnImport and ImportData all drive it.
    /// </summary>
    private ProgressDlg progressDlg { get; set; }

    /// <summary>
    /// Builds a card with the Add, export and import buttons over a virtualised key table, then the
    /// import-error modal and the progress dialog. Sequence numbers are fixed literals so Blazor's
    /// diff can match frames between renders; new markup needs its own constant numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardTitle>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenComponent<MxButton>(4);
                title.AddComponentParameter(5, "Style", "margin-top:10px");
                title.AddComponentParameter(6, "Color", "primary");
                // Button captions are passed through T, so the literals are translation keys.
                title.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                title.AddAttribute(8, "ChildContent", (RenderFragment)(b => b.AddContent(9, T("Add"))));
                title.CloseComponent();

                title.OpenComponent<MxButton>(11);
                title.AddComponentParameter(12, "Style", "margin-top:10px;margin-left:20px");
                title.AddComponentParameter(13, "Color", "primary");
                title.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnExport));
                title.AddAttribute(15, "ChildContent", (RenderFragment)(b => b.AddContent(16, T("导出"))));
                title.CloseComponent();

                title.OpenComponent<MxButton>(18);
                title.AddComponentParameter(19, "Style", "margin-top:10px;margin-left:20px");
                title.AddComponentParameter(20, "Color", "primary");
                title.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnImport));
                title.AddAttribute(22, "ChildContent", (RenderFragment)(b => b.AddContent(23, T("导入"))));
                title.CloseComponent();
            }));
            card.CloseComponent();

            card.OpenComponent<MxCardText>(25);
            card.AddAttribute(26, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenComponent<MsTable>(27);
                text.AddComponentParameter(28, "FixedHeader", true);
                text.AddComponentParameter(29, "Class", "cpstable1");
                text.AddAttribute(30, "ChildContent", (RenderFragment)(table =>
                {
                    table.OpenElement(31, "thead");
                    table.OpenElement(32, "tr");
                    table.OpenElement(33, "th");
                    table.AddContent(34, T("Index"));
                    table.CloseElement();
                    table.OpenElement(36, "th");
                    table.AddAttribute(37, "class", "text-left");
                    table.AddContent(38, T("KeyID"));
                    table.CloseElement();
                    table.OpenElement(40, "th");
                    table.AddAttribute(41, "class", "text-left");
                    table.AddContent(42, T("KeyAlias"));
                    table.CloseElement();
                    table.OpenElement(44, "th");
                    table.AddAttribute(45, "class", "text-left");
                    table.AddContent(46, T("KeyValue"));
                    table.CloseElement();
                    table.OpenElement(48, "th");
                    table.AddAttribute(49, "class", "text-center");
                    table.AddContent(50, T("Operation"));
                    table.CloseElement();
                    table.CloseElement();
                    table.CloseElement();

                    table.OpenElement(52, "tbody");
                    // Virtualize renders only the rows near the viewport. ItemSize is its
                    // row-height estimate, OverscanCount adds rows beyond the visible area, and
                    // SpacerElement "tr" keeps the spacer rows valid inside tbody.
                    table.OpenComponent<Virtualize<NR40_EncryptInfo>>(53);
                    table.AddComponentParameter(54, "Items", List_Model);
                    table.AddComponentParameter(55, "ItemSize", 10f);
                    table.AddComponentParameter(56, "OverscanCount", 10);
                    table.AddComponentParameter(57, "SpacerElement", "tr");
                    // Each entry's row fragment is built by BuildRow with that entry as context.
                    table.AddComponentParameter(58, "ChildContent", (RenderFragment<NR40_EncryptInfo>)(context => row => BuildRow(row, context)));
                    table.CloseComponent();
                    table.CloseElement();
                }));
                text.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();

        // The import-error modal. It is Persistent, so clicks outside do not close it. Save
        // downloads the failing rows and Cancel just hides it.
        builder.OpenComponent<MxModal>(123);
        builder.AddComponentParameter(124, "Title", T("Error"));
        builder.AddComponentParameter(125, "Persistent", true);
        builder.AddComponentParameter(126, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
        builder.AddComponentParameter(127, "CancelText", T("Cancel"));
        builder.AddComponentParameter(128, "SaveText", T("Download"));
        builder.AddComponentParameter(129, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
        builder.AddComponentParameter(130, "MaxWidth", (StringNumber)400);
        builder.AddComponentParameter(131, "Value", dialog);
        // Keeps dialog in step when the modal changes its own Value.
        builder.AddComponentParameter(132, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => dialog = value));
        builder.AddAttribute(133, "ChildContent", (RenderFragment)(b => b.AddContent(134, T("ImportErrorMsg"))));
        builder.CloseComponent();

        builder.OpenComponent<ProgressDlg>(136);
        // Stores the dialog instance so the export and import handlers can show, update and close
        // it.
        builder.AddComponentReferenceCapture(137, value => progressDlg = (ProgressDlg)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits one tr per entry. The ID, alias and key cells show plain text unless the entry's
    /// IsEdit is set; then each becomes an input bound two-way to the entry's property.
    /// </summary>
    private void BuildRow(RenderTreeBuilder row, NR40_EncryptInfo context)
    {
        row.OpenElement(59, "tr");
        row.AddAttribute(60, "id", "row-" + context.EncryptInfoDataSheetIndex);
        // A click anywhere on the row calls DoubleClickRow, which moves edit mode to this entry.
        row.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
        // The row key is the sheet index. DeleteItem and ImportData renumber these by position, so
        // keys follow list order.
        row.SetKey(context.EncryptInfoDataSheetIndex);

        row.OpenElement(62, "td");
        row.AddAttribute(63, "style", "left: 0px;");
        row.AddContent(64, context.Index);
        row.CloseElement();

        row.OpenElement(66, "td");
        row.AddAttribute(67, "class", "h1texttd");
        if (!context.IsEdit)
        {
            row.AddContent(68, context.EncryptID);
        }
        else
        {
            row.OpenComponent<MxInput<int?>>(69);
            // While typing, ValidateIDEncryptId trims the value to 5 digits or refills an empty
            // box. On blur, ValidateID applies the 65535 ceiling and the uniqueness check.
            row.AddComponentParameter(70, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, () => ValidateID(context)));
            row.AddComponentParameter(71, "OnInput", EventCallback.Factory.Create<int?>(this, () => ValidateIDEncryptId(context)));
            row.AddComponentParameter(72, "MaxLength", "5");
            row.AddComponentParameter(73, "Label", "");
            row.AddComponentParameter(74, "Type", "number");
            row.AddComponentParameter(75, "Dense", true);
            row.AddComponentParameter(76, "SingleLine", true);
            row.AddComponentParameter(77, "Outlined", true);
            row.AddComponentParameter(78, "Style", "max-width:200px;min-width:100px;");
            row.AddComponentParameter(79, "Value", context.EncryptID);
            row.AddComponentParameter(80, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => context.EncryptID = value));
            row.AddComponentParameter(81, "ValueExpression", (Expression<Func<int?>>)(() => context.EncryptID));
            row.CloseComponent();
        }
        row.CloseElement();

        row.OpenElement(83, "td");
        row.AddAttribute(84, "class", "h1texttd");
        if (!context.IsEdit)
        {
            row.AddContent(85, context.EncryptAlias);
        }
        else
        {
            row.OpenComponent<MxInput<string>>(86);
            // Each keystroke re-limits the alias to 16 GB2312 bytes and saves.
            row.AddComponentParameter(87, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
            row.AddComponentParameter(88, "Label", "");
            row.AddComponentParameter(89, "Type", "string");
            row.AddComponentParameter(90, "Dense", true);
            row.AddComponentParameter(91, "SingleLine", true);
            row.AddComponentParameter(92, "Outlined", true);
            row.AddComponentParameter(93, "Style", "max-width:200px;min-width:100px;");
            row.AddComponentParameter(94, "Value", context.EncryptAlias);
            row.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => context.EncryptAlias = value));
            row.AddComponentParameter(96, "ValueExpression", (Expression<Func<string>>)(() => context.EncryptAlias));
            row.CloseComponent();
        }
        row.CloseElement();

        row.OpenElement(98, "td");
        row.AddAttribute(99, "class", "h1selecttd");
        if (!context.IsEdit)
        {
            row.AddContent(100, context.EncryptPassword);
        }
        else
        {
            row.OpenComponent<MxInput<string>>(101);
            // Typing and leaving the field run the same hex normalisation and both save.
            row.AddComponentParameter(102, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateInput(context)));
            row.AddComponentParameter(103, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, () => EncryptPasswordOnBlur(context)));
            row.AddComponentParameter(104, "Label", "");
            row.AddComponentParameter(105, "Type", "string");
            row.AddComponentParameter(106, "Dense", true);
            row.AddComponentParameter(107, "SingleLine", true);
            row.AddComponentParameter(108, "Outlined", true);
            row.AddComponentParameter(109, "Style", "max-width:300px;min-width:200px;");
            row.AddComponentParameter(110, "Value", context.EncryptPassword);
            row.AddComponentParameter(111, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => context.EncryptPassword = value));
            row.AddComponentParameter(112, "ValueExpression", (Expression<Func<string>>)(() => context.EncryptPassword));
            row.CloseComponent();
        }
        row.CloseElement();

        row.OpenElement(114, "td");
        row.AddAttribute(115, "class", "text-center");
        row.AddAttribute(116, "style", "right: 0px;");
        // The delete icon is shown only for sheet index above 0, so the first entry cannot be
        // deleted from the table.
        if (context.EncryptInfoDataSheetIndex.HasValue && context.EncryptInfoDataSheetIndex > 0)
        {
            row.OpenComponent<MxIcon>(117);
            row.AddComponentParameter(118, "Small", true);
            row.AddComponentParameter(119, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
            row.AddAttribute(120, "ChildContent", (RenderFragment)(b => b.AddContent(121, "iconfont mx-delete")));
            row.CloseComponent();
        }
        row.CloseElement();

        row.CloseElement();
    }

    /// <summary>
    /// Reuses the list stored in NR40_Table when the key holds a List of NR40_EncryptInfo,
    /// recomputing each one-based Index from its sheet index. Otherwise it seeds a one-entry list
    /// that is not written to the table until a later SaveConfig.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        if (NR40Cps.NR40_Table["NR40_EncryptInfoList"] is List<NR40_EncryptInfo> l)
        {
            List_Model = l;
            List_Model.ForEach(i => i.Index = (i.EncryptInfoDataSheetIndex + 1).ToString());
        }
        else
        {
            var key = string.Empty;
            using (Aes aes = Aes.Create())
            {
                // Aes.Create makes a fresh random key, 256 bits by default, which is 32 bytes or
                // 64 hex characters, the same length the key inputs allow. Any spaces in the hex
                // text are removed.
                key = DataConvertUtil.ByteToHexStr(aes.Key).Replace(" ", "");
            }
            List_Model = new List<NR40_EncryptInfo>()
            {
                new NR40_EncryptInfo()
                {
                    // The seed entry uses ID 0, sheet index 0, display Index "1" and the localised
                    // alias with suffix 0.
                    EncryptID=0,
                    EncryptInfoDataSheetIndex=0,
                    Index="1",
                    EncryptAlias=T("EncryptKey")+" 0",
                    EncryptPassword=key
                }
            };
        }
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Appends one entry with a random AES key, the first free alias number and the smallest unused
    /// positive ID, then saves. Blazor re-renders after the click handler on its own, so no
    /// StateHasChanged call is needed.
    /// </summary>
    private void OnAdd()
    {
        try
        {
            // The list holds at most 32 entries; a 33rd add is refused with a snackbar.
            if (List_Model.Count >= 32)
            {
                ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                return;
            }

            var key = string.Empty;
            using (Aes aes = Aes.Create())
            {
                key = DataConvertUtil.ByteToHexStr(aes.Key).Replace(" ", "");
            }
            int i = 1;
            var myKey = T("EncryptKey");
            // Finds the smallest n from 1 whose alias "EncryptKey n" is unused. With Count
            // entries, n never needs to pass Count+1. For example, aliases 0, 1 and 2 with Count 3
            // give n = 3.
            while (i <= List_Model.Count)
            {
                if (List_Model.Any(l => l.EncryptAlias.Equals($"{myKey} {i}")))
                {
                    i++;
                    continue;
                }
                break;
            }

            int j = 1;
            // Same search on IDs: the smallest positive ID not in use, so 0 is never picked here.
            // For example, IDs {0, 1, 3} give j = 2.
            while (j <= List_Model.Count)
            {
                if (List_Model.Any(l => l.EncryptID.Equals(j)))
                {
                    j++;
                    continue;
                }
                else
                {
                    break;
                }
            }

            NR40_EncryptInfo E = new NR40_EncryptInfo()
            {
                EncryptAlias = $"{myKey} {i}",
                EncryptID = j,
                EncryptPassword = key
            };
            NR40_EncryptInfo encryptInfo = E;
            // New sheet index is the current maximum plus one; if every index is null it becomes
            // 1. For example, indexes 0 to 2 give 3 and display Index "4".
            encryptInfo.EncryptInfoDataSheetIndex = List_Model.Max(l => l.EncryptInfoDataSheetIndex).GetValueOrDefault() + 1;
            E = encryptInfo;
            //列表Index
            E.Index = (E.EncryptInfoDataSheetIndex + 1).ToString();
            encryptInfo = null;
            List_Model.Add(E);

            SaveConfig();
        }
        catch (Exception e)
        {

        }

    }

    /// <summary>
    /// Inserts a new entry directly after item. If item is not found, FindIndex gives -1 and the
    /// entry goes to position 0. The alias number is also used as its EncryptID, its sheet index is
    /// the maximum plus one, and Index is not set. Paging is then recomputed and the list saved.
    /// </summary>
    private async Task InsertItem(NR40_EncryptInfo item)
    {
        try
        {
            var curIndex = List_Model.FindIndex(l => l.EncryptInfoDataSheetIndex == item.EncryptInfoDataSheetIndex);


            var key = string.Empty;
            using (Aes aes = Aes.Create())
            {
                key = DataConvertUtil.ByteToHexStr(aes.Key).Replace(" ", "");
            }
            int i = 1;
            var myKey = T("EncryptKey");
            while (i <= List_Model.Count)
            {
                if (List_Model.Any(l => l.EncryptAlias.Equals($"{myKey} {i}")))
                {
                    i++;
                    continue;
                }
                break;
            }

            NR40_EncryptInfo E = new NR40_EncryptInfo()
            {
                EncryptAlias = $"{myKey} {i}",
                EncryptID = i,
                EncryptPassword = key
            };
            NR40_EncryptInfo aa = E;
            aa.EncryptInfoDataSheetIndex = List_Model.Max(l => l.EncryptInfoDataSheetIndex) + 1;
            E = aa;



            List_Model.Insert(curIndex + 1, E);

            // Page count is recomputed first so PageChanged slices the grown list.
            GetPageLen();
            PageChanged();

            // 保存
            SaveConfig();
        }
        catch (Exception e)
        {

        }
    }

    /// <summary>
    /// Removes item unless it is the last entry, then renumbers every entry by position. For
    /// example, deleting the middle of three leaves sheet indexes 0 and 1 with Index "1" and "2".
    /// </summary>
    private async Task DeleteItem(NR40_EncryptInfo item)
    {
        if (this.List_Model.Count == 1)
        {
            return;
        }

        this.List_Model.Remove(item);
        for (int i = 0; i < List_Model.Count; i++)
        {
            var data = List_Model[i];
            data.EncryptInfoDataSheetIndex = i;
            data.Index = (i + 1).ToString();
        }

        SaveConfig();
        // InvokeAsync brings the re-render onto the renderer's context.
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Puts item into edit mode after taking edit mode off the row that had it, so through this
    /// method at most one row shows inputs. Clicking the row already in edit mode returns early, so
    /// clicks inside its inputs do not re-render.
    /// </summary>
    private void DoubleClickRow(NR40_EncryptInfo item)
    {
        if (item != null && item.IsEdit == true)
        {
            return;
        }
        var oldSelect = List_Model.FirstOrDefault(l => l.IsEdit == true);
        if (oldSelect != null)
        {
            oldSelect.IsEdit = false;
        }
        item.IsEdit = true;
        StateHasChanged();
    }

    /// <summary>
    /// Runs on each keystroke in the ID box. A value longer than 5 characters keeps its first 5:
    /// 1234567 becomes 12345, and -123456 becomes -1234. An emptied box gets the smallest unused
    /// positive ID, found the same way as in OnAdd.
    /// </summary>
    private async void ValidateIDEncryptId(NR40_EncryptInfo item)
    {
        if (item.EncryptID.HasValue)
        {
            var t = item.EncryptID.ToString();
            if (t.Length > 5)
            {
                if (int.TryParse(t.Substring(0, 5), out int x))
                {
                    item.EncryptID = x;
                }
            }
        }
        else
        {
            int i = 1;
            while (i <= List_Model.Count)
            {
                if (List_Model.Any(l => l.EncryptID.Equals(i)))
                {
                    i++;
                    continue;
                }
                break;
            }

            item.EncryptID = i;
        }
    }

    /// <summary>
    /// Runs on blur. IDs above 65535 are set to 65535, for example 99999 becomes 65535. If another
    /// entry then shares the ID, this entry is given the smallest unused positive ID and an error
    /// snackbar is shown.
    /// </summary>
    public async void ValidateID(NR40_EncryptInfo item)
    {
        if (item.EncryptID > 65535)
        {
            item.EncryptID = 65535;
        }

        //验证唯一性
        if (List_Model.Count(l => l.EncryptID.Equals(item.EncryptID)) > 1)
        {
            int i = 1;
            while (i <= List_Model.Count)
            {
                if (List_Model.Any(l => l.EncryptID.Equals(i)))
                {
                    i++;
                    continue;
                }
                break;
            }
            item.EncryptID = i;
            await this.ShowMsgInfo(T("KeyID") + " " + T("MustBeUnique"), AlertTypes.Error);
        }
    }

    /// <summary>
    /// Limits the alias to 16 bytes in GB2312, where ASCII takes one byte and each Chinese
    /// character two. Ten Chinese characters (20 bytes) are cut with SubstringByBytes. The list is
    /// saved either way.
    /// </summary>
    public void ValidateAlias(NR40_EncryptInfo item)
    {
        if (CommUtil.GetGB2312Encoding().GetByteCount(item.EncryptAlias) > 16)
        {
            item.EncryptAlias = CommUtil.SubstringByBytes(item.EncryptAlias, 16);
        }
        SaveConfig();
    }
    /// <summary>
    /// Applies only to a non-empty value made wholly of hex digits. Such a value is cut to 64
    /// characters, upper-cased (for example "ab12" becomes "AB12") and copied into
    /// EncryptPasswordStr. Any other text is left as typed and not copied. The list is saved in
    /// every case.
    /// </summary>
    public void ValidateInput(NR40_EncryptInfo item)
    {
        if (!string.IsNullOrEmpty(item.EncryptPassword))
        {
            string pattern = "^[abcdefABCDEF0-9]+$";
            Regex regex = new Regex(pattern);
            if (regex.IsMatch(item.EncryptPassword))
            {
                if (item.EncryptPassword.Length > 64)
                {
                    item.EncryptPassword = item.EncryptPassword.Substring(0, 64);
                }

                item.EncryptPassword = item.EncryptPassword.ToUpper();
                item.EncryptPasswordStr = item.EncryptPassword;
            }
        }

        SaveConfig();
    }

    /// <summary>
    /// Same normalisation as ValidateInput, run when the key field loses focus.
    /// </summary>
    private void EncryptPasswordOnBlur(NR40_EncryptInfo item)
    {
        if (!string.IsNullOrEmpty(item.EncryptPassword))
        {
            string pattern = "^[abcdefABCDEF0-9]+$";
            Regex regex = new Regex(pattern);
            if (regex.IsMatch(item.EncryptPassword))
            {
                if (item.EncryptPassword.Length > 64)
                {
                    item.EncryptPassword = item.EncryptPassword.Substring(0, 64);
                }

                item.EncryptPassword = item.EncryptPassword.ToUpper();
                item.EncryptPasswordStr = item.EncryptPassword;
            }
        }

        SaveConfig();
    }

    /// <summary>
    /// Points the "NR40_EncryptInfoList" entry of the shared table at List_Model by removing it and
    /// adding it again. Returns false, after logging the exception, if that throws.
    /// </summary>
    private bool SaveConfig()
    {
        try
        {
            NR40Cps.NR40_Table.Remove("NR40_EncryptInfoList");
            NR40Cps.NR40_Table.Add("NR40_EncryptInfoList", List_Model);

            return true;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
            return false;
        }
    }

    /// <summary>
    /// Ceiling division: 17 rows at 8 per page give 2 remainder 1, so 3 pages. An empty list gives
    /// 0.
    /// </summary>
    private void GetPageLen()
    {
        pageLength = List_Model.Count / PageListLen;
        if (List_Model.Count % PageListLen > 0)
        {
            pageLength += 1;
        }
    }
    /// <summary>
    /// Takes the slice for _page. For example, page 2 skips 8 and takes rows 9 to 16.
    /// </summary>
    private void PageChanged()
    {
        PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
    }
    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Queues a snackbar that stays for 5000 ms.
        return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }

    /// <summary>
    /// Asks for a save path named with the current time. It returns quietly when the picker gives
    /// no path, and otherwise writes the CSV on a worker thread behind the progress dialog. Any
    /// failure closes the dialog, logs the message and shows an error snackbar.
    /// </summary>
    private async void OnExport()
    {
        try
        {
            var fileName = "Encrypt_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            var selectedFile = await FileService.SaveCsvFile(fileName);

            if (string.IsNullOrEmpty(selectedFile))
            {
                return;
            }

            progressDlg.ProgressTip = T("Exporting");
            progressDlg.ShowDlg();
            progressDlg.CurrentProgress = 0;

            // ExportData runs through Task.Run, off the UI thread, while the dialog stays open.
            await Task.Run(async () =>
            {
                await ExportData(selectedFile);
            });

            await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
            progressDlg.Close();
        }
        catch (Exception ex)
        {
            // Handle any errors that may have occurred.
            progressDlg.Close();
            LogsUtil.Error(ex.Message);
            await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
        }

    }

    /// <summary>
    /// Writes a header and one line per entry to a GB2312 CSV using EncryptMap. The column list is
    /// reached through the EncryptMap type, so its flags persist between calls; each path sets
    /// ExportName and the Error column's IsExport before writing.
    /// </summary>
    private async Task ExportData(string selectedFile)
    {
        for (int i = 0; i < this.List_Model.Count; i++)
        {
            var a = List_Model[i];
            // Fills EncryptIDStr from EncryptID, with null written as an empty string.
            a.EncryptIDStr = a.EncryptID != null ? a.EncryptID.ToString() : "";
        }

        EncryptMap.EncryptList.ForEach(l => l.ExportName = T(l.Name));

        if (EncryptMap.EncryptList.Any(l => l.Name.Equals("Error")))
        {
            // A normal export leaves out the Error column; OnDownErrorList turns it back on.
            EncryptMap.EncryptList.Find(l => l.Name.Equals("Error")).IsExport = false;
        }

        // 创建StreamWriter
        StreamWriter fileStream = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding());
        try
        {
            // The third CsvWriter argument is leaveOpen, so the StreamWriter is closed by the
            // finally block instead.
            var csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);
            csv.Context.RegisterClassMap<EncryptMap>();

            // 写入表头
            csv.WriteHeader<NR40_EncryptInfo>();
            await csv.NextRecordAsync();

            // 写入数据行
            int processedRecords = 0;
            int totalRecords = this.List_Model.Count;
            foreach (var record in this.List_Model)
            {
                csv.WriteRecord(record);
                await csv.NextRecordAsync();

                processedRecords++;
                // Percent of records written, raised only when it grows. For example, 3 records
                // give 33, 66 and 100. An empty list skips the loop, so there is no division by
                // zero.
                var percent = processedRecords * 100 / totalRecords;
                if (this.progressDlg.CurrentProgress < percent)
                {
                    this.progressDlg.SetProgress(percent);
                }
            }
        }
        finally
        {
            // 释放StreamWriter
            fileStream?.Dispose();
        }
    }

    /// <summary>
    /// Lets the user pick a CSV, then runs ImportData on a worker thread with the progress dialog
    /// open. The dialog is closed afterwards whether the import succeeded or left rows in error.
    /// Exceptions are logged and reported with a snackbar.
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
        catch (Exception ex)
        {
            progressDlg.Close();
            // Handle any errors that may have occurred.
            LogsUtil.Error(ex.Message);
            await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
        }
    }


    /// <summary>
    /// Parses the file, gives each row its position as sheet index and Index, and checks its ID,
    /// alias and key value. List_Model is replaced and saved only if no row failed; otherwise the
    /// error modal opens and the list stays as before.
    /// </summary>
    private async Task ImportData(string file)
    {
        foreach (var item in EncryptMap.EncryptList)
        {
            if (EncryptMap.EncryptList.Any(l => l.Name.Equals("Error")))
            {
                EncryptMap.EncryptList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }
            // Header names are localised so they match the headers an export writes.
            item.ExportName = T(item.Name);
        }

        ImportEncryptList = new List<NR40_EncryptInfo>();
        try
        {
            CSVHelper csv = new CSVHelper();
            // Reads with the column list, the number 32 and GB2312 encoding. A parse exception
            // closes the dialog, shows its message through T and returns, leaving List_Model
            // untouched.
            ImportEncryptList = csv.GetCsvFileData<NR40_EncryptInfo, EncryptMap>(file,
                EncryptMap.EncryptList, 32, CommUtil.GetGB2312Encoding());
        }
        catch (Exception csvException)
        {
            progressDlg.Close();
            await this.ShowMsgInfo(T(csvException.Message), AlertTypes.Error);
            return;
        }

        int item_DataSheetIndex = 0;
        bool itemOK = true;
        int count = ImportEncryptList.Count;
        foreach (var item in ImportEncryptList)
        {
            // Only the first 32 rows are numbered and checked.
            if (item_DataSheetIndex >= 32)
            {
                break;
            }

            item.EncryptInfoDataSheetIndex = item_DataSheetIndex;
            item.Index = (item_DataSheetIndex + 1).ToString();

            // Percent is taken before the counter moves, so 4 rows report 0, 25, 50 and 75; the
            // success branch then sets 100.
            var percent = item_DataSheetIndex * 100 / count;
            if (progressDlg.CurrentProgress < percent)
            {
                progressDlg.SetProgress(percent);
            }

            item_DataSheetIndex++;

            // An ID must be present, parse as an int and be unique among imported rows. Uniqueness
            // compares the raw text, so "01" and "1" count as different.
            if (string.IsNullOrEmpty(item.EncryptIDStr))
            {
                itemOK = false;
                item.ErrorMsg = ";" + T("KeyID") + " " + T("NotNullAndUniqueAndInt");
            }
            else
            {
                if (!string.IsNullOrEmpty(item.EncryptIDStr))
                {
                    if (int.TryParse(item.EncryptIDStr, out int m_EncryptID))
                    {
                        if (ImportEncryptList.Count(l => l.EncryptIDStr.Equals(item.EncryptIDStr)) > 1)
                        {
                            itemOK = false;
                            item.ErrorMsg = ";" + T("KeyID") + " " + T("MustBeUnique");
                        }
                        item.EncryptID = m_EncryptID;
                    }
                    else
                    {
                        itemOK = false;
                        item.ErrorMsg = ";" + T("KeyID") + " " + T("UniqueAndInt");
                    }
                }
            }


            // A non-blank alias is cut to 16 GB2312 bytes, as in ValidateAlias.
            if (!string.IsNullOrWhiteSpace(item.EncryptAlias))
            {
                item.EncryptAlias = CommUtil.SubstringByBytes(item.EncryptAlias, 16);
            }

            // A non-blank key value must be all hex digits. It is then cut to 64 bytes,
            // upper-cased and copied into EncryptPasswordStr. A blank key value passes.
            if (!string.IsNullOrWhiteSpace(item.EncryptPassword))
            {
                string hexPattern = "^[abcdefABCDEF0-9]+$";
                Regex regex0 = new Regex(hexPattern);
                if (regex0.IsMatch(item.EncryptPassword))
                {
                    if (CommUtil.GetGB2312Encoding().GetByteCount(item.EncryptPassword) > 64)
                    {
                        item.EncryptPassword = CommUtil.SubstringByBytes(item.EncryptPassword, 64);
                    }

                    item.EncryptPassword = item.EncryptPassword.ToUpper();
                    item.EncryptPasswordStr = item.EncryptPassword;
                }
                else
                {
                    itemOK = false;
                    item.ErrorMsg = ";" + T("KeyValue") + " " + T("EncryptPassword");
                }
            }

            // Each failing check sets ErrorMsg to its own text with a leading semicolon. This step
            // drops that first character, for example ";KeyID MustBeUnique" becomes "KeyID
            // MustBeUnique".
            item.ErrorMsg = !string.IsNullOrEmpty(item.ErrorMsg) ? item.ErrorMsg.Substring(1) : "";
        }

        if (itemOK)
        {
            progressDlg.SetProgress(100);

            // 保存
            List_Model = ImportEncryptList;
            SaveConfig();
            progressDlg.Close();

            // This runs inside Task.Run, so the re-render is dispatched through InvokeAsync.
            await InvokeAsync(StateHasChanged);

            await this.ShowMsgInfo(T("导入成功"), AlertTypes.Success);
        }
        else
        {
            // Failed rows stay in ImportEncryptList so OnDownErrorList can write them.
            this.dialog = true;
            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// Writes every row of the last import, with the Error column turned on, to a chosen GB2312
    /// CSV, then closes the modal. If the picker is cancelled the modal stays open. Write errors
    /// show a snackbar.
    /// </summary>
    private async void OnDownErrorList()
    {
        try
        {
            EncryptMap.EncryptList.ForEach(l => l.ExportName = T(l.Name));

            if (EncryptMap.EncryptList.Any(l => l.Name.Equals("Error")))
            {
                EncryptMap.EncryptList.Find(l => l.Name.Equals("Error")).IsExport = true;
            }
            var fileName = "Encrypt_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            var selectedFile = await FileService.SaveCsvFile(fileName);

            // Check if the user selected a file
            if (string.IsNullOrEmpty(selectedFile))
            {
                return;
            }

            // Save the file.
            using (var fileStream = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
            {
                // WriteRecords writes the header row before the records.
                var csv = new CsvHelper.CsvWriter(fileStream, CultureInfo.InvariantCulture, false);
                csv.Context.RegisterClassMap<EncryptMap>();
                // Write to the csv
                csv.WriteRecords(ImportEncryptList);

                await this.ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);

                dialog = false;
                await InvokeAsync(StateHasChanged);
            }
        }
        catch (Exception ex)
        {
            // Handle any errors that may have occurred.
            await this.ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
        }
    }

    /// <summary>
    /// Hides the import-error modal without downloading; ImportEncryptList and List_Model stay as
    /// they are.
    /// </summary>
    private void OnCancel()
    {
        dialog = false;
        StateHasChanged();
    }

}
