/*
 * Shows the common menu as a selectable tree inside a card and stores its selection in the
 * CommonMenuData part of the shared H1_MenuData entry. On initialization, a stored non-empty
 * common list is used and its selected ids fill _value. Otherwise the default tree goes into the
 * existing entry, or into a new entry that holds defaults for every part. Each change reaches
 * _value through ValueChanged, then TreeActiveUpdate re-marks the entries and SaveConfig writes
 * the tree back. When the analog menu page initializes from stored analog data, the Setting entry
 * saved here decides whether that page locks its ChannelInfo branch.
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
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Common.Menu;

[Route("/H1/CommonMenu")]
public class CommonMenu : ProComponentBase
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
    /// Default common tree; it is the one stored when no non-empty common list exists.
    /// </summary>
    private List<H1_Menu> treeData = H1_CommonMenu.NewCommonMenuData();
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
                // No ItemDisabled parameter is set here, so this tree does not consult any entry's
                // Disabled flag.
                textBuilder.OpenComponent<MxTreeview<H1_Menu, string>>(5);
                textBuilder.AddComponentParameter(6, "Items", treeData);
                textBuilder.AddComponentParameter(7, "Selectable", true);
                textBuilder.AddComponentParameter(8, "ItemKey", new Func<H1_Menu, string>(u => u.Id));
                textBuilder.AddComponentParameter(9, "ItemChildren", new Func<H1_Menu, List<H1_Menu>>(u => u.Children));
                textBuilder.AddComponentParameter(10, "ItemText", new Func<H1_Menu, string>(u => T(u.Name)));
                textBuilder.AddComponentParameter(11, "OnSelectUpdate", EventCallback.Factory.Create<List<H1_Menu>>(this, TreeActiveUpdate));
                textBuilder.AddComponentParameter(12, "OpenOnClick", true);
                textBuilder.AddComponentParameter(13, "Value", _value);
                // After initialization, _value changes only here, and TreeActiveUpdate reads it.
                textBuilder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, value => { _value = value; }));
                textBuilder.CloseComponent();
            }));
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        H1_MenuData menuData = null;
        // A null table, a missing key, or an entry of another type all leave menuData null and
        // lead to the last branch.
        if (CpsHelper.Spec.H1Cps.H1_Table != null)
        {
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_MenuData)))
            {
                menuData = CpsHelper.Spec.H1Cps.H1_Table[nameof(H1_MenuData)] as H1_MenuData;
            }
        }
        // An entry whose common list is null or empty falls through to the branch below, which
        // fills in the common part of that existing entry instead of adding it again.
        if (menuData != null && menuData.CommonMenuData != null && menuData.CommonMenuData.Count > 0)
        {
            treeData = menuData.CommonMenuData.TryDeepClone();
            if (H1_Menu.AllNodes(treeData).Any(l => l.Selected))
            {
                // With nothing selected, _value keeps its empty initial list.
                _value = H1_Menu.AllNodes(treeData).Where(l => l.Selected).Select(l => l.Id).ToList();
            }
        }
        else if (menuData != null)
        {
            // The existing entry keeps its other parts; only its common part is set to this page's
            // tree.
            menuData.CommonMenuData = treeData;
        }
        else
        {
            // With H1_Table null nothing is added, so SaveConfig later finds no entry and saves
            // nothing.
            CpsHelper.Spec.H1Cps.H1_Table?.Add(nameof(H1_MenuData), new H1_MenuData
            {
                CommonMenuData = treeData,
                SettingMenuData = H1_SettingMenu.NewSettingMenuData(),
                DigitalMenuData = H1_DigitalMenu.NewDigitalMenuData(),
                AnalogMenuData = H1_AnalogMenu.NewAnalogMenuData()
            });
        }
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Selection is rebuilt from _value, not from the data argument, on entries at every level, so
    /// an empty selection unselects every entry.
    /// </summary>
    private void TreeActiveUpdate(List<H1_Menu> data)
    {
        foreach (var node in H1_Menu.AllNodes(treeData))
        {
            node.Selected = _value != null && _value.Contains(node.Id);
        }
        //更新configTree
        SaveConfig();
    }

    /// <summary>
    /// Updates the shared entry only when it already exists, setting its common part to treeData
    /// and re-adding it under the same key.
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
            menuData.CommonMenuData = treeData;
            if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_MenuData)))
            {
                // Removing before adding keeps a single entry under the key.
                CpsHelper.Spec.H1Cps.H1_Table.Remove(nameof(H1_MenuData));
            }
            CpsHelper.Spec.H1Cps.H1_Table.Add(nameof(H1_MenuData), menuData);
        }
    }
}
