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
    public partial class AnalogMenu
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
        /// Default tree, used when no saved analog menu exists. On first load this same list
        /// instance is stored in the table, so later edits write straight into the configuration.
        /// </summary>
        List<NR40_Menu> treeData = NR40_AnalogMenu.NewAnalogMenuData();

        private List<string> _value = new List<string>();

        protected override Task OnInitializedAsync()
        {
            // The indexer is read before any key check. If "NR40_MenuData" has never been added, a
            // standard dictionary indexer would throw here instead of reaching the first-load
            // branch.
            NR40_MenuData? menuData = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_MenuData"] as NR40_MenuData;
            if (menuData != null && menuData.AnalogMenuData != null && menuData.AnalogMenuData.Count > 0)
            {
                // Works on a clone so tree edits do not touch the saved list until SaveConfig
                // writes it back.
                treeData = menuData.AnalogMenuData.TryDeepClone();
                SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")), false);

                if (NR40_Menu.AllNodes(treeData).Any(l => l.Selected))
                {
                    // Nodes at every level are checked, so a selected child is restored into the
                    // bound value too.
                    _value = NR40_Menu.AllNodes(treeData).Where(l => l.Selected).Select(l => l.Id).ToList();
                }

                if (menuData.CommonMenuData != null)
                {
                    if (menuData.CommonMenuData.Any(l => l.Id.Equals("Setting")))
                    {
                        // Channel info stays greyed out while the common "Setting" entry is not
                        // enabled. If no "Setting" entry exists, nothing is disabled.
                        if (!menuData.CommonMenuData.Find(l => l.Id.Equals("Setting"))!.Selected)
                        {
                            SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")));
                        }
                    }
                }
            }
            else//首次载入数据
            {
                // An entry present with a null or empty analog list gets this page's tree as that
                // list; otherwise a full default entry is added.
                if (menuData != null) menuData.AnalogMenuData = treeData;
                else CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_MenuData", new NR40_MenuData
                {
                    CommonMenuData = NR40_CommonMenu.NewCommonMenuData(),
                    SettingMenuData = NR40_SettingMenu.NewSettingMenuData(),
                    DigitalMenuData = NR40_DigitalMenu.NewDigitalMenuData(),
                    AnalogMenuData = treeData
                });
                // With no saved choices yet, channel info starts disabled regardless of the
                // Setting entry.
                SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")));
            }

            return base.OnInitializedAsync();
        }


        /// <summary>
        /// Rebuilds the Selected flags from the bound ids, then saves. Nodes at every level are
        /// matched by id. An empty or null value leaves every node unselected.
        /// </summary>
        private void TreeActiveUpdate(List<NR40_Menu> data)
        {
            foreach (var node in NR40_Menu.AllNodes(treeData))
            {
                node.Selected = _value != null && _value.Contains(node.Id);
            }
            SaveConfig();
        }

        /// <summary>
        /// Recursively disables (or enables) a node and all of its descendants. A null list is a no-op.
        /// </summary>
        private void SetDataDisabled(List<NR40_Menu>? list, bool disabled = true)
        {
            if (list == null)
            {
                return;
            }
            foreach (var item in list)
            {
                item.Disabled = disabled;
                if (item.Children != null && item.Children.Count > 0)
                {
                    SetDataDisabled(item.Children, disabled);
                }
            }
        }

        private bool ItemDisabled(NR40_Menu item)
        {
            return item.Disabled;
        }

        private void SaveConfig()
        {
            NR40_MenuData? data = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_MenuData"] as NR40_MenuData;
            if (data != null)
            {
                data.AnalogMenuData = treeData;
                // Remove followed by Add swaps in the same object under the same key.
                CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_MenuData");
                CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_MenuData", data);
            }
        }

    }
}
