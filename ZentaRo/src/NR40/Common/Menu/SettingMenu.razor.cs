/*
 * Shows the setting menu entries as a selectable tree inside a card and keeps their ticks in the
 * shared "NR40_MenuData" table entry. OnInitializedAsync loads the stored setting list into
 * TreeData, clears every Disabled flag and restores the ticked ids into _value. It then disables
 * the whole tree when the common menu's Setting entry exists and is unticked. With no stored list,
 * it stores the default tree instead and disables all of it. Selection updates run
 * TreeActiveUpdate, which rewrites every Selected flag from _value and calls SaveConfig to write
 * TreeData back as the setting list, while DigitalMenu saves the digital list in the same entry.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec.NR40.Menu;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.NR40.Common.Menu
{
    /// <summary>
    /// Routed page whose render tree is built by hand in BuildRenderTree below.
    /// </summary>
    [Route("/NR40/SettingMenu")]
    /// <summary>
    /// 设置菜单
    /// </summary>
    public class SettingMenu : ProComponentBase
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
        /// Default setting tree, kept only when no stored setting list exists, in which case it
        /// becomes the stored list itself.
        /// </summary>
        private List<NR40_Menu> TreeData = NR40_SettingMenu.NewSettingMenuData();

        /// <summary>
        /// Ticked node ids, bound two-way to the treeview and the source of every Selected flag in
        /// TreeActiveUpdate.
        /// </summary>
        private List<string> _value = ([]);

        private List<NR40_Menu> DisabledItems = [];

        /// <summary>
        /// Uses the same card, card text and treeview layout as the digital page; the literal
        /// sequence numbers must stay fixed so Blazor can match frames across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(3);
                cardBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MxTreeview<NR40_Menu, string>>(5);
                    textBuilder.AddComponentParameter(6, "Items", TreeData);
                    textBuilder.AddComponentParameter(7, "Selectable", true);
                    // Id is the key, so _value holds node ids, and nodes sharing an Id tick and
                    // untick together.
                    textBuilder.AddComponentParameter(8, "ItemKey", new Func<NR40_Menu, string>(u => u.Id));
                    textBuilder.AddComponentParameter(9, "ItemChildren", new Func<NR40_Menu, List<NR40_Menu>>(u => u.Children));
                    textBuilder.AddComponentParameter(10, "ItemText", new Func<NR40_Menu, string>(u => T(u.Name)));
                    // Selection changes call TreeActiveUpdate, which reads _value instead of the
                    // list this callback passes.
                    textBuilder.AddComponentParameter(11, "OnSelectUpdate", EventCallback.Factory.Create<List<NR40_Menu>>(this, TreeActiveUpdate));
                    textBuilder.AddComponentParameter(12, "OpenOnClick", true);
                    // Reports each node's Disabled flag, as set by SetDataDisabled, to the
                    // treeview.
                    textBuilder.AddComponentParameter(13, "ItemDisabled", new Func<NR40_Menu, bool>(ItemDisabled));
                    textBuilder.AddComponentParameter(14, "Value", _value);
                    // Stores the treeview's new id list so TreeActiveUpdate can rebuild the
                    // Selected flags from it.
                    textBuilder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, value => _value = value));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override Task OnInitializedAsync()
        {
            // An entry of another type makes config null and leads to the default branch.
            NR40_MenuData config = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_MenuData"] as NR40_MenuData;
            // A stored setting list that is empty is treated like a missing one.
            if (config != null && config.SettingMenuData != null && config.SettingMenuData.Count > 0)
            {
                TreeData = config.SettingMenuData.TryDeepClone();
                // Clears the Disabled flags saved with the stored list, so only the Setting check
                // below can disable the tree. With no Setting entry, or a ticked one, every node
                // stays enabled.
                SetDataDisabled(TreeData, false);
                if (NR40_Menu.AllNodes(TreeData).Any(l => l.Selected))
                {
                    // Ticked ids at every level are restored into _value.
                    _value = NR40_Menu.AllNodes(TreeData).Where(l => l.Selected).Select(l => l.Id).ToList();
                }
                if (config.CommonMenuData != null)
                {
                    if (config.CommonMenuData.Any(l => l.Id.Equals("Setting")))
                    {
                        // Example: a Setting entry with Selected false disables every setting node
                        // and all its descendants.
                        if (!config.CommonMenuData.Find(l => l.Id.Equals("Setting")).Selected)
                        {
                            SetDataDisabled(TreeData);
                        }
                    }
                }
            }
            else
            {
                // Fills the present entry's empty setting list, or creates all four default lists
                // at once so the digital and analog pages find data too; this page's tree is
                // stored by reference.
                if (config != null) config.SettingMenuData = TreeData;
                else CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_MenuData",
                        new NR40_MenuData()
                        {
                            CommonMenuData = NR40_CommonMenu.NewCommonMenuData(),
                            SettingMenuData = TreeData,
                            DigitalMenuData = NR40_DigitalMenu.NewDigitalMenuData(),
                            AnalogMenuData = NR40_AnalogMenu.NewAnalogMenuData(),
                        });
                // The default tree starts fully disabled, whatever the common menu's Setting entry
                // holds.
                SetDataDisabled(TreeData);
            }
            return base.OnInitializedAsync();
        }

        private bool ItemDisabled(NR40_Menu item)
        {
            return item.Disabled;
        }

        /// <summary>
        /// 设为禁用状态
        /// </summary>
        /// <param name="list">菜单节点</param>
        private void SetDataDisabled(List<NR40_Menu> list, bool disabled = true)
        {
            // A null list leaves nothing to change.
            if (list == null)
            {
                return;
            }
            foreach (var item in list)
            {
                item.Disabled = disabled;
                if (item.Children != null && item.Children.Count > 0)
                {
                    // Recursing gives each descendant the same flag as its parent, so one call
                    // enables or disables a whole subtree.
                    SetDataDisabled(item.Children, disabled);
                }
            }
        }

        /// <summary>
        /// 选中菜单变化事件
        /// </summary>
        /// <param name="data"></param>
        private void TreeActiveUpdate(List<NR40_Menu> data)
        {
            // Every node, at every level, is re-marked from _value so unticked entries lose
            // Selected.
            foreach (var node in NR40_Menu.AllNodes(TreeData))
            {
                // Example: with _value holding only id B, node B becomes Selected and any node
                // ticked before loses its tick; a null _value clears all ticks.
                node.Selected = _value != null && _value.Contains(node.Id);
            }
            SaveConfig();
        }

        private void SaveConfig()
        {
            // The entry is looked up again; if the lookup yields no NR40_MenuData, the ticks stay
            // only in TreeData.
            NR40_MenuData config = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_MenuData"] as NR40_MenuData;
            if (config != null)
            {
                // Stores TreeData by reference, so the config and this page share one tree from
                // now on.
                config.SettingMenuData = TreeData;
                // Removes the key and adds the same config object back under it.
                CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_MenuData");
                CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_MenuData", config);
            }
        }
    }
}
