/*
 * Edits a list of NR40_AutoRptFreq entries kept in the shared NR40_Table under
 * "NR40_AutoRptFreqList" and shows them eight per page. Initialization reads the list from the
 * table, or seeds one default entry if the cast yields null. Each add, insert, delete and alias
 * edit changes List_Model, then recomputes pageLength, re-slices PageList from the current _page,
 * and stores the list back through SaveConfig. PageList is a separate list built by ToList, so it
 * shows changes only after PageChanged runs again.
 */
#pragma warning disable CA1416

using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec.NR40.List;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.NR40.List;

[Route("/NR40/AutoRptFreq")]
public partial class AutoRptFreq : ProComponentBase
{
    #region 依赖注入
    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] private NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }     //注入用于页面间导航传参的服务SessionStorage
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }     //注入用于页面间导航传参的服务LocalStorage
    #endregion
    public List<NR40_AutoRptFreq> List_Model { get; set; }
    public List<NR40_AutoRptFreq> PageList { get; set; }
    private int _page { get; set; } = 1;
    private int PageListLen = 8;
    private int pageLength { get; set; } = 1;
    #region 页面启动
    protected override Task OnInitializedAsync()
    {
        //赋值到各个View 的Model
        var list = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_AutoRptFreqList"] as List<NR40_AutoRptFreq>;
        if (list is not null)
        {
            List_Model = list;
        }
        else
        {
            // Seeding one entry keeps the list non-empty, which the Max call in OnAdd and
            // InsertItem needs, since Max throws on an empty list.
            List_Model = [
            new NR40_AutoRptFreq()];
        }
        PageList = List_Model.Take(PageListLen).ToList();
        GetPageLen();
        return base.OnInitializedAsync();
    }
    #endregion

    #region Events
    void OnAdd()
    {
        try
        {
            // The list is capped at 32 entries.
            if (List_Model.Count >= 32)
            {   //超过32个则无法再加
                _ = ShowMsgInfo(T("AddOutOfRange"), AlertTypes.Error);
                return;
            }

            int i = 1;
            // Finds the lowest free number for the alias. With aliases numbered 1, 2 and 4, the
            // loop stops at i = 3. With n entries, at most n numbers can be taken, so i never
            // passes n + 1.
            while (i <= List_Model.Count && List_Model.Any(l => l.Alias.Equals($"{T("EncryptKey")} {i}")))
            {   //找出空号Alias
                i++;
            }

            NR40_AutoRptFreq item = new NR40_AutoRptFreq()
            {
                Alias = $"{T("EncryptKey")} {i}",
                DataSheetIndex = List_Model.Max(l => l.DataSheetIndex) + 1, //系统生成：当前所有值的最大值+1
            };
            List_Model.Add(item);
            GetPageLen();
            // Moves to the last page so the appended entry is visible. This relies on GetPageLen
            // having already run.
            _page = pageLength;
            PageChanged();
            SaveConfig();
        }
        catch (Exception ex)
        {

        }
    }

    async Task InsertItem(NR40_AutoRptFreq item)
    {
        try
        {
            // If no entry matches, FindIndex returns -1 and the new entry is inserted at position
            // 0.
            int index = List_Model.FindIndex(l => l.DataSheetIndex == item.DataSheetIndex);

            int i = 1;
            while (i <= List_Model.Count && List_Model.Any(l => l.Alias.Equals($"{T("EncryptKey")} {i}")))
            {   //找出空号Alias
                i++;
            }

            NR40_AutoRptFreq new_item = new NR40_AutoRptFreq()
            {
                Alias = $"{T("EncryptKey")} {i}",
                DataSheetIndex = List_Model.Max(l => l.DataSheetIndex) + 1, //系统生成：当前所有值的最大值+1
            };
            List_Model.Insert(index + 1, new_item);
            GetPageLen();
            PageChanged();
            SaveConfig();
        }
        catch (Exception ex)
        {

        }
    }
    async Task DeleteItem(NR40_AutoRptFreq item)        //删除后重新计算页数,并刷新页面
    {   //case:Delete item
        // The last remaining entry cannot be deleted, which keeps the list non-empty.
        if (List_Model.Count == 1)
        {
            return;
        }

        List_Model.Remove(item);
        GetPageLen();    //更新页数
        // For example, with 9 entries on page 2, deleting one leaves 8 entries and one page, so
        // _page drops back to 1.
        if (_page > pageLength)
        {   //当前页不可大于最大页
            _page--;
        }
        PageChanged();
        SaveConfig();
        await InvokeAsync(StateHasChanged);
    }

    public void ValidateAlias(NR40_AutoRptFreq item)
    {
        // The alias is limited to 16 bytes in GB2312 encoding and is cut at that byte length.
        if (CommUtil.GetGB2312Encoding().GetByteCount(item.Alias) > 16)
        {
            item.Alias = CommUtil.SubstringByBytes(item.Alias, 16);
        }
        SaveConfig();
    }

    private bool SaveConfig()
    {
        try
        {
            // Removing the key first lets Add store the list again under the same key. On failure,
            // the exception is logged and false is returned.
            CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_AutoRptFreqList");
            CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_AutoRptFreqList", List_Model);
            return true;
        }
        catch(Exception ex)
        {
            LogsUtil.Info(ex.ToString());
            return false;
        }
    }

    /// <summary>
    /// 获取总页数
    /// </summary>
    private void GetPageLen()
    {
        // This is ceiling division: 17 entries give 2 full pages plus a remainder of 1, so 3
        // pages.
        pageLength = List_Model.Count / PageListLen;
        if (List_Model.Count % PageListLen > 0)
        {
            pageLength++;
        }
    }

    /// <summary>
    /// 根据当前页数选定list
    /// </summary>
    private void PageChanged()
    {
        // _page is 1-based, so page 3 skips the first 16 entries and takes the next 8.
        PageList = List_Model!.Skip((_page - 1) * PageListLen).Take(PageListLen).ToList();
    }
    #endregion

    #region function
    /// <summary>
    /// 提示框
    /// </summary>
    /// <param name="content"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Queues a snackbar with a 5000 ms timeout.
        return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }
    #endregion
}
