/*
 * Shows a paged, editable table of user-defined tone lists, each with an alias and four
 * frequency/duration pairs, backed by the list held in the shared H1Cps.H1_Table under the
 * H1_UserDefinedToneList key. OnInitializedAsync loads that list, or seeds one default entry, into
 * List_Model. PageList is the eight-row slice the table renders, and it is rebuilt from List_Model
 * and _page by PageChanged. Adding and editing go through the captured UserDefinedToneEdit dialog,
 * whose OnDataChanged callback merges the result back. Every change to the list, including each
 * alias keystroke, ends in SaveConfig, which puts List_Model back into the shared table.
 */
using BlazorComponent;
using CpsHelper.Spec.H1;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;


namespace ZentaRo.Pages.H1.Common.UserDefinedTone
{
    [Route("/H1/UserDefinedToneList")]
    public class UserDefinedToneList : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; } = default!;
        [Inject] private AvaloniaFileService FileService { get; set; } = default!;
        [Inject] private IPopupService PopupService { get; set; } = default!;

        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = default!;

        [Inject] private NavigationManager NavMan { get; set; } = default!;

        [Inject] private ISessionStorageService SessionStorageSer { get; set; } = default!;

        [Inject] private ILocalStorageService LocalStorageSer { get; set; } = default!;

        /// <summary>
        /// The full set of entries; it is the same list object that SaveConfig stores in the shared
        /// table, so in-place edits are what get saved.
        /// </summary>
        public List<H1_UserDefinedTone> List_Model { get; set; } = default!;

        /// <summary>
        /// The current page's rows, copied out of List_Model by PageChanged; the items are shared,
        /// so table edits write straight into List_Model.
        /// </summary>
        public List<H1_UserDefinedTone> PageList { get; set; } = default!;

        /// <summary>
        /// Rows per page, used for slicing, page count and the displayed row number.
        /// </summary>
        int PageListLen = 8;

        private int _page { get; set; } = 1;

        /// <summary>
        /// Total page count, kept equal to ceiling(List_Model.Count / PageListLen) by GetPageLen
        /// and passed to the paginator as Length.
        /// </summary>
        private int pageLength { get; set; } = 1;

        /// <summary>
        /// 0 when the dialog is adding a new entry, 1 when it is editing an existing one;
        /// OnEditCallBack branches on it.
        /// </summary>
        int EditType { get; set; } = default;

        /// <summary>
        /// Filled in by the component reference capture in BuildRenderTree, so OnAdd and EditItem
        /// can only open the dialog after the first render.
        /// </summary>
        private UserDefinedToneEdit UserDefinedToneEdit { get; set; }

        private H1_UserDefinedTone EditModel { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardTitle>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    titleBuilder.OpenComponent<MxButton>(4);
                    titleBuilder.AddAttribute(5, "Style", "margin-top:10px");
                    titleBuilder.AddAttribute(6, "Color", "primary");
                    titleBuilder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                    titleBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(9, T("Add"))));
                    titleBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
                cardBuilder.OpenComponent<MxCardText>(10);
                cardBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MsTable>(12);
                    textBuilder.AddAttribute(13, "FixedHeader", true);
                    textBuilder.AddAttribute(14, "Class", "cpstable1");
                    textBuilder.AddAttribute(15, "ChildContent", (RenderFragment)BuildTableContent);
                    textBuilder.CloseComponent();
                    textBuilder.OpenComponent<MxPagination>(16);
                    textBuilder.AddAttribute(17, "Length", pageLength);
                    textBuilder.AddAttribute(18, "OnInput", EventCallback.Factory.Create<int>(this, PageChanged));
                    textBuilder.AddAttribute(19, "Style", "");
                    textBuilder.AddAttribute(20, "Value", _page);
                    textBuilder.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => _page = value));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            // The edit dialog sits outside the card and receives the current EditModel and
            // EditType as parameters on each render.
            builder.OpenComponent<UserDefinedToneEdit>(22);
            builder.AddAttribute(23, "OnDataChanged", EventCallback.Factory.Create<H1_UserDefinedTone>(this, OnEditCallBack));
            builder.AddAttribute(24, "Model", EditModel);
            builder.AddAttribute(25, "PageType", EditType);
            builder.AddComponentReferenceCapture(26, value => UserDefinedToneEdit = (UserDefinedToneEdit)value);
            builder.CloseComponent();
        }

        private void BuildTableContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "thead");
            builder.OpenElement(1, "tr");
            builder.OpenElement(2, "th");
            builder.AddAttribute(3, "class", " text-start m-data-table__column--fixed-left first-fixed-column ");
            builder.AddAttribute(4, "style", "width: 80px;min-width: 60px;left: 0px;");
            builder.AddContent(5, T("Index"));
            builder.CloseElement();
            builder.OpenElement(6, "th");
            builder.AddAttribute(7, "class", "text-left");
            builder.AddContent(8, T("提示音列表别名"));
            builder.CloseElement();
            // Emits a frequency header and a duration header for each of the four tones; the loop
            // reuses sequence numbers 9 to 18, which Blazor accepts for repeated siblings from a
            // loop.
            for (int tone = 1; tone <= 4; tone++)
            {
                builder.OpenElement(9, "th");
                builder.AddAttribute(10, "class", "text-left");
                builder.AddContent(11, T("音频"));
                builder.AddContent(12, $"{tone} ");
                builder.AddContent(13, T("频率[Hz]"));
                builder.CloseElement();
                builder.OpenElement(14, "th");
                builder.AddAttribute(15, "class", "text-left");
                builder.AddContent(16, T("音频"));
                builder.AddContent(17, $"{tone} ");
                builder.AddContent(18, T("持续时间[ms]"));
                builder.CloseElement();
            }
            builder.OpenElement(19, "th");
            builder.AddAttribute(20, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
            builder.AddAttribute(21, "style", "width: 100px;min-width: 100px;right: 0px;");
            builder.AddContent(22, T("Operation"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(23, "tbody");
            if (PageList != null && PageList.Any())
            {
                for (int d = 0; d < PageList.Count; d++)
                {
                    var item = PageList[d];
                    // Row number across all pages, not within the page: on page 2, d = 0 gives 0 +
                    // 1 + (2 - 1) * 8 = 9.
                    int rowIndex = d + 1 + (_page - 1) * PageListLen;
                    builder.OpenElement(24, "tr");

                    builder.OpenElement(25, "td");
                    builder.AddAttribute(26, "class", "text-start m-data-table__column--fixed-left first-fixed-column ");
                    builder.AddAttribute(27, "style", "left: 0px;");
                    builder.AddContent(28, rowIndex);
                    builder.CloseElement();

                    builder.OpenElement(29, "td");
                    builder.OpenComponent<MxInput<string>>(30);
                    // Each keystroke trims the alias to 16 GB2312 bytes and saves the list.
                    builder.AddAttribute(31, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(item)));
                    builder.AddAttribute(32, "Label", "");
                    builder.AddAttribute(33, "Type", "string");
                    builder.AddAttribute(34, "Dense", true);
                    builder.AddAttribute(35, "SingleLine", true);
                    builder.AddAttribute(36, "Outlined", true);
                    builder.AddAttribute(37, "Style", "max-width:200px;min-width:150px;");
                    builder.AddAttribute(38, "Value", item.Alias);
                    builder.AddAttribute(39, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => item.Alias = value));
                    builder.AddAttribute(40, "ValueExpression", (Expression<Func<string>>)(() => item.Alias));
                    builder.CloseComponent();
                    builder.CloseElement();

                    // Each tone cell gets its own outer sequence number (41 to 48) because
                    // RenderToneInput opens a region whose inner numbering restarts at 0.
                    // Frequencies have a lower bound of 400 and durations 0.
                    RenderToneInput(builder, 41, item.Tone1Frequency, value => item.Tone1Frequency = value, () => item.Tone1Frequency, 400);
                    RenderToneInput(builder, 42, item.Tone1Duration, value => item.Tone1Duration = value, () => item.Tone1Duration, 0);
                    RenderToneInput(builder, 43, item.Tone2Frequency, value => item.Tone2Frequency = value, () => item.Tone2Frequency, 400);
                    RenderToneInput(builder, 44, item.Tone2Duration, value => item.Tone2Duration = value, () => item.Tone2Duration, 0);
                    RenderToneInput(builder, 45, item.Tone3Frequency, value => item.Tone3Frequency = value, () => item.Tone3Frequency, 400);
                    RenderToneInput(builder, 46, item.Tone3Duration, value => item.Tone3Duration = value, () => item.Tone3Duration, 0);
                    RenderToneInput(builder, 47, item.Tone4Frequency, value => item.Tone4Frequency = value, () => item.Tone4Frequency, 400);
                    RenderToneInput(builder, 48, item.Tone4Duration, value => item.Tone4Duration = value, () => item.Tone4Duration, 0);

                    builder.OpenElement(49, "td");
                    builder.AddAttribute(50, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
                    builder.AddAttribute(51, "style", "right: 0px;");
                    builder.OpenComponent<MxIcon>(52);
                    builder.AddAttribute(53, "Small", true);
                    builder.AddAttribute(54, "Class", "mr-2");
                    builder.AddAttribute(55, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(item)));
                    builder.AddAttribute(56, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(57, "iconfont mx-edit")));
                    builder.CloseComponent();
                    // Only the very first entry of the whole list (row number 1) has no delete
                    // icon, so it cannot be removed from the table.
                    if (rowIndex > 1)
                    {
                        builder.OpenComponent<MxIcon>(58);
                        builder.AddAttribute(59, "Small", true);
                        builder.AddAttribute(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(item)));
                        builder.AddAttribute(61, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(62, "iconfont mx-delete")));
                        builder.CloseComponent();
                    }
                    builder.CloseElement();

                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one numeric cell bound through the given setter and expression. The input limits
        /// are min (passed in), step 10 and max 2500.
        /// </summary>
        private void RenderToneInput(RenderTreeBuilder builder, int sequence, int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression, int min)
        {
            // The region lets the same inner sequence numbers 0 to 11 be used by all eight calls
            // without clashing in Blazor's diffing.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.OpenComponent<MxInput<int?>>(1);
            builder.AddAttribute(2, "Label", "");
            builder.AddAttribute(3, "Type", "number");
            builder.AddAttribute(4, "Dense", true);
            builder.AddAttribute(5, "SingleLine", true);
            builder.AddAttribute(6, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
            {
                prop.Min = min;
                prop.Step = 10;
                prop.Max = 2500;
            }));
            builder.AddAttribute(7, "Outlined", true);
            builder.AddAttribute(8, "Style", "max-width:200px;min-width:150px;");
            builder.AddAttribute(9, "Value", value);
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddAttribute(11, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        protected override async Task OnInitializedAsync()
        {

            List<H1_UserDefinedTone>? val = null;
            // The shared table may be null, may lack the key, or may hold a value of another type;
            // in each case val stays null and a default list is used.
            if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1Structs.H1_UserDefinedToneList)))
            {
                val = CpsHelper.Spec.H1Cps.H1_Table[nameof(H1Structs.H1_UserDefinedToneList)] as List<H1_UserDefinedTone>;
            }
            if (val != null)
            {
                List_Model = val;
            }
            else
            {
                // Seed entry with DataSheetIndex 0, so later Max(DataSheetIndex) + 1 values start
                // at 1.
                List_Model = new List<H1_UserDefinedTone>() { new H1_UserDefinedTone() { Alias = T("提示音列表") + " 1"
                ,  DataSheetIndex = 0 } };
            }

            // Shows the first page without calling PageChanged; _page is still 1 here.
            PageList = List_Model.Take(PageListLen).ToList();
            GetPageLen();
            await base.OnInitializedAsync();
        }

        private void OnAdd()
        {
            try
            {
                // The list is capped at 32 entries; the add dialog is not opened beyond that.
                if (List_Model.Count >= 32)
                {
                    _ = ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                // Picks the lowest number n from 1 to Count whose default alias is not already
                // used, or Count + 1 if all are taken. With aliases "<prefix> 1" and "<prefix> 3"
                // and a Count of 2, 1 is taken and 2 is free, so n = 2.
                var nextIndex = 1;
                while (nextIndex <= List_Model.Count && List_Model.Any(l => l.Alias.Equals($"{T("提示音列表")} {nextIndex}")))
                {
                    nextIndex++;
                }
                // The new entry gets one more than the highest DataSheetIndex, e.g. 0, 1, 4 gives
                // 5. DataSheetIndex is the key OnEditCallBack uses to find entries, so it must
                // stay unique.
                EditModel = new H1_UserDefinedTone { Alias = $"{T("提示音列表")} {nextIndex}", DataSheetIndex = List_Model.Max(l => l.DataSheetIndex) + 1 };
                EditType = 0;
                // The dialog works on EditModel and reports back through OnEditCallBack; nothing
                // is added to List_Model here.
                UserDefinedToneEdit.OnShowDlg();
            }
            catch (Exception)
            {}
        }
        private void EditItem(H1_UserDefinedTone item)
        {
            EditType = 1;
            // Passes the live list item itself, not a copy, to the dialog.
            EditModel = item;
            UserDefinedToneEdit.OnShowDlg();
        }
        private async Task InsertItem(H1_UserDefinedTone item)
        {
            try
            {
                // The new entry goes directly after the one whose DataSheetIndex matches item.
                int index = List_Model.FindIndex(l => l.DataSheetIndex == item.DataSheetIndex);
                var nextIndex = 1;
                while (nextIndex <= List_Model.Count && List_Model.Any(l => l.Alias.Equals($"{T("EncryptKey")} {nextIndex}")))
                {
                    nextIndex++;
                }
                var model = new H1_UserDefinedTone { Alias = $"{T("EncryptKey")} {nextIndex}", DataSheetIndex = List_Model.Max(l => l.DataSheetIndex) + 1 };
                // Pages are recounted and the current slice rebuilt before saving, so the table
                // reflects the insertion.
                List_Model.Insert(index + 1, model);
                GetPageLen();
                PageChanged();
                SaveConfig();

            }
            catch (Exception)
            {

            }
        }
        private async Task DeleteItem(H1_UserDefinedTone item)
        {
            // The last remaining entry is never removed.
            if (List_Model.Count == 1)
            {
                return;
            }
            List_Model.Remove(item);
            GetPageLen();
            // If removing the only row on the last page leaves _page past the end, step back. E.g.
            // 9 entries on page 2, delete the ninth: 8 entries give pageLength 1, so _page goes
            // from 2 to 1.
            if (_page > pageLength)
            {
                _page--;
            }
            PageChanged();
            SaveConfig();
            await InvokeAsync(StateHasChanged);
        }

        public void ValidateAlias(H1_UserDefinedTone item)
        {
            // The limit is on the GB2312 byte count, not the character count, so double-byte
            // characters use the budget twice as fast.
            if (GetGB2312Encoding().GetByteCount(item.Alias) > 16)
            {
                item.Alias = SubstringByBytes(item.Alias, 16);
            }
            SaveConfig();
        }

        private bool SaveConfig()
        {
            try
            {
                // Remove-then-Add replaces any earlier entry under the key with List_Model;
                // calling Add alone on an existing key would throw.
                if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1Structs.H1_UserDefinedToneList)))
                {
                    CpsHelper.Spec.H1Cps.H1_Table.Remove(nameof(H1Structs.H1_UserDefinedToneList));
                }
                CpsHelper.Spec.H1Cps.H1_Table.Add(nameof(H1Structs.H1_UserDefinedToneList), List_Model);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        private void GetPageLen()
        {
            // Ceiling division: 17 entries give 17 / 8 = 2, remainder 1, so 3 pages; 16 entries
            // give exactly 2.
            pageLength = List_Model.Count / PageListLen;
            if (List_Model.Count % PageListLen > 0)
            {
                pageLength++;
            }
        }

        private void PageChanged()
        {
            // Skips the rows of earlier pages, e.g. page 3 skips 16 and takes up to 8; a page past
            // the end yields an empty list.
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }

        /// <summary>
        /// 按byte截断字符串，支持汉字/ASCII
        /// </summary>
        public string SubstringByBytes(string value, int byteLength)
        {
            // Returns an empty string for null or empty input or a non-positive limit, and the
            // whole value when its encoded length already fits.
            var encoding = GetGB2312Encoding();
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
            {
                return string.Empty;
            }
            // 获取当前字符串的 byte 数组
            byte[] bytes = encoding.GetBytes(value);
            // 如果当前字符串的 byte 长度小于等于预期截断长度，直接返回原字符串
            if (bytes.Length <= byteLength)
            {
                return value;
            }
            int currentBytesLength = 0;  // 已截取字符串当前字节数
            int actureStrLength = 0;   // 已截取完整字符的字节数

            // 遍历字符串中的每一个字符
            for (int i = 0; i < bytes.Length; i++)
            {
                // 采用 GB2312 编码后汉字是 2 个字节组成，ASCII 码还是单字节组成，如果字符是汉字，则增加 2 个长度，如果是 ASCII 码，则增加 1 个长度
                int charLength = bytes[i] > 127 ? 2 : 1;
                // i advances one byte plus the extra byte of a double-byte character, so it always
                // lands on the start of a character.
                currentBytesLength += charLength;

                // 如果已累加的值大于预期截取长度，则停止截取
                if (currentBytesLength > byteLength)
                {
                    // Stops before a character that would cross the limit, so a double-byte
                    // character is never split. With 15 ASCII bytes and a limit of 16, the next
                    // double-byte character would reach 17, so only 15 bytes are kept.
                    break;
                }
                actureStrLength += charLength;
                i += charLength - 1;
            }

            // Decodes just the bytes of whole characters. For 10 ASCII characters followed by 4
            // double-byte characters (18 bytes) and a limit of 16, this gives the 10 ASCII
            // characters plus 3 double-byte characters.
            return encoding.GetString(bytes, 0, actureStrLength);
        }

        public System.Text.Encoding GetGB2312Encoding()
        {
            // GB2312 is not built into .NET Core encodings; registering the code-pages provider
            // makes GetEncoding able to find it. Registration happens on every call.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            return System.Text.Encoding.GetEncoding("GB2312");
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Queues an error or info snackbar through the injected popup service.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        private void OnEditCallBack(H1_UserDefinedTone model)
        {
            // In edit mode the entry with the same DataSheetIndex is replaced in place. In add
            // mode the entry is appended and the view jumps to the last page, where it appears.
            if (EditType == 1)
            {
                int index = List_Model.FindIndex(l => l.DataSheetIndex == model.DataSheetIndex);
                if (model != null)
                {
                    List_Model[index] = model;
                }
            }
            else
            {
                List_Model.Add(model);
                GetPageLen();
                _page = pageLength;
            }
            PageChanged();
            SaveConfig();
            // Called directly because this method is invoked from the child dialog's callback and
            // the updated rows must be shown.
            StateHasChanged();
        }
    }
}
