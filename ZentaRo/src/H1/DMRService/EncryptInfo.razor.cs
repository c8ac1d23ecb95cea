/*
 * Shows and edits the list of encryption keys for the H1 page. Each key has a numeric key ID, an
 * alias and a hex key value, and sits in a virtualized table where clicking a row switches it to
 * inline editing. The list lives in List_Model, which is loaded from and written back to the
 * shared H1Cps.H1_Table dictionary under "H1_EncryptInfoList", so the edit handlers end by calling
 * SaveConfig. Add, delete and input handlers keep IDs unique, aliases within 16 GB2312 bytes and
 * key values as uppercase hex, and a delete also renumbers the remaining entries and any channels
 * in "H1_ChannelList" that point at them. Export and import use GB2312 CSV files with columns from
 * EncryptMap, and an import that fails validation is not applied but opens a dialog offering the
 * annotated rows for download.
 */
using CpsHelper.Spec;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.CSVMap.EncryptInfo;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;

namespace ZentaRo.Pages.H1.DMRService
{
    [Route("/H1/EncryptInfo")]
    public class EncryptInfo : ProComponentBase
    {
        [Inject] UtilService UtilSer { get; set; }
        [Inject] AvaloniaFileService FileService { get; set; }
        [Inject] Masa.Blazor.IPopupService PopupService { get; set; }
        [Inject] Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }

        [Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Inject] ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// The keys shown in the table. After OnInitializedAsync or SaveConfig this is the same
        /// list instance stored in H1Cps.H1_Table, so in-place edits to its items change the shared
        /// table directly.
        /// </summary>
        public List<H1_EncryptInfo> List_Model { get; set; }
        /// <summary>
        /// Slice of List_Model for the current page, filled by PageChanged from _page and
        /// PageListLen.
        /// </summary>
        public List<H1_EncryptInfo> PageList { get; set; }
        private int _page { get; set; } = 1;
        /// <summary>
        /// Rows per page used by GetPageLen and PageChanged.
        /// </summary>
        private int PageListLen = 8;
        /// <summary>
        /// Total page count, computed by GetPageLen with ceiling division.
        /// </summary>
        private int pageLength { get; set; } = 1;

        /// <summary>
        /// Rows from the last CSV import. They are kept after a failed import so OnDownErrorList
        /// can write them out with their ErrorMsg values.
        /// </summary>
        private List<H1_EncryptInfo> ImportEncryptList { get; set; }
        /// <summary>
        /// Open state of the import-error modal. ImportData sets it when any row fails, and
        /// OnDownErrorList or OnCancel clears it.
        /// </summary>
        private bool dialog { get; set; }
        /// <summary>
        /// Set by the component reference capture at the end of BuildRenderTree, so it is null
        /// until the first render has finished; the export and import handlers rely on it already
        /// being set.
        /// </summary>
        private ProgressDlg progressDlg { get; set; }

        /// <summary>
        /// Builds by hand the markup a .razor file would produce. The sequence numbers are fixed
        /// per source position so the renderer can diff frames between renders; changing one shifts
        /// how the renderer matches old and new frames.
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
                    // All three buttons use EventCallback with this component as receiver, so the
                    // page re-renders after each handler returns, even though OnAdd never calls
                    // StateHasChanged itself.
                    title.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAdd()));
                    title.AddAttribute(8, "ChildContent", (RenderFragment)(content => content.AddContent(9, T("Add"))));
                    title.CloseComponent();

                    title.OpenComponent<MxButton>(11);
                    title.AddComponentParameter(12, "Style", "margin-top:10px;margin-left:20px");
                    title.AddComponentParameter(13, "Color", "primary");
                    title.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnExport()));
                    title.AddAttribute(15, "ChildContent", (RenderFragment)(content => content.AddContent(16, T("导出"))));
                    title.CloseComponent();

                    title.OpenComponent<MxButton>(18);
                    title.AddComponentParameter(19, "Style", "margin-top:10px;margin-left:20px");
                    title.AddComponentParameter(20, "Color", "primary");
                    title.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnImport()));
                    title.AddAttribute(22, "ChildContent", (RenderFragment)(content => content.AddContent(23, T("导入"))));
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
                        // Virtualize renders only the rows near the viewport. SpacerElement "tr"
                        // keeps its spacer rows valid inside tbody, and ItemSize is its first
                        // guess at row height before it measures real rows.
                        table.OpenComponent<Virtualize<H1_EncryptInfo>>(53);
                        table.AddComponentParameter(54, "Items", List_Model);
                        table.AddComponentParameter(55, "ItemSize", 10f);
                        table.AddComponentParameter(56, "OverscanCount", 10);
                        table.AddComponentParameter(57, "SpacerElement", "tr");
                        table.AddComponentParameter(58, "ChildContent", (RenderFragment<H1_EncryptInfo>)(context => row =>
                        {
                            row.OpenElement(59, "tr");
                            row.AddAttribute(60, "id", "row-" + context.EncryptInfoDataSheetIndex);
                            // A single click on a row calls DoubleClickRow, which makes that row
                            // the only one in edit mode.
                            row.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(context)));
                            // Keys each row on its sheet index so the diff keeps a row's input
                            // components with the same entry when the list is reordered or
                            // renumbered.
                            row.SetKey(context.EncryptInfoDataSheetIndex);

                            row.OpenElement(62, "td");
                            row.AddAttribute(63, "style", "left: 0px;");
                            row.AddContent(64, context.Index);
                            row.CloseElement();

                            row.OpenElement(66, "td");
                            row.AddAttribute(67, "class", "h1texttd");
                            // Each cell shows plain text unless the row has IsEdit set, in which
                            // case it shows a bound input; only one row is in edit mode at a time.
                            if (!context.IsEdit)
                            {
                                row.AddContent(68, context.EncryptID);
                            }
                            else
                            {
                                row.OpenComponent<MxInput<int?>>(69);
                                // The ID field has two hooks: OnInput trims and fills in the value
                                // while typing, and OnBlur clamps it to 65535 and resolves
                                // duplicates when the field loses focus.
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
                                // Value, ValueChanged and ValueExpression together form a two-way
                                // binding that writes straight into the row object, which is also
                                // the object held in H1Cps.H1_Table.
                                row.AddComponentParameter(80, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => context.EncryptID = value));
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
                                row.AddComponentParameter(87, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(context)));
                                row.AddComponentParameter(88, "Label", "");
                                row.AddComponentParameter(89, "Type", "string");
                                row.AddComponentParameter(90, "Dense", true);
                                row.AddComponentParameter(91, "SingleLine", true);
                                row.AddComponentParameter(92, "Outlined", true);
                                row.AddComponentParameter(93, "Style", "max-width:200px;min-width:100px;");
                                row.AddComponentParameter(94, "Value", context.EncryptAlias);
                                row.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<string>(this, value => context.EncryptAlias = value));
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
                                // OnInput normalises hex input and saves; OnBlur fills an emptied
                                // key value with a freshly generated key, so a row is not left
                                // without one.
                                row.AddComponentParameter(102, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateInput(context)));
                                row.AddComponentParameter(103, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, () => EncryptPasswordOnBlur(context)));
                                row.AddComponentParameter(104, "Label", "");
                                row.AddComponentParameter(105, "Type", "string");
                                row.AddComponentParameter(106, "Dense", true);
                                row.AddComponentParameter(107, "SingleLine", true);
                                row.AddComponentParameter(108, "Outlined", true);
                                row.AddComponentParameter(109, "Style", "max-width:300px;min-width:200px;");
                                row.AddComponentParameter(110, "Value", context.EncryptPassword);
                                row.AddComponentParameter(111, "ValueChanged", EventCallback.Factory.Create<string>(this, value => context.EncryptPassword = value));
                                row.AddComponentParameter(112, "ValueExpression", (Expression<Func<string>>)(() => context.EncryptPassword));
                                row.CloseComponent();
                            }
                            row.CloseElement();

                            row.OpenElement(114, "td");
                            row.AddAttribute(115, "class", "text-center");
                            row.AddAttribute(116, "style", "right: 0px;");
                            // The delete icon only appears for rows with a sheet index above 0, so
                            // the first key cannot be deleted from the table.
                            if (context.EncryptInfoDataSheetIndex.HasValue && context.EncryptInfoDataSheetIndex > 0)
                            {
                                row.OpenComponent<MxIcon>(117);
                                row.AddComponentParameter(118, "Small", true);
                                row.AddComponentParameter(119, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(context)));
                                row.AddAttribute(120, "ChildContent", (RenderFragment)(icon => icon.AddContent(121, "iconfont mx-delete")));
                                row.CloseComponent();
                            }
                            row.CloseElement();
                            row.CloseElement();
                        }));
                        table.CloseComponent();
                        table.CloseElement();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            // Import-error modal. Its save button downloads the failed rows and its cancel button
            // closes it; Persistent keeps it open when the user clicks outside it.
            builder.OpenComponent<MxModal>(123);
            builder.AddComponentParameter(124, "Title", T("Error"));
            builder.AddComponentParameter(125, "Persistent", true);
            builder.AddComponentParameter(126, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, () => OnDownErrorList()));
            builder.AddComponentParameter(127, "CancelText", T("Cancel"));
            builder.AddComponentParameter(128, "SaveText", T("Download"));
            builder.AddComponentParameter(129, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, () => OnCancel()));
            builder.AddComponentParameter(130, "MaxWidth", (global::BlazorComponent.StringNumber)400);
            builder.AddComponentParameter(131, "Value", dialog);
            builder.AddComponentParameter(132, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(133, "ChildContent", (RenderFragment)(content => content.AddContent(134, T("ImportErrorMsg"))));
            builder.CloseComponent();

            builder.OpenComponent<ProgressDlg>(136);
            // Captures the ProgressDlg instance into progressDlg once it is created, which is how
            // the export and import code reaches the dialog.
            builder.AddComponentReferenceCapture(137, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        /// <returns></returns>
        protected override Task OnInitializedAsync()
        {
            // Reuses the stored list when one exists and recomputes each row's 1-based display
            // Index from its 0-based sheet index, for example sheet index 2 shows as "3".
            List<H1_EncryptInfo> data = null;
            if (H1Cps.H1_Table != null
                && H1Cps.H1_Table.ContainsKey("H1_EncryptInfoList"))
            {
                data = H1Cps.H1_Table["H1_EncryptInfoList"] as List<H1_EncryptInfo>;
            }

            if (data != null)
            {
                List_Model = data;
                List_Model.ForEach(l =>
                {
                    l.Index = (l.EncryptInfoDataSheetIndex + 1).ToString();
                });
            }
            else
            {

                // With no stored list, the page starts with a single key 0 whose value is the hex
                // text of a fresh random key from Aes.Create. This list is not written to
                // H1Cps.H1_Table until a later handler calls SaveConfig.
                string key = string.Empty;
                using (var aesManaged = global::System.Security.Cryptography.Aes.Create())
                {
                    key = DataConvertUtil.ByteToHexStr(aesManaged.Key).Replace(" ", "");
                }
                List_Model = new List<H1_EncryptInfo>
                {
                    new H1_EncryptInfo
                    {
                        EncryptID=0,
                        EncryptInfoDataSheetIndex = 0,
                        Index = "1",
                        EncryptAlias=T("EncryptKey")+" 0",
                        EncryptPassword=key,
                    }
                };

            }

            return base.OnInitializedAsync();
        }
        /// <summary>
        /// 添加功能按键
        /// </summary>
        private void OnAdd()
        {
            try
            {
                // The list is capped at 32 keys; a 33rd add only shows an error snackbar.
                if (List_Model.Count >= 32)
                {
                    _ = ShowMsgInfo(T("AddOutOfRange"), global::BlazorComponent.AlertTypes.Error);
                    return;
                }

                string key = string.Empty;
                using (var aesManaged = global::System.Security.Cryptography.Aes.Create())
                {
                    key = DataConvertUtil.ByteToHexStr(aesManaged.Key).Replace(" ", "");
                }

                // Finds the lowest alias number from 1 upward not yet used as an "EncryptKey N"
                // alias. The bound of Count is enough because Count entries cannot use all of
                // 1..Count+1, so the loop always stops on a free number.
                int count = 1;
                while (count <= List_Model.Count && List_Model.Any(l => l.EncryptAlias.Equals($"{T("EncryptKey")} {count}")))
                {
                    count++;
                }

                // Same search for the lowest free key ID from 1 upward. Example: IDs {0, 1, 2}
                // give 3; IDs {1, 2, 3} give 4.
                int encryptCount = 1;
                while (encryptCount <= List_Model.Count && List_Model.Any(l => l.EncryptID.Equals(encryptCount)))
                {
                    encryptCount++;
                }

                var en = new H1_EncryptInfo
                {
                    EncryptAlias = $"{T("EncryptKey")} {count}",
                    EncryptID = encryptCount,
                    EncryptPassword =key,
                    // The first key of an empty list gets index 0.
                    EncryptInfoDataSheetIndex = (List_Model.Max(l => l.EncryptInfoDataSheetIndex) ?? -1) + 1,
                };
                // The display Index is the new sheet index plus one, matching the numbering used
                // everywhere else.
                en.Index = (en.EncryptInfoDataSheetIndex + 1).ToString();

                List_Model.Add(en);

                // Exceptions anywhere in the add are swallowed, so a failure leaves the list as it
                // was up to that point with no message.
                SaveConfig();
            }
            catch (Exception)
            {
            }
        }

        private async Task InsertItem(H1_EncryptInfo item)
        {
            try
            {
                // Locates the given item by sheet index so the new entry can be placed right after
                // it.
                var index = List_Model.FindIndex(l => l.EncryptInfoDataSheetIndex == item.EncryptInfoDataSheetIndex);

                string key = string.Empty;
                using (var aesManaged = global::System.Security.Cryptography.Aes.Create())
                {
                    key = DataConvertUtil.ByteToHexStr(aesManaged.Key).Replace(" ", "");
                }

                int count = 1;
                while (count <= List_Model.Count && List_Model.Any(l => l.EncryptAlias.Equals($"{T("EncryptKey")} {count}")))
                {
                    count++;
                }

                var en = new H1_EncryptInfo
                {
                    EncryptAlias = $"{T("EncryptKey")} {count}",
                    EncryptID = count,
                    EncryptPassword = key,
                    EncryptInfoDataSheetIndex = List_Model.Max(l => l.EncryptInfoDataSheetIndex) + 1,
                };

                // Inserts after the located item, or at the start when FindIndex returns -1. The
                // sheet index is the current maximum plus one, so list order and sheet index can
                // differ after an insert.
                List_Model.Insert(index + 1, en);

                // Recomputes the page count and the current page slice before saving.
                GetPageLen();
                PageChanged();
                SaveConfig();
            }
            catch (Exception)
            {
            }
        }

        private async Task DeleteItem(H1_EncryptInfo item)
        {
            // The last remaining key is never deleted.
            if (List_Model.Count == 1) return;
            // Channels store a key reference as a 1-based position, the sheet index plus one, so
            // deleting a key must also update the channels that refer to it or come after it.
            if (item.EncryptInfoDataSheetIndex.HasValue
                && H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
            {
                var channels = H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;
                var enIndex = item.EncryptInfoDataSheetIndex.Value + 1;
                if (channels is not null
                    && channels.Any(l => l.EncryptKey.HasValue && l.EncryptKey.Equals(enIndex)))
                {
                    // Channels using the deleted key are reset to 0.
                    channels.FindAll(l =>
                    {
                        if (l.EncryptKey.HasValue)
                        {
                            return l.EncryptKey.Equals(enIndex);
                        }

                        return false;
                    }).ForEach(l => { l.EncryptKey = 0; });
                }

                // Channels using a later key move down by one to follow the renumbering below.
                // Example: deleting sheet index 2 (enIndex 3) sets a channel on key 3 to 0 and
                // moves one on key 5 to 4.
                if (channels is not null
                    && channels.Any(l => l.EncryptKey.HasValue && l.EncryptKey > 1 && l.EncryptKey > enIndex))
                {
                    channels.FindAll(l =>
                    {
                        if (l.EncryptKey.HasValue)
                        {
                            return l.EncryptKey is not null
                            && l.EncryptKey > 1
                                && l.EncryptKey > enIndex;
                        }

                        return false;
                    }
                        ).ForEach(l => { l.EncryptKey--; });
                }
            }


            // Renumbering runs after the channel updates, because those use the deleted item's old
            // sheet index. Remaining entries get sheet indexes 0..n-1 and display indexes 1..n.
            List_Model.Remove(item);
            for (int i = 0; i < List_Model.Count; i++)
            {
                List_Model[i].EncryptInfoDataSheetIndex = i;
                List_Model[i].Index = (i + 1).ToString();
            }

            SaveConfig();
            // Runs through InvokeAsync so the re-render is dispatched on the component's renderer
            // context.
            await InvokeAsync(StateHasChanged);
        }

        private void DoubleClickRow(H1_EncryptInfo item)
        {
            // Clicking a row that is already in edit mode does nothing, so its inputs are not
            // rebuilt while in use.
            if (item != null && item.IsEdit)
            {
                return;
            }
            // Takes the currently edited row out of edit mode before setting the clicked one,
            // keeping at most one row editable.
            var data = List_Model.FirstOrDefault(l => l.IsEdit == true);
            if (data is not null)
            {
                data.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }

        private async void ValidateIDEncryptId(H1_EncryptInfo item)
        {
            if (item.EncryptID != null)
            {
                // Keeps only the first five characters of the typed ID, so 123456 becomes 12345.
                string str = item.EncryptID.ToString();
                if (str.Length > 5)
                {
                    if (int.TryParse(str.Substring(0, 5), out int num))
                    {
                        item.EncryptID = num;
                    }
                }
            }
            else
            {
                //如果key id 未指定，选择第一个没有使用的值
                int count = 1;
                // When the ID is cleared, assigns the lowest unused ID from 1 upward, using the
                // same bounded search as OnAdd.
                while (count <= List_Model.Count && List_Model.Any(l => l.EncryptID.Equals(count)))
                {
                    count++;
                }

                item.EncryptID = count;
            }
        }

        public async void ValidateID(H1_EncryptInfo item)
        {
            // On blur the ID is clamped to at most 65535; lower bounds are not checked here.
            if (item.EncryptID > 65535)
            {
                item.EncryptID = 65535;
            }

            // The count includes the item itself, so more than one match means another row already
            // has this ID. The edited row then gets the lowest unused ID and an error snackbar is
            // shown.
            if (List_Model.Count(l => l.EncryptID.Equals(item.EncryptID)) > 1)
            {
                int count = 1;
                while (count <= List_Model.Count && List_Model.Any(l => l.EncryptID.Equals(count)))
                {
                    count++;
                }

                item.EncryptID = count;
                await ShowMsgInfo(T("KeyID") + " " + T("MustBeUnique"), global::BlazorComponent.AlertTypes.Error);
            }
        }

        public void ValidateAlias(H1_EncryptInfo item)
        {
            // Aliases are limited to 16 bytes in GB2312, where a Chinese character takes two
            // bytes, so the cap can be fewer than 16 characters.
            if (GetGB2312Encoding().GetByteCount(item.EncryptAlias) > 16)
            {
                item.EncryptAlias = SubstringByBytes(item.EncryptAlias, 16);
            }
            // Saves even when nothing changed, so the stored table always has the current list.
            SaveConfig();
        }

        public void ValidateInput(H1_EncryptInfo item)
        {
            // Only text made up entirely of hex digits is normalised; other text stays as typed
            // but is still saved.
            if (!string.IsNullOrEmpty(item.EncryptPassword)
                && Regex.IsMatch(item.EncryptPassword, "^[abcdefABCDEF0-9]+$"))
            {
                // Keeps at most 64 hex characters.
                if (item.EncryptPassword.Length > 64)
                {
                    item.EncryptPassword = item.EncryptPassword.Substring(0, 64);
                }
                // The key value is stored in uppercase and copied into EncryptPasswordStr, which
                // is kept equal to it after each normalisation.
                item.EncryptPassword = item.EncryptPassword.ToUpper();
                item.EncryptPasswordStr = item.EncryptPassword;
            }

            SaveConfig();

        }

        private void EncryptPasswordOnBlur(H1_EncryptInfo item)
        {
            // An empty key value on blur is replaced by a new random key, generated the same way
            // as in OnAdd.
            if (string.IsNullOrEmpty(item.EncryptPassword))
            {
                string key = string.Empty;
                using (var aesManaged = global::System.Security.Cryptography.Aes.Create())
                {
                    key = DataConvertUtil.ByteToHexStr(aesManaged.Key).Replace(" ", "");
                }

                item.EncryptPassword = key;
                item.EncryptPasswordStr = item.EncryptPassword;
            }
        }

        private bool SaveConfig()
        {
            try
            {
                // Removing the key before Add avoids the duplicate-key exception that
                // Dictionary.Add throws. The list is stored by reference, not copied.
                if (H1Cps.H1_Table.ContainsKey("H1_EncryptInfoList"))
                {
                    H1Cps.H1_Table.Remove("H1_EncryptInfoList");
                }

                H1Cps.H1_Table.Add("H1_EncryptInfoList", List_Model);

                return true;
            }
            catch (Exception e)
            {
                // Failures are logged and reported through the return value, which callers in this
                // class ignore.
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        private void GetPageLen()
        {
            // Ceiling division: 17 rows at 8 per page gives 2 full pages plus a remainder of 1, so
            // 3 pages.
            pageLength = List_Model.Count / PageListLen;
            if (List_Model.Count % PageListLen > 0)
            {
                pageLength++;
            }
        }
        private void PageChanged()
        {
            // Takes the rows for the 1-based _page. Page 3 of 8-row pages skips 16 rows and takes
            // up to 8.
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }
        public string SubstringByBytes(string value, int byteLength)
        {
            Encoding gb2312 = GetGB2312Encoding();

            // An empty value or a non-positive limit returns an empty string.
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
            {
                return string.Empty;
            }

            // Text whose GB2312 form already fits is returned unchanged.
            byte[] bytes = gb2312.GetBytes(value);
            if (bytes.Length <= byteLength)
            {
                return value;
            }

            // num is the running byte total and num2 the number of bytes kept. The loop stops once
            // num would exceed byteLength, so for an 18-byte value and a limit of 16, num2 ends at
            // 16.
            int num = 0;
            int num2 = 0;

            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] > 255)
                {
                    num += 2;
                }
                else
                {
                    num++;
                }

                if (num > byteLength)
                {
                    break;
                }

                num2++;
            }

            // Decodes only the kept prefix of the encoded bytes back to text.
            return gb2312.GetString(bytes, 0, num2);
        }

        public Encoding GetGB2312Encoding()
        {
            // On .NET Core, GB2312 is only available once the code pages provider is registered,
            // so it is registered before each lookup.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312"); //936
        }

        private Task ShowMsgInfo(string content, global::BlazorComponent.AlertTypes type)
        {
            // Shows a snackbar that lasts 5000 ms.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        private async void OnExport()
        {
            string selectedFile;
            try
            {
                // Proposes a timestamped file name; the file service returns the chosen path, or
                // an empty value when the user cancels, which ends the export quietly.
                string defaultFileName = $"Encrypt_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                string result = await FileService.SaveCsvFile(defaultFileName);
                selectedFile = result;

                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;

                // The CSV writing runs on a thread-pool task; any exception it throws comes back
                // through the await and is handled in the catch below, which closes the progress
                // dialog and shows an error.
                await Task.Run(async () =>
                {
                    await ExportData(selectedFile);
                });

                await ShowMsgInfo(T("CSVDownloadSuccess"), global::BlazorComponent.AlertTypes.Success);
                progressDlg.Close();
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("CSVDownloadError"), global::BlazorComponent.AlertTypes.Error);
            }
        }

        private async Task ExportData(string selectedFile)
        {
            // Fills the string form of each key ID used by the CSV map, with an empty string for a
            // missing ID.
            for (int i = 0; i < List_Model.Count; i++)
            {
                List_Model[i].EncryptIDStr = List_Model[i].EncryptID.HasValue ? List_Model[i].EncryptID.ToString() : "";
            }

            // Column headers are localised by setting each map entry's ExportName from its Name,
            // and the Error column is turned off so a normal export has no error column.
            EncryptMap.EncryptList.ForEach(l => { l.ExportName = T(l.Name); });

            if (EncryptMap.EncryptList.Any(l => l.Name.Equals("Error")))
            {
                EncryptMap.EncryptList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }

            // The file is written in GB2312, the same encoding ImportData reads, so exported files
            // can be imported again.
            StreamWriter? fileStream = new StreamWriter(selectedFile, false, GetGB2312Encoding());
            try
            {

                CsvWriter csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);
                csv.Context.RegisterClassMap<EncryptMap>();

                // The header row is written first, followed by one record per key.
                csv.WriteHeader<H1_EncryptInfo>();
                await csv.NextRecordAsync();

                int processedRecords = 0;
                int totalRecords = List_Model.Count;

                foreach (var item in List_Model)
                {
                    csv.WriteRecord(item);
                    await csv.NextRecordAsync();

                    processedRecords++;
                    // Progress is a whole percentage using long arithmetic, so 3 of 8 records
                    // gives 37. Updates only move forward, and an empty list never reaches this
                    // division.
                    var _progress = (processedRecords * 100L) / totalRecords;
                    if (progressDlg.CurrentProgress < _progress)
                    {
                        progressDlg.SetProgress(_progress);
                    }
                }
            }
            finally
            {
                fileStream?.Dispose();
            }
        }

        private async void OnImport()
        {
            string file;
            try
            {
                // An empty path means the user cancelled the file picker, so no dialog is shown.
                string result = await FileService.SelectCSVFile();
                file = result;
                if (string.IsNullOrEmpty(file))
                {
                    return;
                }

                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();

                // Import runs on a thread-pool task. ImportData shows its own messages, and this
                // catch only handles exceptions that escape it.
                await Task.Run(async () =>
                {
                    await ImportData(file);
                });
                progressDlg.Close();
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                LogsUtil.Error(ex.Message);
                await ShowMsgInfo(T("导入失败"), global::BlazorComponent.AlertTypes.Error);
            }
        }

        private async Task ImportData(string file)
        {
            // The Error column is excluded when reading, and column names are localised before
            // parsing so CSV headers can match the translated names.
            if (EncryptMap.EncryptList.Any(l => l.Name.Equals("Error")))
            {
                EncryptMap.EncryptList.Find(l => l.Name.Equals("Error")).IsExport = false;
            }

            EncryptMap.EncryptList.ForEach(l => { l.ExportName = T(l.Name); });

            ImportEncryptList = new List<H1_EncryptInfo>();
            try
            {
                CSVHelper csvHelper = new CSVHelper();
                // Parsing goes through the shared CSV helper with the map columns, the value 32
                // and GB2312; a parse failure closes the progress dialog, shows the exception
                // message passed through T, and leaves List_Model untouched.
                ImportEncryptList = csvHelper.GetCsvFileData<H1_EncryptInfo, EncryptMap>(file, EncryptMap.EncryptList, 32, GetGB2312Encoding());
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                await ShowMsgInfo(T(ex.Message), global::BlazorComponent.AlertTypes.Error);
                return;
            }

            int index = 0;
            bool success = true;
            var totalRecords = ImportEncryptList.Count;
            // Checks each imported row and collects error text in ErrorMsg; any failure sets
            // success to false so the import is not applied.
            foreach (var item in ImportEncryptList)
            {
                // At most the first 32 rows are numbered and checked.
                if (index >= 32)
                {
                    break;
                }

                // Rows are renumbered by their position in the file, whatever sheet index the CSV
                // held.
                item.EncryptInfoDataSheetIndex = index;
                item.Index = (index + 1).ToString();

                //进度条
                var _progress = (index * 100L) / totalRecords;
                // Progress is taken before index is incremented, so the bar stays below 100 until
                // the final SetProgress.
                if (progressDlg.CurrentProgress < _progress)
                {
                    progressDlg.SetProgress(_progress);
                }

                index++;
                //key id 是否为空
                if (string.IsNullOrEmpty(item.EncryptIDStr))
                {
                    // Each failing check assigns ErrorMsg rather than appending to it, so a row
                    // shows the message of the last check that failed.
                    success = false;
                    item.ErrorMsg = ";" + T("KeyID") + " " + T("NotNullAndUniqueAndInt");
                }
                else
                {
                    //是否是数字
                    if (!string.IsNullOrEmpty(item.EncryptIDStr) && int.TryParse(item.EncryptIDStr, out int result))
                    {
                        //是否存在多个
                        if (ImportEncryptList.Count(l => l.EncryptIDStr.Equals(item.EncryptIDStr)) > 1)
                        {
                            // A numeric ID that appears more than once in the file marks the row
                            // as failed, but the parsed value is still stored in EncryptID.
                            success = false;
                            item.ErrorMsg = ";" + T("KeyID") + " " + T("MustBeUnique");
                        }
                        item.EncryptID = result;
                    }
                    else
                    {
                        // Text that is not an integer, such as "1a", fails the ID check.
                        success = false;
                        item.ErrorMsg = ";" + T("KeyID") + " " + T("UniqueAndInt");
                    }
                }

                //密钥别名
                if (!string.IsNullOrWhiteSpace(item.EncryptAlias))
                {
                    // Long aliases are shortened to 16 GB2312 bytes, as in ValidateAlias, without
                    // counting as an error.
                    item.EncryptAlias = SubstringByBytes(item.EncryptAlias, 16);
                }

                //key value
                if (!string.IsNullOrWhiteSpace(item.EncryptPassword))
                {
                    // Hex digits are one byte each in GB2312, so the 64-byte cap is 64 characters,
                    // matching ValidateInput. A blank key value is not checked and does not fail
                    // the row.
                    if (Regex.IsMatch(item.EncryptPassword, "^[abcdefABCDEF0-9]+$"))
                    {
                        if (GetGB2312Encoding().GetByteCount(item.EncryptPassword) > 64)
                        {
                            item.EncryptPassword = SubstringByBytes(item.EncryptPassword, 64);
                        }

                        item.EncryptPassword = item.EncryptPassword.ToUpper();
                        item.EncryptPasswordStr = item.EncryptPassword;
                    }
                    else
                    {
                        success = false;
                        // Non-hex key values fail the row.
                        item.ErrorMsg = ";" + T("KeyValue") + " " + T("EncryptPassword");
                    }
                }

                // Drops the leading ";" that each message starts with.
                item.ErrorMsg = !string.IsNullOrEmpty(item.ErrorMsg) ? item.ErrorMsg.Substring(1) : "";
            }

            if (success)
            {
                progressDlg.SetProgress(100);
                // A fully valid import replaces the whole list and saves it to the shared table.
                List_Model = ImportEncryptList;
                SaveConfig();
                progressDlg.Close();

                // InvokeAsync is needed because this runs on the thread-pool task started by
                // OnImport.
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), global::BlazorComponent.AlertTypes.Success);
            }
            else
            {
                // On failure the current list is kept and the error modal is opened; OnImport
                // closes the progress dialog after this returns.
                dialog = true;
                await InvokeAsync(StateHasChanged);
            }
        }
        private async void OnDownErrorList()
        {
            string selectedFile;
            try
            {
                EncryptMap.EncryptList.ForEach(l => { l.ExportName = T(l.Name); });

                if (EncryptMap.EncryptList.Any(l => l.Name.Equals("Error")))
                {
                    // Turns the Error column back on so the downloaded file carries each row's
                    // ErrorMsg next to its data.
                    EncryptMap.EncryptList.Find(l => l.Name.Equals("Error")).IsExport = true;
                }

                string defaultFileName = $"Encrypt_Error_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
                string result = await FileService.SaveCsvFile(defaultFileName);
                selectedFile = result;

                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                // The error file is written in GB2312 like the normal export.
                StreamWriter? fileStream = new StreamWriter(selectedFile, false, GetGB2312Encoding());
                try
                {
                    CsvWriter csv = new CsvWriter(fileStream, CultureInfo.InvariantCulture, false);
                    csv.Context.RegisterClassMap<EncryptMap>();
                    // WriteRecords writes the header row as well as the records, so no separate
                    // WriteHeader call is needed here.
                    csv.WriteRecords(ImportEncryptList);

                    await ShowMsgInfo(T("CSVDownloadSuccess"), global::BlazorComponent.AlertTypes.Success);

                    // The modal only closes after a successful download; if the save dialog is
                    // cancelled, it stays open.
                    this.dialog = false;
                    await InvokeAsync(StateHasChanged);
                }
                finally
                {
                    fileStream?.Dispose();
                }
            }
            catch (Exception)
            {
                await ShowMsgInfo(T("CSVDownloadError"), global::BlazorComponent.AlertTypes.Error);
            }
        }

        private void OnCancel()
        {
            // Closing the modal discards the failed import; List_Model keeps its previous rows.
            this.dialog = false;
            StateHasChanged();
        }
    }
}
