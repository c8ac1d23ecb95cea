/*
 * A Blazor page that lets the user keep a list of H1_AutoRptFreq entries, each with an editable
 * alias, shown eight rows per page with a pager. The list lives in the shared H1Cps.H1_Table
 * dictionary under "H1_AutoRptFreqList": it is read from there on start-up, or seeded with one
 * blank entry, and SaveConfig writes it back after every add, insert, delete or alias edit. Each
 * change to the list's size must run GetPageLen before PageChanged, because PageChanged slices
 * List_Model into PageList using _page, and _page may first be adjusted against the new
 * pageLength.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace ZentaRo.Pages.H1.List
{
    [Route($"/H1/{nameof(AutoRptFreq)}")]
    public class AutoRptFreq : ProComponentBase{
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        
        /// <summary>
        /// Current page, counted from 1; it is kept in step with the pager through ValueChanged.
        /// </summary>
        private int _page { get;  set; }  = 1;
        /// <summary>
        /// Rows per page, used both for slicing PageList and for computing the displayed row
        /// numbers.
        /// </summary>
        private int PageListLen = 8;
        /// <summary>
        /// Number of pages, recomputed by GetPageLen and passed to the pager as its Length.
        /// </summary>
        private int pageLength { get;  set; } = 1;
        /// <summary>
        /// The full list; after start-up it is the same instance that is stored in H1_Table, so
        /// edits to its items change the shared table too.
        /// </summary>
        public List<H1_AutoRptFreq> List_Model { get; set; }
        /// <summary>
        /// The slice of List_Model shown on the current page; the table renders only these rows.
        /// </summary>
        public List<H1_AutoRptFreq> PageList { get; set; }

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

                cardBuilder.OpenComponent<MxCardText>(11);
                cardBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MsTable>(13);
                    textBuilder.AddAttribute(14, "FixedHeader", true);
                    textBuilder.AddAttribute(15, "Class", "cpstable1");
                    textBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(tableBuilder =>
                    {
                        tableBuilder.OpenElement(17, "thead");
                        tableBuilder.OpenElement(18, "tr");
                        tableBuilder.OpenElement(19, "th");
                        tableBuilder.AddContent(20, T("Index"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(22, "th");
                        tableBuilder.AddAttribute(23, "class", "text-left");
                        tableBuilder.AddContent(24, T("KeyAlias"));
                        tableBuilder.CloseElement();
                        tableBuilder.OpenElement(26, "th");
                        tableBuilder.AddAttribute(27, "class", "text-center");
                        tableBuilder.AddContent(28, T("Operation"));
                        tableBuilder.CloseElement();
                        tableBuilder.CloseElement();
                        tableBuilder.CloseElement();

                        tableBuilder.OpenElement(30, "tbody");
                        if (PageList != null && PageList.Any())
                        {
                            for (int d = 0; d < PageList.Count; d++)
                            {
                                H1_AutoRptFreq item = PageList[d];
                                // Absolute position of the row in the whole list, e.g. page 2, d =
                                // 0 gives 0 + 1 + 1 * 8 = 9.
                                int rowNumber = d + 1 + (_page - 1) * PageListLen;
                                tableBuilder.OpenElement(31, "tr");
                                tableBuilder.OpenElement(32, "td");
                                tableBuilder.AddAttribute(33, "style", "left: 0px;");
                                tableBuilder.AddContent(34, rowNumber);
                                tableBuilder.CloseElement();

                                tableBuilder.OpenElement(36, "td");
                                tableBuilder.OpenComponent<MxInput<string>>(37);
                                // Every keystroke calls ValidateAlias, which trims the alias to 16
                                // GB2312 bytes and saves the list.
                                tableBuilder.AddAttribute(38, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(item)));
                                tableBuilder.AddAttribute(39, "Label", "");
                                tableBuilder.AddAttribute(40, "Type", "string");
                                tableBuilder.AddAttribute(41, "Dense", true);
                                tableBuilder.AddAttribute(42, "SingleLine", true);
                                tableBuilder.AddAttribute(43, "Outlined", true);
                                tableBuilder.AddAttribute(44, "Style", "max-width:200px;min-width:150px;");
                                tableBuilder.AddAttribute(45, "Value", item.Alias);
                                // The edit is written straight into the list item, so no separate
                                // copy needs syncing back.
                                tableBuilder.AddAttribute(46, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => item.Alias = value));
                                tableBuilder.AddAttribute(47, "ValueExpression", (Expression<Func<string>>)(() => item.Alias));
                                tableBuilder.CloseComponent();
                                tableBuilder.CloseElement();

                                tableBuilder.OpenElement(49, "td");
                                tableBuilder.AddAttribute(50, "class", "text-center");
                                tableBuilder.AddAttribute(51, "style", "right: 0px;");
                                // Only the very first row of the whole list has no delete icon, so
                                // the list cannot be emptied from the table.
                                if (rowNumber > 1)
                                {
                                    tableBuilder.OpenComponent<MxIcon>(52);
                                    tableBuilder.AddAttribute(53, "Small", true);
                                    tableBuilder.AddAttribute(54, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(item)));
                                    tableBuilder.AddAttribute(55, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(56, "iconfont mx-delete")));
                                    tableBuilder.CloseComponent();
                                }
                                tableBuilder.CloseElement();
                                tableBuilder.CloseElement();
                            }
                        }
                        tableBuilder.CloseElement();
                    }));
                    textBuilder.CloseComponent();

                    textBuilder.OpenComponent<MxPagination>(58);
                    textBuilder.AddAttribute(59, "Length", pageLength);
                    // Choosing a page rebuilds PageList for the new _page.
                    textBuilder.AddAttribute(60, "OnInput", EventCallback.Factory.Create<int>(this, PageChanged));
                    textBuilder.AddAttribute(61, "Style", "");
                    textBuilder.AddAttribute(62, "Value", _page);
                    textBuilder.AddAttribute(63, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => _page = value));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override Task OnInitializedAsync()
        {
            List<H1_AutoRptFreq> AutoRptFreqList = null; 
            // The stored object is cast with "as", so a value of another type gives null and falls
            // through to the seeded default.
            if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_AutoRptFreqList"))
            {
                AutoRptFreqList = CpsHelper.Spec.H1Cps.H1_Table["H1_AutoRptFreqList"] as List<H1_AutoRptFreq>;
            }
            if (AutoRptFreqList != null)
            {
                List_Model = AutoRptFreqList;
            }
            else
            {
                string inputStr = string.Empty;
               using (Aes aes = Aes.Create())
                {
                    
                    string key = GetGB2312Encoding().GetString(aes.Key);
                } 
               
                // Without saved data, the page starts with a single blank entry, so later code can
                // count on at least one item.
                List_Model = new List<H1_AutoRptFreq>()
                {
                   new H1_AutoRptFreq()
                    {
                        
                    }
                };
            }
            // The first page is shown on start-up, with at most PageListLen items.
            PageList = List_Model.Take(PageListLen).ToList();
            GetPageLen();
            return base.OnInitializedAsync();
        }
        private void OnAdd()
        { 
            try
            {
                // The list is capped at 32 entries; the 33rd add shows an error snackbar and
                // changes nothing.
                if (List_Model.Count >= 32)
                {
                    ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                string inputStr = string.Empty;
                using (Aes aes = Aes.Create())
                {
                     
                   string key =   Convert.ToHexString(aes.Key);
                }
                H1_AutoRptFreq entity = null;
                int index = 1;
                // Finds the smallest number not yet used in an alias of the form "<EncryptKey
                // text> n", checking only up to Count, e.g. aliases 1 and 3 with Count 2 give 2;
                // if 1..Count are all taken the result is Count + 1.
                while(index <= List_Model.Count&&List_Model.Any(l => string.Equals(l.Alias, $"{T("EncryptKey")} {index}"))){
                    index++;
                }
                entity = new H1_AutoRptFreq
                { 
                    Alias = $"{T("EncryptKey")} {index }",
                    DataSheetIndex = List_Model.Max(l => l.DataSheetIndex) + 1
                };
                    
                List_Model.Add(entity);
                 
                GetPageLen();
                // Jumps to the last page so the new row is visible, e.g. 8 items plus one make 2
                // pages and page 2 shows item 9.
                _page = pageLength;
                PageChanged();
             
                SaveConfig();
            }
            catch (Exception e)
            { 
                // Any failure while adding is logged and leaves the page as it is.
                LogsUtil.Info(e.ToString());
                return; 
            }
        }
        private async Task InsertItem(H1_AutoRptFreq item)
        { 

            try
            {
                // The item is located by DataSheetIndex rather than by reference; if none matches,
                // FindIndex gives -1 and the new entry goes in at position 0.
                int currentIndex = List_Model.FindIndex(l => { return l.DataSheetIndex == item.DataSheetIndex; });
                string inputStr = string.Empty;
                using (Aes aes = Aes.Create())
                {
                    
                    string key = Convert.ToHexString(aes.Key);
                }
                H1_AutoRptFreq entity = null;
                int index = 1;
                // Same free-number search as in OnAdd.
                while (index <= List_Model.Count && List_Model.Any(l => string.Equals(l.Alias, $"{T("EncryptKey")} {index}")))
                {
                    index++;
                }
                entity = new H1_AutoRptFreq
                { 
                    Alias = $"{T("EncryptKey")} {index }",
                    DataSheetIndex = List_Model.Max(l => l.DataSheetIndex) + 1
                };
                // The new entry goes directly after the given item; unlike OnAdd this checks no
                // 32-entry cap and keeps the current page.
                List_Model.Insert(currentIndex + 1, entity);
                 
                GetPageLen();
                PageChanged();
             
                SaveConfig();
            }
            catch (Exception e)
            { 
                // Any failure while inserting is logged and leaves the page as it is.
                LogsUtil.Info(e.ToString());
                return; 
            } 
        }

        private async Task DeleteItem(H1_AutoRptFreq item)
        { 
            // The last remaining entry is never removed.
            if (List_Model.Count == 1)
                return;
            // Removal is by reference, so the item must be the instance taken from List_Model.
            List_Model.Remove(item);
            
            GetPageLen();
            // If the removal emptied the last page, step back one, e.g. 9 items on page 2, delete
            // one, 8 items give 1 page, so _page becomes 1.
            if (_page > pageLength)
                _page -= 1;
            PageChanged();

             SaveConfig(); 
            // An explicit re-render is requested after the list and page have changed.
            await InvokeAsync(StateHasChanged); 
        }
        public void ValidateAlias(H1_AutoRptFreq item)
        {
            // The limit is measured in GB2312 bytes, not characters, so eight characters encoded
            // as two bytes each already reach it.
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
                // Removing before adding avoids the duplicate-key exception of Dictionary.Add; if
                // H1_Table is null the access throws, the error is logged and false is returned.
                if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_AutoRptFreqList")) CpsHelper.Spec.H1Cps.H1_Table.Remove("H1_AutoRptFreqList");
                CpsHelper.Spec.H1Cps.H1_Table.Add("H1_AutoRptFreqList", List_Model);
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

            // Ceiling division, e.g. 17 items give 17 / 8 = 2, remainder 1, so 3 pages; an empty
            // list gives 0.
            pageLength = List_Model.Count / PageListLen;
            if (List_Model.Count % PageListLen > 0)
                pageLength++;
        }
        private void PageChanged()
        {
            // Skips the earlier pages and takes one page, e.g. page 3 of 17 items skips 16 and
            // holds only item 17.
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }
        public string SubstringByBytes(string value, int byteLength)
        {
            Encoding encoding = GetGB2312Encoding();
            // Null or empty input, or a non-positive limit, yields an empty string.
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
                return string.Empty;
            byte[] bytes = encoding.GetBytes(value);
            // Text that already fits is returned unchanged, with no scan.
            if (bytes.Length <= byteLength)
                return value;
            int byteSum = 0;
            int charIndex = 0;
            // Estimates bytes per character, counting those above 255 as two and others as one,
            // and stops before the limit is passed, e.g. nine such characters with a limit of 16
            // give 16 bytes after eight, so eight characters are kept.
            for (int i = 0; i < value.Length; i++)
            {
                byteSum += value[i] > 255 ? 2 : 1;
                if (byteSum > byteLength)
                    break;
                charIndex++;
            }
            return value.Substring(0, charIndex);
        }
        public Encoding GetGB2312Encoding()
        {
            // GB2312 is not built into .NET Core, so the code-page provider is registered before
            // the lookup; this happens on every call.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }
        private Task ShowMsgInfo(string content, BlazorComponent.AlertTypes type)
        { 
            // Queues a snackbar message with the given alert type; the returned task is not
            // awaited by OnAdd.
            return PopupService.EnqueueSnackbarAsync(content, type);
        }
    }
}
