/*
 * Blazor page, built in code rather than markup, that edits a list of user-defined tone entries,
 * each holding an alias and four frequency/duration pairs, kept in the shared NR40Cps.NR40_Table
 * under "NR40_UserDefinedToneList". The list is loaded once on initialization, shown eight rows at
 * a time in a table with a paginator, and written back to the table by SaveConfig after cell alias
 * edits, deletions and dialog results. Adding and editing go through the UserDefinedToneEdit
 * dialog: OnAdd or EditItem set EditModel and EditType, open the dialog, and the dialog reports
 * back through OnEditCallBack. List_Model is the full list and PageList the current page's slice,
 * so any change to List_Model must be followed by GetPageLen and PageChanged to keep the table in
 * step.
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
using ZentaRo.Model;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Common.UserDefinedTone
{
    [Route("/NR40/UserDefinedToneList")]
    public class UserDefinedToneList : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }

        [Inject]
        private AvaloniaFileService FileService { get; set; }

        /// <summary>
        /// Used by ShowMsgInfo to show snackbar messages.
        /// </summary>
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
        /// One-based number of the page being shown; both row numbering and the PageChanged slice
        /// are computed from it.
        /// </summary>
        private int _page { get; set; } = 1;

        /// <summary>
        /// Full list of entries; after SaveConfig the table entry refers to this same list
        /// instance.
        /// </summary>
        public List<NR40_UserDefinedTone> List_Model { get; set; }

        /// <summary>
        /// Slice of List_Model displayed in the table; rebuilt only by OnInitializedAsync and
        /// PageChanged, so it goes stale if List_Model changes without a following PageChanged.
        /// </summary>
        public List<NR40_UserDefinedTone> PageList { get; set; }

        /// <summary>
        /// Rows per page, used by the paging slice, the page count and the displayed row numbers.
        /// </summary>
        private int PageListLen = 8;

        /// <summary>
        /// Page count given to the paginator, kept equal to the ceiling of List_Model.Count over
        /// PageListLen by GetPageLen.
        /// </summary>
        private int pageLength { get; set; } = 1;

        /// <summary>
        /// 0 while adding and 1 while editing; passed to the dialog as PageType and read by
        /// OnEditCallBack to choose between appending and replacing.
        /// </summary>
        private int EditType { get; set; }

        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree, so it is set only after
        /// the first render.
        /// </summary>
        private UserDefinedToneEdit UserDefinedToneEdit { get; set; }

        /// <summary>
        /// Entry handed to the dialog as Model: a fresh entry when adding, the list's own instance
        /// when editing.
        /// </summary>
        private NR40_UserDefinedTone EditModel { get; set; }


        protected override async Task OnInitializedAsync()
        {
            // The as cast yields null both when the stored value is null and when it is not a List
            // of this type, and either case falls through to the default list.
            List<NR40_UserDefinedTone> list = NR40Cps.NR40_Table["NR40_UserDefinedToneList"] as List<NR40_UserDefinedTone>;

            if (list != null)
            {
                List_Model = list;
            }
            else
            {
                // Default list with a single entry so the page never starts empty; DataSheetIndex
                // 0 is the base from which OnAdd counts upward.
                List_Model =
                [
                    new NR40_UserDefinedTone()
                    {
                        Alias = T("提示音列表") + " 1",
                        DataSheetIndex = 0,
                    }
                ];
            }

            // The first page is shown because _page starts at 1.
            PageList = List_Model.Take(PageListLen).ToList();
            GetPageLen();
            await base.OnInitializedAsync();
        }

        #region 页面布局

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Writes one header cell consuming sequence numbers seq to seq+4, which is why the
            // calls below step by 6.
            void AddToneHeader(RenderTreeBuilder b, int seq, string toneNo, string caption)
            {
                b.OpenElement(seq, "th");
                b.AddAttribute(seq + 1, "class", "text-left");
                b.AddContent(seq + 2, T("音频"));
                b.AddContent(seq + 3, toneNo);
                b.AddContent(seq + 4, T(caption));
                b.CloseElement();
            }

            // Writes one numeric input cell consuming seq to seq+11, hence the step of 13 between
            // the row calls (101, 114 … 192), which leaves 205 free for the operation cell; each
            // position keeps fixed sequence numbers so the render diff can match frames across
            // renders.
            void AddToneInput(RenderTreeBuilder b, int seq, int? value, Action<int?> setter, Expression<Func<int?>> expression, int min)
            {
                b.OpenElement(seq, "td");
                b.OpenComponent<MxInput<int?>>(seq + 1);
                b.AddComponentParameter(seq + 2, "Label", "");
                b.AddComponentParameter(seq + 3, "Type", "number");
                b.AddComponentParameter(seq + 4, "Dense", true);
                b.AddComponentParameter(seq + 5, "SingleLine", true);
                // Inputs accept values from min up to 2500 in steps of 10; frequency cells pass
                // 400 as min and duration cells pass 0.
                b.AddComponentParameter(seq + 6, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
                {
                    prop.Min = min;
                    prop.Step = 10;
                    prop.Max = 2500;
                }));
                b.AddComponentParameter(seq + 7, "Outlined", true);
                b.AddComponentParameter(seq + 8, "Style", "max-width:200px;min-width:150px;");
                b.AddComponentParameter(seq + 9, "Value", value);
                // The setter writes straight into the entry property without calling SaveConfig;
                // the table sees the change only because it holds this same list instance once
                // loaded from it or saved.
                b.AddComponentParameter(seq + 10, "ValueChanged", EventCallback.Factory.Create<int?>(this, setter));
                b.AddComponentParameter(seq + 11, "ValueExpression", expression);
                b.CloseComponent();
                b.CloseElement();
            }

            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardTitle>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(title =>
                {
                    title.OpenComponent<MxButton>(4);
                    title.AddComponentParameter(5, "Style", "margin-top:10px");
                    title.AddComponentParameter(6, "Color", "primary");
                    // The new row appears only after the dialog reports back through
                    // OnEditCallBack.
                    title.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
                    title.AddAttribute(8, "ChildContent", (RenderFragment)(b => b.AddContent(9, T("Add"))));
                    title.CloseComponent();
                }));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(11);
                card.AddAttribute(12, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MsTable>(13);
                    text.AddComponentParameter(14, "FixedHeader", true);
                    text.AddComponentParameter(15, "Class", "cpstable1");
                    text.AddAttribute(16, "ChildContent", (RenderFragment)(table =>
                    {
                        table.OpenElement(17, "thead");
                        table.OpenElement(18, "tr");
                        table.OpenElement(19, "th");
                        table.AddAttribute(20, "class", " text-start m-data-table__column--fixed-left first-fixed-column ");
                        table.AddAttribute(21, "style", "width: 80px;min-width: 60px;left: 0px;");
                        table.AddContent(22, T("Index"));
                        table.CloseElement();
                        table.OpenElement(24, "th");
                        table.AddAttribute(25, "class", "text-left");
                        table.AddContent(26, T("提示音列表别名"));
                        table.CloseElement();
                        AddToneHeader(table, 28, "1 ", "频率[Hz]");
                        AddToneHeader(table, 34, "1 ", "持续时间[ms]");
                        AddToneHeader(table, 40, "2 ", "频率[Hz]");
                        AddToneHeader(table, 46, "2 ", "持续时间[ms]");
                        AddToneHeader(table, 52, "3 ", "频率[Hz]");
                        AddToneHeader(table, 58, "3 ", "持续时间[ms]");
                        AddToneHeader(table, 64, "4 ", "频率[Hz]");
                        AddToneHeader(table, 70, "4 ", "持续时间[ms]");
                        table.OpenElement(76, "th");
                        table.AddAttribute(77, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
                        table.AddAttribute(78, "style", "width: 100px;min-width: 100px;right: 0px;");
                        table.AddContent(79, T("Operation"));
                        table.CloseElement();
                        table.CloseElement();
                        table.CloseElement();

                        table.OpenElement(81, "tbody");
                        // With an empty or null slice the body is left with no rows.
                        if (PageList != null && PageList.Any())
                        {
                            for (int d = 0; d < PageList.Count; d++)
                            {
                                // item is declared inside the loop, so each row's lambdas capture
                                // their own entry rather than the last one.
                                NR40_UserDefinedTone item = PageList[d];
                                // Number across all pages, e.g. the third row (d = 2) on page 2
                                // gives 2 + 1 + 8 = 11.
                                int rowNo = d + 1 + (_page - 1) * PageListLen;
                                table.OpenElement(82, "tr");
                                table.OpenElement(83, "td");
                                table.AddAttribute(84, "class", "text-start m-data-table__column--fixed-left first-fixed-column ");
                                table.AddAttribute(85, "style", "left: 0px;");
                                table.AddContent(86, rowNo);
                                table.CloseElement();

                                table.OpenElement(88, "td");
                                table.OpenComponent<MxInput<string>>(89);
                                // Each input event trims the alias to the byte limit and saves the
                                // list; see ValidateAlias.
                                table.AddComponentParameter(90, "OnInput", EventCallback.Factory.Create<string>(this, () => ValidateAlias(item)));
                                table.AddComponentParameter(91, "Label", "");
                                table.AddComponentParameter(92, "Type", "string");
                                table.AddComponentParameter(93, "Dense", true);
                                table.AddComponentParameter(94, "SingleLine", true);
                                table.AddComponentParameter(95, "Outlined", true);
                                table.AddComponentParameter(96, "Style", "max-width:200px;min-width:150px;");
                                table.AddComponentParameter(97, "Value", item.Alias);
                                table.AddComponentParameter(98, "ValueChanged", EventCallback.Factory.Create<string>(this, v => item.Alias = v));
                                table.AddComponentParameter(99, "ValueExpression", (Expression<Func<string>>)(() => item.Alias));
                                table.CloseComponent();
                                table.CloseElement();

                                AddToneInput(table, 101, item.Tone1Frequency, v => item.Tone1Frequency = v, () => item.Tone1Frequency, 400);
                                AddToneInput(table, 114, item.Tone1Duration, v => item.Tone1Duration = v, () => item.Tone1Duration, 0);
                                AddToneInput(table, 127, item.Tone2Frequency, v => item.Tone2Frequency = v, () => item.Tone2Frequency, 400);
                                AddToneInput(table, 140, item.Tone2Duration, v => item.Tone2Duration = v, () => item.Tone2Duration, 0);
                                AddToneInput(table, 153, item.Tone3Frequency, v => item.Tone3Frequency = v, () => item.Tone3Frequency, 400);
                                AddToneInput(table, 166, item.Tone3Duration, v => item.Tone3Duration = v, () => item.Tone3Duration, 0);
                                AddToneInput(table, 179, item.Tone4Frequency, v => item.Tone4Frequency = v, () => item.Tone4Frequency, 400);
                                AddToneInput(table, 192, item.Tone4Duration, v => item.Tone4Duration = v, () => item.Tone4Duration, 0);

                                table.OpenElement(205, "td");
                                table.AddAttribute(206, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
                                table.AddAttribute(207, "style", "right: 0px;");
                                table.OpenComponent<MxIcon>(208);
                                table.AddComponentParameter(209, "Small", true);
                                table.AddComponentParameter(210, "Class", "mr-2");
                                table.AddComponentParameter(211, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditItem(item)));
                                table.AddAttribute(212, "ChildContent", (RenderFragment)(b => b.AddContent(213, "iconfont mx-edit")));
                                table.CloseComponent();
                                // Row 1 of the whole list gets no delete icon, so the first entry
                                // cannot be deleted from the table.
                                if (rowNo > 1)
                                {
                                    table.OpenComponent<MxIcon>(214);
                                    table.AddComponentParameter(215, "Small", true);
                                    table.AddComponentParameter(216, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(item)));
                                    table.AddAttribute(217, "ChildContent", (RenderFragment)(b => b.AddContent(218, "iconfont mx-delete")));
                                    table.CloseComponent();
                                }
                                table.CloseElement();
                                table.CloseElement();
                            }
                        }
                        table.CloseElement();
                    }));
                    text.CloseComponent();

                    text.OpenComponent<MxPagination>(220);
                    // pageLength bounds the paginator; OnInput rebuilds the slice and ValueChanged
                    // stores the new page number.
                    text.AddComponentParameter(221, "Length", pageLength);
                    text.AddComponentParameter(222, "OnInput", EventCallback.Factory.Create<int>(this, PageChanged));
                    text.AddComponentParameter(223, "Style", "");
                    text.AddComponentParameter(224, "Value", _page);
                    text.AddComponentParameter(225, "ValueChanged", EventCallback.Factory.Create<int>(this, v => _page = v));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            // The dialog sits outside the card and is always rendered; its reference capture is
            // what lets OnAdd and EditItem open it.
            builder.OpenComponent<UserDefinedToneEdit>(227);
            builder.AddComponentParameter(228, "OnDataChanged", EventCallback.Factory.Create<NR40_UserDefinedTone>(this, OnEditCallBack));
            builder.AddComponentParameter(229, "Model", EditModel);
            builder.AddComponentParameter(230, "PageType", EditType);
            builder.AddComponentReferenceCapture(231, r => UserDefinedToneEdit = (UserDefinedToneEdit)r);
            builder.CloseComponent();
        }

        #endregion

        #region 按钮事件

        /// <summary>
        /// 新增按钮
        /// </summary>
        private void OnAdd()
        {
            try
            {
                // Cap of 32 entries; at the cap an error snackbar is shown and no dialog opens.
                if (List_Model.Count >= 32)
                {
                    _ = ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }

                // Finds the lowest unused number for the default alias. With aliases ending " 1"
                // and " 3" (Count 2), 1 is taken and 2 is free, so index is 2; if 1 to Count are
                // all taken, the bound stops at Count+1, which Count entries cannot all occupy.
                int index = 1;
                while (index <= List_Model.Count && List_Model.Any(l => l.Alias.Equals($"{T("提示音列表")} {index}")))
                {
                    index++;
                }
                // DataSheetIndex is one above the current maximum so it stays unique, which
                // OnEditCallBack relies on when it looks entries up by it.
                EditModel = new NR40_UserDefinedTone()
                {
                    Alias = $"{T("提示音列表")} {index}",
                    DataSheetIndex = List_Model.Max(l => l.DataSheetIndex) + 1
                };
                // Add mode; the entry is not in List_Model yet, and OnEditCallBack appends it when
                // the dialog returns.
                EditType = 0;
                UserDefinedToneEdit.OnShowDlg();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 编辑按钮
        /// </summary>
        private void EditItem(NR40_UserDefinedTone item)
        {
            // Edit mode with the list's own instance, so OnEditCallBack can find it by
            // DataSheetIndex and replace it at the same position.
            EditType = 1;
            EditModel = item;
            UserDefinedToneEdit.OnShowDlg();
        }

        /// <summary>
        /// 插入按钮
        /// </summary>
        private async Task InsertItem(NR40_UserDefinedTone item)
        {
            try
            {
                // Position of the given entry; the new entry goes right after it. If none matches,
                // FindIndex gives -1 and the insert lands at position 0.
                int index = List_Model.FindIndex(l => l.DataSheetIndex == item.DataSheetIndex);

                // Same lowest-free-number search as OnAdd, but built on the "EncryptKey" caption.
                int index1 = 1;
                while (index1 <= List_Model.Count && List_Model.Any(l => l.Alias.Equals($"{T("EncryptKey")} {index1}")))
                {
                    index1++;
                }
                NR40_UserDefinedTone model = new NR40_UserDefinedTone()
                {
                    Alias = $"{T("EncryptKey")} {index1}",
                    DataSheetIndex = List_Model.Max(l => l.DataSheetIndex) + 1
                };

                // Inserting changes List_Model directly, so page count, current slice and the
                // table entry are refreshed in that order.
                List_Model.Insert(index + 1, model);
                GetPageLen();
                PageChanged();
                SaveConfig();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        private async Task DeleteItem(NR40_UserDefinedTone item)
        {
            // At least one entry is always kept.
            if (List_Model.Count == 1)
            {
                return;
            }
            // Removes by reference, which matches because item comes from PageList, a slice
            // holding the same instances as List_Model.
            List_Model.Remove(item);
            GetPageLen();
            // Steps back a page when the last page empties, e.g. 9 entries on page 2, deleting the
            // 9th leaves 8, pageLength becomes 1, so _page becomes 1.
            if (_page > pageLength)
            {
                _page--;
            }
            PageChanged();
            SaveConfig();
            // Re-renders so the table and paginator show the new slice and page count.
            await InvokeAsync(StateHasChanged);
        }
        #endregion

        #region 表格单项改变校验数据
        public void ValidateAlias(NR40_UserDefinedTone item)
        {
            // The limit is 16 bytes in GB2312, not 16 characters; a character taking two bytes in
            // that encoding counts double, so 8 such characters already reach it.
            if (CommUtil.GetGB2312Encoding().GetByteCount(item.Alias) > 16)
            {
                // Cut to at most 16 bytes by the shared utility before saving.
                item.Alias = CommUtil.SubstringByBytes(item.Alias, 16);
            }
            SaveConfig();
        }
        #endregion

        #region 界面逻辑

        private bool SaveConfig()
        {
            try
            {
                // Remove then Add replaces the value under the same key; the stored value is
                // List_Model itself, so later in-place edits to its entries are visible through
                // the table.
                NR40Cps.NR40_Table.Remove("NR40_UserDefinedToneList");
                NR40Cps.NR40_Table.Add("NR40_UserDefinedToneList", List_Model);
                return true;
            }
            catch (Exception e)
            {
                // Failures are logged and reported as false; callers here ignore the return value.
                LogsUtil.Info(e.ToString());
                return false;
            }
        }


        #region 分页事件
        /// <summary>
        /// 分页长度
        /// </summary>
        private void GetPageLen()
        {
            // Ceiling division: 17 entries give 17 / 8 = 2 with remainder 1, so 3 pages, while 16
            // give exactly 2.
            pageLength = List_Model.Count / PageListLen;
            if (List_Model.Count % PageListLen > 0)
            {
                pageLength++;
            }
        }

        /// <summary>
        /// 修改页面
        /// </summary>
        private void PageChanged()
        {
            // Page 3 skips 16 entries and takes up to 8; a page past the end yields an empty
            // slice.
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }
        #endregion

        #region 通用方法
        /// <summary>
        /// 显示消息
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Enqueues a snackbar carrying the given text and alert type.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// 增加修改回调
        /// </summary>
        private void OnEditCallBack(NR40_UserDefinedTone model)
        {
            // Edit result: the entry is located by its DataSheetIndex and replaced at the same
            // position.
            if (EditType == 1)
            {
                //修改回调
                int index = List_Model.FindIndex(l => l.DataSheetIndex == model.DataSheetIndex);
                if(model != null)
                {
                    List_Model[index] = model;
                }
            }
            else
            {
                //添加回调
                List_Model.Add(model);
                // Add result: after appending, the page count is recomputed and the view jumps to
                // the last page so the new row is on screen.
                GetPageLen();
                _page = pageLength;
            }
            // Runs after both branches and depends on _page already being set above, then stores
            // the list and re-renders.
            PageChanged();
            SaveConfig();
            StateHasChanged();

        }
        #endregion
        #endregion

    }
}
