/*
 * Shows the analog menu as a selectable tree inside a card and keeps its selection in the shared
 * H1_Table entry stored under the H1_MenuData key. On initialization, a stored analog tree with
 * entries is used, its selected ids fill _value, and the ChannelInfo branch is locked unless the
 * common menu's Setting entry is selected; with no such tree, the default one is stored instead.
 * Each selection change flows from the tree into _value through ValueChanged. TreeActiveUpdate
 * then sets every entry's Selected flag from _value, and SaveConfig writes the tree back.
 */
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec.H1.Menu;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using BlazorComponent;
using Microsoft.AspNetCore.Components.Web;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Common.Menu;

[Route("/H1/AnalogMenu")]
public class AnalogMenu : ProComponentBase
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
    /// Default analog tree; it stays in use and is the one stored when no non-empty analog list is
    /// found.
    /// </summary>
    private List<H1_Menu> treeData = H1_AnalogMenu.NewAnalogMenuData();
    private List<string> _value = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<MxCardText>(3);
            cardBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(textBuilder =>
            {
                // Entries are keyed by Id, so _value holds ids rather than menu objects; the text
                // comes from passing Name through T, and an entry is disabled when ItemDisabled
                // reports its Disabled flag.
                textBuilder.OpenComponent<MxTreeview<H1_Menu, string>>(5);
                textBuilder.AddComponentParameter(6, "Items", treeData);
                textBuilder.AddComponentParameter(7, "Selectable", true);
                textBuilder.AddComponentParameter(8, "ItemKey", new Func<H1_Menu, string>(u => u.Id));
                textBuilder.AddComponentParameter(9, "ItemChildren", new Func<H1_Menu, List<H1_Menu>>(u => u.Children));
                textBuilder.AddComponentParameter(10, "ItemText", new Func<H1_Menu, string>(u => T(u.Name)));
                textBuilder.AddComponentParameter(11, "OnSelectUpdate", EventCallback.Factory.Create<List<H1_Menu>>(this, TreeActiveUpdate));
                textBuilder.AddComponentParameter(12, "OpenOnClick", true);
                // Only the Disabled flag set by SetDataDisabled is read, so locking is decided in
                // the data during initialization, not here.
                textBuilder.AddComponentParameter(13, "ItemDisabled", new Func<H1_Menu, bool>(ItemDisabled));
                textBuilder.AddComponentParameter(14, "Value", _value);
                // After initialization, _value changes only here, and TreeActiveUpdate reads it to
                // learn the current selection.
                textBuilder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, value => { _value = value; }));
                textBuilder.CloseComponent();
            }));
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        H1_MenuData? menuData = null;
        // A null table, a missing key, or an entry of another type (the as cast then yields null)
        // all leave menuData null.
        if (CpsHelper.Spec.H1Cps.H1_Table != null)
        {
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_MenuData)))
            {
                menuData = CpsHelper.Spec.H1Cps.H1_Table[nameof(H1_MenuData)] as H1_MenuData;
            }
        }
        if (menuData != null && menuData.AnalogMenuData != null && menuData.AnalogMenuData.Count > 0)
        {
            // The stored list is used only when it has entries; a null or empty list goes to the
            // else branch.
            treeData = menuData.AnalogMenuData.TryDeepClone();
            // A lock stored by an earlier session is cleared; it is set again below when due.
            SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")), false);
            // Entries at every level are read for selection, so ticked children reach _value too.
            if (H1_Menu.AllNodes(treeData).Any(l => l.Selected))
            {
                // When no entry is selected, _value keeps its empty initial list.
                _value = H1_Menu.AllNodes(treeData).Where(l => l.Selected).Select(l => l.Id).ToList();
            }
            if (menuData.CommonMenuData != null)
            {
                // Only top-level common entries are searched for Setting, and the Any check
                // guarantees that Find returns one. For example, with Setting unselected,
                // ChannelInfo and its whole subtree are locked; with Setting selected, or with no
                // Setting entry at all, they stay unlocked after the clearing above.
                if (menuData.CommonMenuData.Any(l => l.Id.Equals("Setting")))
                {
                    if (!menuData.CommonMenuData.Find(l => l.Id.Equals("Setting")).Selected)
                    {
                        SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")));
                    }
                }
            }
        }
        else
        {
            // When an entry exists, its analog part becomes this page's own tree; otherwise a full
            // default entry is created around that tree. With H1_Table null, nothing is stored
            // and later saves do nothing.
            if (menuData != null) menuData.AnalogMenuData = treeData;
            else CpsHelper.Spec.H1Cps.H1_Table?.Add(nameof(H1_MenuData), new H1_MenuData
            {
                CommonMenuData = H1_CommonMenu.NewCommonMenuData(),
                SettingMenuData = H1_SettingMenu.NewSettingMenuData(),
                DigitalMenuData = H1_DigitalMenu.NewDigitalMenuData(),
                AnalogMenuData = treeData
            });
            // In this branch ChannelInfo is locked without consulting the Setting entry.
            SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")));
        }
        await base.OnInitializedAsync();
    }

    private void TreeActiveUpdate(List<H1_Menu> data)
    {
        // Every entry, at every level, is re-marked, so an empty _value unselects everything.
        foreach (var node in H1_Menu.AllNodes(treeData))
        {
            node.Selected = _value != null && _value.Contains(node.Id);
        }
        //更新configTree
        SaveConfig();
    }

    /// <summary>
    /// Locks (or unlocks) the given entries and all their descendants recursively. A null list is
    /// ignored.
    /// </summary>
    private void SetDataDisabled(List<H1_Menu> list, bool disabled = true)
    {
        if (list == null) return;
        foreach (var item in list)
        {
            item.Disabled = disabled;
            if (item.Children != null && item.Children.Count > 0)
            {
                SetDataDisabled(item.Children, disabled);
            }
        }
    }

    private bool ItemDisabled(H1_Menu item)
    {
        return item.Disabled;
    }

    /// <summary>
    /// Writes treeData into the existing shared entry and puts that entry back under its key; when
    /// the table or the entry is missing, nothing is saved.
    /// </summary>
    private void SaveConfig()
    {
        H1_MenuData? menuData = null;
        if (CpsHelper.Spec.H1Cps.H1_Table != null)
        {
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_MenuData)))
            {
                menuData = CpsHelper.Spec.H1Cps.H1_Table[nameof(H1_MenuData)] as H1_MenuData;
            }
        }
        if (menuData != null)
        {
            // The entry now refers to this page's own tree list, so later changes to its nodes
            // show through the table.
            menuData.AnalogMenuData = treeData;
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_MenuData)))
            {
                // Removing before adding keeps a single entry under the key.
                CpsHelper.Spec.H1Cps.H1_Table.Remove(nameof(H1_MenuData));
            }
            CpsHelper.Spec.H1Cps.H1_Table.Add(nameof(H1_MenuData), menuData);
        }
    }
}
