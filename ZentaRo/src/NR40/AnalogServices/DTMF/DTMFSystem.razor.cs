/*
 * A Blazor page that lists, edits, exports and imports DTMF system records kept under the
 * "NR40_DTMFSystemList" key of NR40Cps.NR40_Table, with its markup built in C# instead of Razor.
 * On start it takes the list from that table, or creates and saves one default record, and fills
 * the option lists that map stored integer codes to display text. It then numbers every record and
 * fills its display-name fields. A clicked row switches its cells to selectors and inputs bound to
 * the record, and SaveConfig puts the current List_Model back into the table. CSV export and
 * import run through CSVHelper with DTMFSystemMap, after SetCsvFileName and SetEnum have set up
 * its shared column models; an import with mismatched values keeps its rows in
 * ImportDTMFSystemList and opens a dialog that can download them with their error text.
 */
using BlazorComponent;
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
using Mxl.Web.Services;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.NR40;
using ZentaRo.Model.Spec.NR40.CSVMap.DTMF;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Model.VM;
using ZentaRo.Pages.H1.Components;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Linq.Expressions;
using System.Reflection;
using AvaloniaFileService = ZentaRo.Services.AvaloniaFileService;
using ISessionStorageService = ZentaRo.Services.ISessionStorageService;

namespace ZentaRo.Pages.NR40.AnalogServices.DTMF
{
    /// <summary>
    /// The render tree is written by hand in BuildRenderTree and the RenderFragment helpers below,
    /// so layout changes go there rather than into markup.
    /// </summary>
    [Route("/NR40/DTMFSystem")]
    public class DTMFSystem: ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }

        /// <summary>
        /// Supplies the paths for CSV export, import and the error download; an empty path from
        /// either call ends that operation before anything is read or written.
        /// </summary>
        [Inject] private AvaloniaFileService FileService { get; set; }

        /// <summary>
        ///  弹窗
        /// </summary>
        [Inject] private IPopupService PopupService { get; set; }

        [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject] NavigationManager NavMan { get; set; }

        [Inject] ISessionStorageService SessionStorageSer { get; set; }

        [Inject] ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// list分页
        /// </summary>
        private int _page { get; set; } = 1;

        /// <summary>
        /// page size
        /// </summary>
        int PageListLen = 8; // 默认一页8条数据

        /// <summary>
        /// 初始化页面数
        /// </summary>
        private int pageLength { get; set; } = 1;

        /// <summary>
        /// 表格单元格样式
        /// </summary>
        private const string CellStyle = "padding: 0 3px;max-width:100px;min-width:80px;";

        /// <summary>
        /// 编辑控件样式
        /// </summary>
        private const string EditorStyle = "max-width:100px;min-width:80px;";

        /// <summary>
        /// 表头 (左对齐列)
        /// </summary>
        private static readonly string[] LeftHeaderTitles =
        {
            "DTMFSpeed[ms]",
            "FirstDigitDelayTime[ms]",
            "FirstDigitTime[ms]",
            "and*#Tone",
            "DCodeAssignment[s]",
            "DTMFSideTone",
            "PTT-IDBOTCode",
            "PTT-IDEOTCode",
            "GroupCode",
            "MiddleCode",
            "DTMFSignaling",
            "AutoResetTimer",
            "DeadBeatDisable(RX)",
            "DeadBeatDisable(RXandTX)"
        };

        /// <summary>
        /// The records on screen; after start this is the same object stored in NR40Cps.NR40_Table,
        /// so setters bound in the rows change the shared data directly. A successful import
        /// replaces it with a new list, and SaveConfig then puts that list into the table.
        /// </summary>
        [Parameter]
        public List<NR40_DTMFSystem> List_Model { get; set; }

        /// <summary>
        /// A page of List_Model holding at most PageListLen (8) records, rebuilt by PageChanged
        /// from _page; the table body is drawn from List_Model through Virtualize, not from this
        /// slice.
        /// </summary>
        public List<NR40_DTMFSystem> PageList { get; set; }

        /// <summary>
        /// Each option list maps a stored code (Id) to display text (Name). FormatterItem reads
        /// them to fill the *Name fields, and SetEnum finds them by reflection under the name
        /// FieldName + "List", so their public field names are tied to the CSV column models.
        /// </summary>
        public List<ComBoboxType> DigitSpeedList = new List<ComBoboxType>();

        public List<ComBoboxType> FirstDigitDelayTimeList = new List<ComBoboxType>();

        public List<ComBoboxType> FirstDigitTimeList = new List<ComBoboxType>();

        /// <summary>
        /// Built here, unlike the lists filled at start; each Id is the shown value divided by ten,
        /// so Name "500" is stored as 50. Its first entry, Id 10, is the starting value for new
        /// records.
        /// </summary>
        public List<ComBoboxType> ToneE_F_TimeList = new List<ComBoboxType> {
            new ComBoboxType { Name ="100", Id= 10 },
            new ComBoboxType { Name ="500", Id= 50 },
            new ComBoboxType { Name ="1000", Id= 100}
        };

        public List<ComBoboxType> DCodeAssignmentList = new List<ComBoboxType>();

        public List<ComBoboxType> GroupCodeList = new List<ComBoboxType>();

        public List<ComBoboxType> TranspondList = new List<ComBoboxType>();

        public List<ComBoboxType> MiddleCodeList = new List<ComBoboxType>();

        public List<ComBoboxType> DTMFsignallingList = new List<ComBoboxType>();

        public List<ComBoboxType> TranspondTimeList = new List<ComBoboxType>();

        /// <summary>
        /// Open state of the import-error modal: ImportData sets it when any row fails, and
        /// OnCancel, a finished error download or the modal's own ValueChanged clear it.
        /// </summary>
        private bool dialog { get; set; }

        /// <summary>
        /// Rows from the last import, each with its ErrorMsg; they become List_Model on success and
        /// stay here after a failed import so OnDownErrorList can write them out.
        /// </summary>
        public List<NR40_DTMFSystem> ImportDTMFSystemList { get; set; }
        /// <summary>
        /// Filled through the reference capture in BuildRenderTree, so it stays null until the
        /// first render has finished.
        /// </summary>
        private ProgressDlg progressDlg { get; set; }

        #region 页面布局

        /// <summary>
        /// Draws a card holding the three toolbar buttons and the table, then the import-error
        /// modal and the progress dialog beside the card. Each RenderFragment lambda has its own
        /// sequence numbers, so the same numbers can appear in the outer builder and inside the
        /// card content without clashing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardTitle>(0);
                cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    titleBuilder.AddContent(0, ToolButton("margin-top:10px", T("Add"), OnAdd));
                    titleBuilder.AddContent(1, ToolButton("margin-top:10px;margin-left:20px", T("导出"), OnExport));
                    titleBuilder.AddContent(2, ToolButton("margin-top:10px;margin-left:20px", T("导入"), OnImport));
                }));
                cardBuilder.CloseComponent();
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MsTable>(0);
                    textBuilder.AddComponentParameter(1, "FixedHeader", true);
                    textBuilder.AddComponentParameter(2, "Class", "cpstable1");
                    textBuilder.AddAttribute(3, "ChildContent", (RenderFragment)RenderTable);
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // 导入错误弹窗
            builder.OpenComponent<MxModal>(2);
            // OnSave downloads the error list and OnCancel only closes; Persistent keeps the modal
            // open when the user clicks outside it.
            builder.AddComponentParameter(3, "Title", T("Error"));
            builder.AddComponentParameter(4, "Persistent", true);
            builder.AddComponentParameter(5, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnDownErrorList));
            builder.AddComponentParameter(6, "CancelText", T("Cancel"));
            builder.AddComponentParameter(7, "SaveText", T("Download"));
            builder.AddComponentParameter(8, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
            builder.AddComponentParameter(9, "MaxWidth", (StringNumber)400);
            // Value and ValueChanged bind the modal to dialog both ways, so closing it from its
            // own controls also resets the field.
            builder.AddComponentParameter(10, "Value", dialog);
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(modalBuilder => modalBuilder.AddContent(0, T("ImportErrorMsg"))));
            builder.CloseComponent();

            // 进度弹窗
            builder.OpenComponent<ProgressDlg>(13);
            // Stores the rendered ProgressDlg instance in progressDlg for the export and import
            // handlers.
            builder.AddComponentReferenceCapture(14, value => progressDlg = (ProgressDlg)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// 工具栏按钮
        /// </summary>
        private RenderFragment ToolButton(string style, string text, Action onClick) => builder =>
        {
            builder.OpenComponent<MxButton>(0);
            builder.AddComponentParameter(1, "Style", style);
            builder.AddComponentParameter(2, "Color", "primary");
            // Making the Action into an EventCallback bound to this component means each click is
            // followed by a re-render, which is how the row added by OnAdd appears without a
            // StateHasChanged call.
            builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(0, text)));
            builder.CloseComponent();
        };

        /// <summary>
        /// 表格
        /// </summary>
        private void RenderTable(RenderTreeBuilder builder)
        {
            // The header fixes the Index column on the left and Operation on the right; the alias
            // and setting columns between them follow the order of LeftHeaderTitles, which
            // RenderRow must match cell for cell.
            builder.OpenElement(0, "thead");
            builder.OpenElement(1, "tr");
            builder.AddContent(2, HeaderCell(" text-start m-data-table__column--fixed-left first-fixed-column ", "width: 80px;min-width: 60px;left: 0px;padding: 0 3px;", "Index"));
            builder.AddContent(3, HeaderCell("text-center", "padding: 0 3px;", "DTMFSysAlias"));
            foreach (var title in LeftHeaderTitles)
            {
                // Every title from the loop uses sequence 4; the header set is fixed, so the
                // repeated frames are diffed in the same order each time.
                builder.AddContent(4, HeaderCell("text-left", "padding: 0 3px;", title));
            }
            builder.AddContent(5, HeaderCell("text-center m-data-table__column--fixed-right first-fixed-column", "width: 100px;min-width: 100px;right: 0px;padding: 0 3px;", "Operation"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(6, "tbody");
            // Virtualize renders only the rows near the viewport, plus OverscanCount extra rows;
            // ItemSize is the row height it assumes before measuring, and SpacerElement "tr" keeps
            // its spacer rows valid inside tbody.
            builder.OpenComponent<Virtualize<NR40_DTMFSystem>>(7);
            builder.AddComponentParameter(8, "Items", List_Model);
            builder.AddComponentParameter(9, "ItemSize", 10f);
            builder.AddComponentParameter(10, "OverscanCount", 10);
            builder.AddComponentParameter(11, "SpacerElement", "tr");
            builder.AddComponentParameter(12, "ChildContent", (RenderFragment<NR40_DTMFSystem>)RenderRow);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// 表头单元格
        /// </summary>
        private RenderFragment HeaderCell(string cssClass, string style, string title) => builder =>
        {
            builder.OpenElement(0, "th");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "style", style);
            builder.AddContent(3, T(title));
            builder.CloseElement();
        };

        /// <summary>
        /// 表格行
        /// </summary>
        private RenderFragment RenderRow(NR40_DTMFSystem item) => builder =>
        {
            builder.OpenElement(0, "tr");
            // The row id and key both use DataSheetIndex, which start-up, DeleteItem and
            // ImportData renumber from 0, so keys stay unique across re-renders.
            builder.AddAttribute(1, "id", "row-" + item.DataSheetIndex);
            // The handler is bound to onclick, so a single click puts the row into edit mode.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickRow(item)));
            builder.SetKey(item.DataSheetIndex);

            builder.OpenElement(3, "td");
            builder.AddAttribute(4, "class", "text-start m-data-table__column--fixed-left first-fixed-column");
            builder.AddAttribute(5, "style", "left: 0px;padding: 0 3px;");
            builder.AddContent(6, item.Index);
            builder.CloseElement();

            // Each data cell shows the record's text while the row is closed and the given editor
            // while it is open. The alias editor calls ValidateAlias on every input, which cuts
            // the alias and saves.
            builder.AddContent(7, EditCell(item, "padding: 0 3px;max-width:150px;min-width:120px;", item.Alias,
                TextEditor(item.Alias, v => item.Alias = v, () => item.Alias, "string", "max-width:150px;min-width:120px;", () => ValidateAlias(item))));
            // Dropdown cells show the *Name text that FormatterItem fills; choosing a value
            // changes only the code, and the text is refreshed when another row is clicked and
            // this row is formatted and closed.
            builder.AddContent(8, EditCell(item, CellStyle, item.DigitSpeedName,
                ComboEditor<MxAutocomplete<ComBoboxType, int?, int?>>(DigitSpeedList, item.DigitSpeed, v => item.DigitSpeed = v, () => item.DigitSpeed)));
            builder.AddContent(9, EditCell(item, CellStyle, item.FirstDigitDelayTimeName,
                ComboEditor<MxAutocomplete<ComBoboxType, int?, int?>>(FirstDigitDelayTimeList, item.FirstDigitDelayTime, v => item.FirstDigitDelayTime = v, () => item.FirstDigitDelayTime)));
            builder.AddContent(10, EditCell(item, CellStyle, item.FirstDigitTimeName,
                ComboEditor<MxAutocomplete<ComBoboxType, int?, int?>>(FirstDigitTimeList, item.FirstDigitTime, v => item.FirstDigitTime = v, () => item.FirstDigitTime)));
            builder.AddContent(11, EditCell(item, CellStyle, item.ToneE_F_TimeName,
                ComboEditor<MxSelect<ComBoboxType, int?, int?>>(ToneE_F_TimeList, item.ToneE_F_Time, v => item.ToneE_F_Time = v, () => item.ToneE_F_Time)));
            builder.AddContent(12, EditCell(item, CellStyle, item.DCodeAssignmentName,
                ComboEditor<MxAutocomplete<ComBoboxType, int?, int?>>(DCodeAssignmentList, item.DCodeAssignment, v => item.DCodeAssignment = v, () => item.DCodeAssignment)));
            // The checkbox writes IsSidetone through ValueChanged, and OnChange recomputes
            // IsSidetoneName from it.
            builder.AddContent(13, EditCell(item, CellStyle, item.IsSidetoneName, sidetoneBuilder =>
            {
                sidetoneBuilder.OpenComponent<MxCheckbox<bool>>(0);
                sidetoneBuilder.AddComponentParameter(1, "OnChange", EventCallback.Factory.Create<bool>(this, () => IsSidetoneOnChange(item)));
                sidetoneBuilder.AddComponentParameter(2, "Value", item.IsSidetone);
                sidetoneBuilder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => item.IsSidetone = v));
                sidetoneBuilder.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => item.IsSidetone));
                sidetoneBuilder.CloseComponent();
            }));
            // The BOT code keeps only what CommUtil.GetNumStr returns, cut to 12 characters on
            // each input and again on blur; the EOT, stun and dead codes use a number-type input
            // and are only cut to 12 characters.
            builder.AddContent(14, EditCell(item, CellStyle, item.PttIdBOTStr,
                TextEditor(item.PttIdBOTStr, v => item.PttIdBOTStr = v, () => item.PttIdBOTStr, "string", EditorStyle, () => PttIdBOTVer(item), () => PttIdBOTOnBlur(item))));
            builder.AddContent(15, EditCell(item, CellStyle, item.PttIdEOTStr,
                TextEditor(item.PttIdEOTStr, v => item.PttIdEOTStr = v, () => item.PttIdEOTStr, "number", EditorStyle, () => PttIdEOTVer(item))));
            builder.AddContent(16, EditCell(item, CellStyle, item.GroupCodeName,
                ComboEditor<MxSelect<ComBoboxType, int?, int?>>(GroupCodeList, item.GroupCode, v => item.GroupCode = v, () => item.GroupCode)));
            builder.AddContent(17, EditCell(item, CellStyle, item.MiddleCodeName,
                ComboEditor<MxAutocomplete<ComBoboxType, int?, int?>>(MiddleCodeList, item.MiddleCode, v => item.MiddleCode = v, () => item.MiddleCode)));
            builder.AddContent(18, EditCell(item, CellStyle, item.DTMFsignallingName,
                ComboEditor<MxSelect<ComBoboxType, int?, int?>>(DTMFsignallingList, item.DTMFsignalling, v => item.DTMFsignalling = v, () => item.DTMFsignalling)));
            builder.AddContent(19, EditCell(item, CellStyle, item.TranspondTimeName,
                ComboEditor<MxAutocomplete<ComBoboxType, int?, int?>>(TranspondTimeList, item.TranspondTime, v => item.TranspondTime = v, () => item.TranspondTime)));
            builder.AddContent(20, EditCell(item, CellStyle, item.StunCodeStr,
                TextEditor(item.StunCodeStr, v => item.StunCodeStr = v, () => item.StunCodeStr, "number", EditorStyle, () => StunCodeVer(item))));
            builder.AddContent(21, EditCell(item, CellStyle, item.DeadCodeStr,
                TextEditor(item.DeadCodeStr, v => item.DeadCodeStr = v, () => item.DeadCodeStr, "number", EditorStyle, () => DeadCodeVer(item))));

            // 操作列
            builder.OpenElement(22, "td");
            builder.AddAttribute(23, "class", "text-center m-data-table__column--fixed-right first-fixed-column");
            builder.AddAttribute(24, "style", "right: 0px;padding: 0 3px;");
            // The first record after renumbering has DataSheetIndex 0 and gets no delete icon;
            // DeleteItem also refuses to remove the last remaining record.
            if (item.DataSheetIndex > 0)
            {
                builder.OpenComponent<MxIcon>(25);
                builder.AddComponentParameter(26, "Small", true);
                builder.AddComponentParameter(27, "Color", "red lighten-4");
                builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(item)));
                builder.AddAttribute(29, "ChildContent", (RenderFragment)(iconBuilder => iconBuilder.AddContent(0, "iconfont mx-delete")));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// 可编辑单元格
        /// </summary>
        private RenderFragment EditCell(NR40_DTMFSystem item, string style, string text, RenderFragment editor) => builder =>
        {
            // Whether the cell shows text or its editor depends only on item.IsEdit, and
            // DoubleClickRow sets it on one row at a time.
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "style", style);
            if (!item.IsEdit)
            {
                builder.AddContent(2, text);
            }
            else
            {
                builder.AddContent(3, editor);
            }
            builder.CloseElement();
        };

        /// <summary>
        /// 下拉选择控件
        /// </summary>
        private RenderFragment ComboEditor<TComponent>(List<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) where TComponent : IComponent => builder =>
        {
            // Generic over the component so the same parameters drive both MxAutocomplete and
            // MxSelect. Parameters are matched by name at runtime, so a misspelled name or a
            // mismatched type such as Items passed as List rather than IList is not caught by the
            // compiler.
            builder.OpenComponent<TComponent>(0);
            builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", EditorStyle);
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            // Every selection saves the list to NR40Cps.NR40_Table; this handler ignores the
            // value, because the record is updated by setValue through ValueChanged.
            builder.AddComponentParameter(7, "OnChange", EventCallback.Factory.Create<int?>(this, () => { SaveConfig(); }));
            builder.AddComponentParameter(8, "Value", value);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentParameter(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// 文本输入控件
        /// </summary>
        private RenderFragment TextEditor(string value, Action<string> setValue, Expression<Func<string>> valueExpression, string type, string style, Action onInput, Action? onBlur = null) => builder =>
        {
            builder.OpenComponent<MxInput<string>>(0);
            // onInput runs on each input event and does the cutting; onBlur is added only when a
            // handler is given, which happens only for the BOT code.
            builder.AddComponentParameter(1, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
            if (onBlur != null)
            {
                builder.AddComponentParameter(2, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
            }
            builder.AddComponentParameter(3, "Label", "");
            builder.AddComponentParameter(4, "Type", type);
            builder.AddComponentParameter(5, "Dense", true);
            builder.AddComponentParameter(6, "SingleLine", true);
            builder.AddComponentParameter(7, "Outlined", true);
            builder.AddComponentParameter(8, "Style", style);
            builder.AddComponentParameter(9, "Value", value);
            builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(11, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        #endregion

        /// <summary>
        /// Runs once per component instance: takes the shared list, builds the option lists, then
        /// numbers and formats every record. The option lists must be filled before the formatting
        /// loop, because FormatterItem looks codes up in them and gives empty text for any code it
        /// cannot find.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // 获取数据源
            var _DTMFSystemList = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_DTMFSystemList"] as List<NR40_DTMFSystem>;
            if (_DTMFSystemList != null)
            {
                // 从CpsHelper中获取到然后赋值给页面参数List_Model
                List_Model = _DTMFSystemList;
            }
            else
            {
                // 初始化数据
                List_Model = new List<NR40_DTMFSystem>
                {
                    new NR40_DTMFSystem
                    {
                        // The default record is index 0 with MiddleCode 1 and the first tone-time
                        // Id; the other codes start at 0, as in OnAdd.
                        DataSheetIndex= 0,
                        Alias= $"{T("DTMFSystemList")} 1",
                        DigitSpeed= 0,
                        FirstDigitDelayTime= 0,
                        FirstDigitTime= 0,
                        ToneE_F_Time= ToneE_F_TimeList.First().Id,
                        DCodeAssignment= 0,
                        SystemFlag= 0,
                        DTMFsignalling= 0,
                        GroupCode= 0,
                        Transpond= 0,
                        MiddleCode= 1,
                        TranspondTime= 0,
                    }
                };
                // The fresh list goes into the shared table, so edits made in place are kept.
                SaveConfig();
            }
            // With 8 per page, 3 records give a PageList of 3 and a pageLength of 1, and 9 records
            // would give 2 pages.
            PageList = List_Model.Take(PageListLen).ToList();
            GetPageLen();
            // 遍历下拉数据源
            DigitSpeedList.Clear();
            // Ten speed options: Id i-1 shows 50*i, so Id 0 is "50" and Id 9 is "500".
            for (int i = 1; i <= 10; i++)
            {
                DigitSpeedList.Add(new ComBoboxType { Name = (50*i).ToString(), Id = i-1 });
            }

            FirstDigitDelayTimeList.Clear();
            // Eleven delay options starting at zero: Id i shows 100*i, from "0" for Id 0 to "1000"
            // for Id 10.
            for (int i = 0; i <= 10; i++)
            {
                FirstDigitDelayTimeList.Add(new ComBoboxType
                {
                    Name = (100 * i).ToString(),
                    Id = i
                });
            }

            FirstDigitTimeList.Clear();
            // Ten options offset by one: Id i-1 shows 100*i, so Id 0 is "100" and Id 9 is "1000".
            for (int i = 1; i <= 10; i++)
            {
                FirstDigitTimeList.Add(new ComBoboxType
                {
                    Name = (100 * i).ToString(),
                    Id = i-1
                });
            }

            DCodeAssignmentList.Clear();
            // Id 0 shows the text from T("DCode"); Ids 1 to 14 show the digits 0 to 13, since Name
            // is i-1 while Id is i; then Id 15 is "*" and Id 16 is "#", 17 options in all.
            DCodeAssignmentList.Add(new ComBoboxType { Name = T("DCode"), Id = 0 });
            for (int i = 1; i <= 14; i++)
            {
                DCodeAssignmentList.Add(new ComBoboxType
                {
                    Name = Convert.ToByte(i-1).ToString(),
                    Id = i
                });
            }
            DCodeAssignmentList.Add(new ComBoboxType { Name = "*", Id = 15 });
            DCodeAssignmentList.Add(new ComBoboxType { Name = "#", Id = 16 });

            // These lists are replaced with new objects rather than cleared; SetEnum reads the
            // fields by reflection at CSV time, so it gets whichever list is current.
            GroupCodeList = new List<ComBoboxType> {
                new ComBoboxType {Name = T("OFF"), Id=0},
                new ComBoboxType {Name="A", Id=1},
                new ComBoboxType {Name="B", Id=2},
                new ComBoboxType {Name="C", Id=3},
                new ComBoboxType {Name="D", Id=4},
                new ComBoboxType {Name="*", Id=5},
                new ComBoboxType {Name="#", Id=6},
            };

            TranspondList = new List<ComBoboxType> {
                new ComBoboxType {Name = T("OFF"), Id=0},
                new ComBoboxType {Name=T("Alert"), Id=1},
                new ComBoboxType {Name=T("AlertandTranspond"), Id=2},
            };

            DTMFsignallingList = new List<ComBoboxType>
            {
                new ComBoboxType {Name=T("SelectiveCall"), Id=0},
                new ComBoboxType {Name=T("CodeSquelch"), Id=1},
            };

            // Ids 1 to 13 show 0 to 12, then Id 14 is "*" and Id 15 is "#". There is no Id 0, so a
            // stored MiddleCode of 0 formats to empty text; new records start at 1, the "0"
            // option.
            MiddleCodeList.Clear();
            for (int i = 1; i <= 13; i++)
            {
                MiddleCodeList.Add(new ComBoboxType
                {
                    Name = Convert.ToByte(i - 1).ToString(),
                    Id = i
                });
            }
            MiddleCodeList.Add(new ComBoboxType { Name = "*", Id = 14 });
            MiddleCodeList.Add(new ComBoboxType { Name = "#", Id = 15 });

            TranspondTimeList.Clear();
            // Id 0 shows the text from T("OFF"), and Ids 1 to 180 show their own number, 181
            // options in all.
            TranspondTimeList.Add(new ComBoboxType { Name = T("OFF"), Id = 0 });
            for (int i = 1; i <= 180; i++)
            {
                TranspondTimeList.Add(new ComBoboxType
                {
                    Name = (i).ToString(),
                    Id = i
                });
            }
            // 格式化数据
            for (int i = 0; i < List_Model.Count; i++)
            {
                var item = List_Model[i];
                // Numbers from the list position, so DataSheetIndex is 0-based and Index is its
                // 1-based text; the third record gets 2 and "3". Row keys and the delete-icon rule
                // depend on this.
                item.DataSheetIndex = i;
                item.Index = (i + 1).ToString();
                FormatterItem(item);
            }
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// 删除Item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private async Task DeleteItem(NR40_DTMFSystem item)
        {
            // Does nothing when only one record is left. Otherwise it removes the record by
            // reference, renumbers the rest so indices stay 0-based and gap-free, saves and
            // re-renders; deleting the second of three records leaves indices 0 and 1 with Index
            // "1" and "2".
            if (List_Model.Count != 1)
            {
                List_Model.Remove(item);
                // 修复DataSheetIndex
                for (int i = 0; i < List_Model.Count; i++)
                {
                    var model = List_Model[i];
                    model.DataSheetIndex = i;
                    model.Index = (i + 1).ToString();
                }
                // 保存
                SaveConfig();
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// double click row
        /// </summary>
        /// <param name="item"></param>
        private void DoubleClickRow(NR40_DTMFSystem item)
        {
            // Clicking the row already open does nothing, so its editors stay in place. Otherwise
            // the open row's display names are refreshed by FormatterItem before it closes, and
            // then the clicked row opens.
            if (item != null && item.IsEdit == true)
            {
                return;
            }
            var editItem = List_Model.FirstOrDefault(l => l.IsEdit);
            if (editItem != null)
            {
                FormatterItem(editItem);
                editItem.IsEdit = false;
            }
            item.IsEdit = true;
            StateHasChanged();
        }

        /// <summary>
        /// 格式化数据
        /// </summary>
        /// <param name="item"></param>
        private async void FormatterItem(NR40_DTMFSystem item)
        {
            // Each *Name is the Name of the option whose Id equals the stored code, or empty when
            // the code is null or not in the list; DigitSpeed 2 gives "150". ImportData maps these
            // same Name texts back to codes, so export and import stay in step only while the
            // option lists keep the same texts.
            item.DigitSpeedName = item.DigitSpeed == null || DigitSpeedList == null || !DigitSpeedList.Any(l => l.Id.Equals(item.DigitSpeed)) ? "" : DigitSpeedList.First(l => l.Id.Equals(item.DigitSpeed)).Name;
            item.FirstDigitDelayTimeName = item.FirstDigitDelayTime == null || FirstDigitDelayTimeList == null || !FirstDigitDelayTimeList.Any(l => l.Id.Equals(item.FirstDigitDelayTime)) ? "" : FirstDigitDelayTimeList.First(l => l.Id.Equals(item.FirstDigitDelayTime)).Name;
            item.FirstDigitTimeName = item.FirstDigitTime == null || FirstDigitTimeList == null || !FirstDigitTimeList.Any(l => l.Id.Equals(item.FirstDigitTime)) ? "" : FirstDigitTimeList.First(l => l.Id.Equals(item.FirstDigitTime)).Name;
            item.ToneE_F_TimeName = item.ToneE_F_Time == null || ToneE_F_TimeList == null || !ToneE_F_TimeList.Any(l => l.Id.Equals(item.ToneE_F_Time)) ? "" : ToneE_F_TimeList.First(l => l.Id.Equals(item.ToneE_F_Time)).Name;
            item.DCodeAssignmentName = item.DCodeAssignment == null || DCodeAssignmentList == null || !DCodeAssignmentList.Any(l => l.Id.Equals(item.DCodeAssignment)) ? "" : DCodeAssignmentList.First(l => l.Id.Equals(item.DCodeAssignment)).Name;
            item.IsSidetoneName = item.IsSidetone ? T("开启") : T("关闭");

            item.GroupCodeName = item.GroupCode == null || GroupCodeList == null || !GroupCodeList.Any(l => l.Id.Equals(item.GroupCode)) ? "" : GroupCodeList.First(l => l.Id.Equals(item.GroupCode)).Name;
            item.MiddleCodeName = item.MiddleCode == null || MiddleCodeList == null || !MiddleCodeList.Any(l => l.Id.Equals(item.MiddleCode)) ? "" : MiddleCodeList.First(l => l.Id.Equals(item.MiddleCode)).Name;
            item.DTMFsignallingName = item.DTMFsignalling == null || DTMFsignallingList == null || !DTMFsignallingList.Any(l => l.Id.Equals(item.DTMFsignalling)) ? "" : DTMFsignallingList.First(l => l.Id.Equals(item.DTMFsignalling)).Name;
            item.TranspondTimeName = item.TranspondTime == null || TranspondTimeList == null || !TranspondTimeList.Any(l => l.Id.Equals(item.TranspondTime)) ? "" : TranspondTimeList.First(l => l.Id.Equals(item.TranspondTime)).Name;
        }

        private async void PttIdEOTVer(NR40_DTMFSystem item)
        {
            // Keeps the first 12 characters of a longer code; null or empty text is left as it is.
            if (!string.IsNullOrEmpty(item.PttIdEOTStr))
            {
                if (item.PttIdEOTStr.Length > 12)
                {
                    item.PttIdEOTStr = item.PttIdEOTStr.Substring(0, 12);
                }
            }
        }

        private async void PttIdBOTVer(NR40_DTMFSystem item)
        {
            // Keeps only what CommUtil.GetNumStr returns from the text, then keeps its first 12
            // characters.
            if (!string.IsNullOrEmpty(item.PttIdBOTStr))
            {
                item.PttIdBOTStr = CommUtil.GetNumStr(item.PttIdBOTStr);
                if (item.PttIdBOTStr.Length > 12)
                {
                    item.PttIdBOTStr = item.PttIdBOTStr.Substring(0, 12);
                }
            }
        }

        private async void PttIdBOTOnBlur(NR40_DTMFSystem item)
        {
            // Repeats the 12-character cut when the field loses focus.
            if (!string.IsNullOrEmpty(item.PttIdBOTStr) && item.PttIdBOTStr.Length > 12)
            {
                item.PttIdBOTStr = item.PttIdBOTStr.Substring(0, 12);
            }
        }

        private async void StunCodeVer(NR40_DTMFSystem item)
        {
            // Keeps the first 12 characters of a longer stun code; null or empty text is left as
            // it is.
            if (!string.IsNullOrEmpty(item.StunCodeStr))
            {
                if (item.StunCodeStr.Length > 12)
                {
                    item.StunCodeStr = item.StunCodeStr.Substring(0, 12);
                }
            }
        }

        private async void DeadCodeVer(NR40_DTMFSystem item)
        {
            // Keeps the first 12 characters of a longer dead code; null or empty text is left as
            // it is.
            if (!string.IsNullOrEmpty(item.DeadCodeStr))
            {
                if (item.DeadCodeStr.Length > 12)
                {
                    item.DeadCodeStr = item.DeadCodeStr.Substring(0, 12);
                }
            }
        }

        private async void IsSidetoneOnChange(NR40_DTMFSystem item)
        {
            // Uses the same two texts that SetEnum maps to 1 and 0, so an exported sidetone value
            // is read back as the same flag.
            item.IsSidetoneName= item.IsSidetone ? T("开启") : T("关闭");
        }

        /// <summary>
        /// 保存当前信息
        /// </summary>
        /// <returns>是否保存成功</returns>
        private bool SaveConfig()
        {
            // Removes and then adds the key so the table holds the current List_Model object, even
            // after an import has replaced it. Any exception is logged and reported as false
            // rather than thrown.
            try
            {
                // 保存到CPSHelper中
                NR40Cps.NR40_Table.Remove("NR40_DTMFSystemList");
                NR40Cps.NR40_Table.Add("NR40_DTMFSystemList", List_Model);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 弹窗提醒
        /// </summary>
        /// <param name="content">提示内容</param>
        /// <param name="type">提示类型</param>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Queues a snackbar that stays for 5000 ms; OnAdd calls it without waiting for it.
            return PopupService.EnqueueSnackbarAsync(content, type, duration: 5000);
        }

        /// <summary>
        /// 添加Item
        /// </summary>
        private void OnAdd()
        {
            try
            {
                // Adding is refused with an error message once 8 records exist.
                if (List_Model.Count >= 8)
                {
                    // 已满8条信息
                    ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                    return;
                }
                // 生成不重复的Alias
                int index = 1;
                // Finds the first number from 1 up to the record count whose "DTMFSystem n" alias,
                // taken through T, is not yet in use. With two records named 1 and 2, index moves
                // past 1 and 2 and stops at 3, because 3 exceeds the count.
                while (index <= List_Model.Count && List_Model.Any(l => l.Alias.Equals($"{T("DTMFSystem")} {index}")))
                {
                    index++;
                }
                var newItem = new NR40_DTMFSystem
                {
                    Alias = $"{T("DTMFSystem")} {index}",
                    DigitSpeed = 0,
                    FirstDigitDelayTime = 0,
                    FirstDigitTime = 0,
                    ToneE_F_Time = ToneE_F_TimeList.First().Id,
                    DCodeAssignment = 0,
                    IsSidetone = false,
                    DTMFsignalling = 0,
                    GroupCode = 0,
                    MiddleCode = 1,
                    TranspondTime = 0
                };
                // One past the highest current index, so with indices 0 to 2 the new record gets 3
                // and Index "4".
                newItem.DataSheetIndex = (List_Model?.Max(l => l.DataSheetIndex) ?? -1) + 1;
                newItem.Index = newItem.DataSheetIndex + 1 + "";
                // The display text is filled before the add, so the new row shows its option names
                // in the re-render that follows the click.
                FormatterItem(newItem);
                List_Model.Add(newItem);
                SaveConfig();
            }
            catch (Exception)
            {
            }
        }
        #region 选择文件 导出

        private async void OnExport()
        {
            // Asks for a target path named with the current time, then sets up the column models,
            // with SetEnum supplying option lists and SetCsvFileName leaving out the Error column,
            // before writing on a worker thread. The progress dialog is closed on success and on
            // failure.
            try
            {
                var selectedFile = await FileService.SaveCsvFile("DTMFSystem_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv");
                if (string.IsNullOrEmpty(selectedFile)) return;
                progressDlg.ProgressTip = T("Exporting");
                progressDlg.ShowDlg();
                progressDlg.CurrentProgress = 0;
                // 设置枚举和开关
                SetEnum();
                SetCsvFileName();
                // 使用CSVHelper
                var csv = new CSVHelper();
                // CSVHelper reports progress through SetExportProgress, which only ever moves the
                // bar forward.
                csv.SetProgress = SetExportProgress;
                await Task.Run(async () =>
                {
                    // The same encoding from CommUtil.GetGB2312Encoding is used by import and by
                    // the error download.
                    await csv.ExportData<NR40_DTMFSystem, DTMFSystemMap>(selectedFile, List_Model, CommUtil.GetGB2312Encoding());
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
        /// 导出进度
        /// </summary>
        /// <param name="progressNum"></param>
        private void SetExportProgress(double progressNum)
        {
            // 过滤错误
            if (progressDlg.CurrentProgress < progressNum)
            {
                // A report lower than the progress already shown is dropped.
                progressDlg.SetProgress(progressNum);
            }
        }

        /// <summary>
        /// 导入
        /// </summary>
        private async void OnImport()
        {
            try
            {
                // SetCsvFileName with no argument leaves out the Error column; ImportData then
                // reads, checks and assigns the rows on a worker thread.
                var file = await FileService.SelectCSVFile();
                if (string.IsNullOrEmpty(file)) return;
                progressDlg.ProgressTip = T("Importing");
                progressDlg.ShowDlg();

                SetCsvFileName();
                await Task.Run(async () =>
                {
                    await ImportData(file);
                });

                // Closed once ImportData returns, whatever the outcome; ImportData also closes it
                // early when the file cannot be read.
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
        /// 导入数据
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private async Task ImportData(string file)
        {
            // Starts from an empty list, so a read failure leaves no rows from an earlier import;
            // the failure shows the exception message through T and ends the import.
            ImportDTMFSystemList = new List<NR40_DTMFSystem>();
            try
            {
                // 使用CSVHelper
                var csv = new CSVHelper();
                ImportDTMFSystemList = csv.GetCsvFileData<NR40_DTMFSystem, DTMFSystemMap>(file, DTMFSystemMap.cSVModels, 8, CommUtil.GetGB2312Encoding());
            }
            catch (Exception ex)
            {
                progressDlg.Close();
                await ShowMsgInfo(T(ex.Message), AlertTypes.Error);
                return;
            }
            var index = 0;
            // 格式验证 导入日志的
            bool validator = true;
            var lenNum = ImportDTMFSystemList.Count;
            // 设置枚举和开关
            SetEnum();
            var boolEnumList = DTMFSystemMap.cSVModels.Where(l => l.IsEnum || l.IsBool);
            // Reflection data is taken once per import: props holds the record's public
            // properties, and boolEnumList holds the column models with options, each needing a
            // FieldName property and a FieldName + "Name" property on the record.
            var props = typeof(NR40_DTMFSystem).GetProperties();
            string name = "";
            foreach (var item in ImportDTMFSystemList)
            {
                // Reading stops after 256 rows. Each row is numbered from 0 and the bar moves to
                // index*100/count before index grows, so the third of eight rows (index 2) shows
                // 25.
                if (index >= 256) break;
                item.DataSheetIndex = index;
                item.Index = (index + 1) + "";
                long progressNum = index * 100L / lenNum;
                if (progressDlg.CurrentProgress < progressNum)
                {
                    progressDlg.SetProgress(progressNum);
                }
                index++;
                // 过滤错误
                if (!string.IsNullOrWhiteSpace(item.Alias))
                {
                    item.Alias = item.Alias;
                    // An alias longer than 16 bytes in GB2312 is cut to fit 16 bytes by
                    // CommUtil.SubstringByBytes.
                    if (CommUtil.GetGB2312Encoding().GetByteCount(item.Alias) > 16)
                    {
                        item.Alias = CommUtil.SubstringByBytes(item.Alias, 16);
                    }
                }

                item.PttIdBOTStr = item.PttIdBOTStr;
                item.PttIdEOTStr = item.PttIdEOTStr;
                item.DeadCodeStr = item.DeadCodeStr;
                item.StunCodeStr = item.StunCodeStr;

                foreach (var nItem in boolEnumList)
                {
                    // 验证枚举属性是否匹配
                    name = nItem.FieldName + "Name";
                    // The CSV text for an option column sits in the record's *Name property;
                    // columns without both properties on the record are skipped, and an empty text
                    // is left alone without error.
                    if (!props.Any(l => l.Name.Equals(name)) || !props.Any(l => l.Name.Equals(nItem.FieldName)))
                    {
                        continue;
                    }
                    var nitemInfo = props.First(l => l.Name.Equals(name));
                    var propitemInfo = props.First(l => l.Name.Equals(nItem.FieldName));
                    var value = nitemInfo.GetValue(item);
                    // 验证bool枚举数据是否符合
                    if (!nItem.IsBool && !nItem.IsEnum)
                    {
                        continue;
                    }
                    if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
                    {
                        continue;
                    }
                    // The text must equal an option Name, compared after T when IsNeedT is set. A
                    // DigitSpeedName of "150" finds Id 2 and stores 2 in DigitSpeed, while bool
                    // columns store true for any Id other than 0.
                    if ((nItem.IsNeedT && nItem.EnumList.Any(l => T(l.Name).Equals(value.ToString()))) || (!nItem.IsNeedT && nItem.EnumList.Any(l => l.Name.Equals(value.ToString()))))
                    {
                        var vmItem = nItem.IsNeedT ? nItem.EnumList.Find(l => T(l.Name).Equals(value.ToString())) : nItem.EnumList.Find(l => l.Name.Equals(value.ToString()));
                        if (nItem.IsBool && props.Any(l => l.Name.Equals(name)))
                        {
                            // bool类型
                            propitemInfo.SetValue(item, vmItem.Id == 0 ? false : true);
                        }
                        else if (nItem.IsEnum)
                        {
                            propitemInfo.SetValue(item, vmItem.Id);
                        }
                    }
                    else
                    {
                        // 导入错误
                        validator = false;
                        // A mismatch marks the whole import as failed and adds ";" plus the column
                        // name and the mismatch text to the row's ErrorMsg; the leading ";" is
                        // removed after the row is checked, so two errors read "A …;B …".
                        item.ErrorMsg += ";" + T(nItem.ExportName) + " " + T("DataMismatch");
                    }

                }
                // 处理异常
                item.ErrorMsg = !string.IsNullOrWhiteSpace(item.ErrorMsg) ? item.ErrorMsg.Substring(1) : "";
            }
            // 赋值数据
            if (validator && ImportDTMFSystemList.Count == 0)
            {
                // A file that yields no rows counts as a failed import, and List_Model stays as it
                // was.
                await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
            }
            else if (validator)
            {
                progressDlg.SetProgress(100);
                // The imported rows replace List_Model and are saved, so the table now holds this
                // new list; FormatterItem is not run on them, and their *Name text is the text
                // read from the file.
                List_Model = ImportDTMFSystemList;
                SaveConfig();
                // InvokeAsync is needed because this runs inside Task.Run, away from the
                // renderer's synchronization context.
                await InvokeAsync(StateHasChanged);
                await ShowMsgInfo(T("导入成功"), AlertTypes.Success);
            }
            else
            {
                // 导出日志
                dialog = true;
                // With any mismatch, List_Model is left unchanged and the error modal opens; the
                // checked rows stay in ImportDTMFSystemList for OnDownErrorList.
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// 设置导入文件名字
        /// </summary>
        private void SetCsvFileName(bool isExportError = false)
        {
            //不能Export
            if (DTMFSystemMap.cSVModels.Any(l => l.Name.Equals("Error")))
            {
                // DTMFSystemMap.cSVModels is shared state, so this flag stays as last set: export
                // and import pass false to leave the Error column out, and only the error download
                // passes true. Every column's ExportName is then set from T of its Name, and
                // ImportData uses it in error messages.
                DTMFSystemMap.cSVModels.Find(l => l.Name.Equals("Error")).IsExport = isExportError;
            }
            DTMFSystemMap.cSVModels.ForEach(l =>
            {
                l.ExportName = T(l.Name);
            });
        }

        /// <summary>
        /// 设置枚举
        /// </summary>
        private void SetEnum()
        {
            // Bool columns get this two-entry list, which maps the text FormatterItem shows for an
            // enabled sidetone to 1 and the other text to 0.
            var boolList = new List<ComBoboxType> {
                new ComBoboxType {Name = T("开启"), Id=1 },
                new ComBoboxType {Name = T("关闭"), Id=0 },
            };
            // GetFields returns only public fields, so an option list is found only while it is a
            // public field named FieldName + "List"; an enum column with no such field keeps
            // whatever EnumList it had before.
            var currFields = this.GetType().GetFields();
            foreach (var item in DTMFSystemMap.cSVModels.Where(l => l.IsEnum || l.IsBool))
            {
                // 设置枚举
                if (item.IsEnum)
                {
                    var elementName = item.FieldName + "List";
                    if (currFields.Any(l => l.Name.Equals(elementName)))
                    {
                        var value = currFields.First(l => l.Name.Equals(elementName)).GetValue(this);
                        if (value != null)
                        {
                            item.EnumList = (List<ComBoboxType>)value;
                        }
                    }
                }
                else
                {
                    item.EnumList = boolList;
                }
            }
        }
        #endregion

        /// <summary>
        /// 下载导入错误日志
        /// </summary>
        private async void OnDownErrorList()
        {
            // Includes the Error column, asks for a path, and writes ImportDTMFSystemList through
            // CsvHelper with DTMFSystemMap; an empty path returns before anything is written, and
            // the modal stays open.
            try
            {
                // 处理日志
                SetCsvFileName(true);
                var fileName = "DTMFSystem_Error_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                var selectedFile = await FileService.SaveCsvFile(fileName);
                if (string.IsNullOrEmpty(selectedFile)) return;
                // 导出日志
                using (StreamWriter writer = new StreamWriter(selectedFile, false, CommUtil.GetGB2312Encoding()))
                {
                    // 写入CSV内容
                    CsvHelper.CsvWriter csvWriter = new CsvHelper.CsvWriter(writer, System.Globalization.CultureInfo.InvariantCulture, false);
                    // 自定义写入
                    csvWriter.Context.RegisterClassMap<DTMFSystemMap>();
                    csvWriter.WriteRecords(ImportDTMFSystemList);
                    //写入完成
                    await ShowMsgInfo(T("CSVDownloadSuccess"), AlertTypes.Success);
                    // 关闭弹窗
                    dialog = false;
                    // The modal closes only after the rows have been written.
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception)
            {
                await ShowMsgInfo(T("CSVDownloadError"), AlertTypes.Error);
            }
        }

        private void OnCancel()
        {
            // Closes the error modal without downloading; the imported rows stay in
            // ImportDTMFSystemList until the next import.
            dialog = false;
            StateHasChanged();
        }

        private void PageChanged()
        {
            // Takes page _page, counted from 1: page 2 with 8 per page skips 8 records and takes
            // up to 8.
            PageList = List_Model.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
        }

        private void GetPageLen()
        {
            // Divides and rounds up: 8 records give 1 page, 9 give 2, and a null or empty list
            // gives 0.
            int Chanmemcount = List_Model?.Count ?? 0;
            pageLength = Chanmemcount / PageListLen;
            if (Chanmemcount % PageListLen > 0)
            {
                pageLength++;
            }
        }

        public void ValidateAlias(NR40_DTMFSystem item)
        {
            // Runs on every alias input: cuts the alias to 16 GB2312 bytes, as import does, and
            // saves the list.
            if (CommUtil.GetGB2312Encoding().GetByteCount(item.Alias) > 16)
            {
                item.Alias = CommUtil.SubstringByBytes(item.Alias, 16);
            }
            SaveConfig();
        }
    }
}
