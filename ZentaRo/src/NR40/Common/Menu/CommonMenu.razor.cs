/*
 * Keeps the common menu tree of the shared NR40_Table entry "NR40_MenuData" in step with a bound
 * list of selected ids. On init it loads the stored common list into treeData and rebuilds _value
 * from its selected nodes; if the entry exists with a null or empty common list, it stores
 * treeData there, and if the entry is absent, it adds a full default entry. TreeActiveUpdate
 * rewrites the Selected flags from _value and then calls SaveConfig, which writes treeData back
 * into the shared entry.
 */
using Microsoft.AspNetCore.Components;
using ZentaRo.Model.VM;
using Masa.Blazor;
using BlazorComponent;
using Mxl.Web.Services;
using ZentaRo.Model.Spec.NR40;
using ZentaRo.Model.Spec.NR40.Menu;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.NR40.Common.Menu
{
    public partial class CommonMenu
    {
        [Inject]
        UtilService UtilSer { get; set; } = null!;
        [Inject]
        AvaloniaFileService FileService { get; set; } = null!;
        [Inject]
        IPopupService PopupService { get; set; } = null!;
        [Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
        [Inject]
        NavigationManager NavMan { get; set; } = null!;
        [Inject]
        ISessionStorageService SessionStorageSer { get; set; } = null!;
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; } = null!;

        /// <summary>
        /// Default tree, kept when no stored common list exists; on first load it becomes the
        /// stored list.
        /// </summary>
        List<NR40_Menu> treeData = NR40_CommonMenu.NewCommonMenuData();

        private List<string> _value = new List<string>();

        protected override Task OnInitializedAsync()
        {
            NR40_MenuData? menuData = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_MenuData"] as NR40_MenuData;
            if (menuData != null && menuData.CommonMenuData != null && menuData.CommonMenuData.Count > 0)
            {
                treeData = menuData.CommonMenuData.TryDeepClone();

                if (NR40_Menu.AllNodes(treeData).Any(l => l.Selected))
                {
                    // Collects ids from every level; for example, a selected parent and one
                    // selected child give two ids.
                    _value = NR40_Menu.AllNodes(treeData).Where(l => l.Selected).Select(l => l.Id).ToList();
                }

            }
            else if (menuData != null)
            {
                // The entry exists with an empty common list: only that part is filled in.
                menuData.CommonMenuData = treeData;
            }
            else//首次载入数据
            {
                CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_MenuData", new NR40_MenuData
                {
                    CommonMenuData = treeData,
                    SettingMenuData = NR40_SettingMenu.NewSettingMenuData(),
                    DigitalMenuData = NR40_DigitalMenu.NewDigitalMenuData(),
                    AnalogMenuData = NR40_AnalogMenu.NewAnalogMenuData()
                });
            }

            return base.OnInitializedAsync();
        }


        /// <summary>
        /// Re-marks the Selected flag of every node, at every level, from the ids in _value.
        /// </summary>
        private void TreeActiveUpdate(List<NR40_Menu> data)
        {
            foreach (var node in NR40_Menu.AllNodes(treeData))
            {
                // Example: with _value ["A"], node A becomes selected and all others are cleared;
                // a null _value clears every node.
                node.Selected = _value != null && _value.Contains(node.Id);
            }
            SaveConfig();
        }

        private void SaveConfig()
        {
            NR40_MenuData? data = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_MenuData"] as NR40_MenuData;
            // Nothing is saved if the entry is missing or is not NR40_MenuData.
            if (data != null)
            {
                data.CommonMenuData = treeData;
                // The key is removed first, so Add does not meet an existing key.
                CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_MenuData");
                CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_MenuData", data);
            }
        }

    }
}
