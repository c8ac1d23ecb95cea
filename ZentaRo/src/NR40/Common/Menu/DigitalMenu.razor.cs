/*
 * Shows the digital menu entries as a selectable tree inside a card and keeps their ticks in the
 * shared "NR40_MenuData" table entry. OnInitializedAsync loads the stored digital list into
 * treeData, restores the ticked ids into _value and sets the ChannelInfo branch's Disabled flags
 * from the common menu's Setting entry. When no list is stored, it puts the default tree into the
 * entry instead. The treeview binds _value both ways, and each selection update runs
 * TreeActiveUpdate, which rewrites every node's Selected flag from _value and hands the tree to
 * SaveConfig. SettingMenu fills and saves the same entry, and each page writes only its own list.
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
    [Route("/NR40/DigitalMenu")]
    /// <summary>
    /// 设置菜单
    /// </summary>
    public class DigitalMenu : ProComponentBase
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
        /// Starts as a fresh default digital tree; OnInitializedAsync replaces it with the stored
        /// list when one exists, and otherwise stores this default itself.
        /// </summary>
        private List<NR40_Menu> treeData = NR40_DigitalMenu.NewDigitalMenuData();

        /// <summary>
        /// Ids of the ticked nodes; the treeview reads it as Value and replaces it through
        /// ValueChanged, and TreeActiveUpdate derives every node's Selected flag from it.
        /// </summary>
        private List<string> _value = ([]);

        /// <summary>
        /// Nests a treeview inside a card text inside a card; the integer arguments are Blazor
        /// sequence numbers that identify frames between renders, so they must stay constant and
        /// unique within this method.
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
                    textBuilder.AddComponentParameter(6, "Items", treeData);
                    textBuilder.AddComponentParameter(7, "Selectable", true);
                    // Nodes are keyed by Id, so _value holds node ids, and two nodes sharing an Id
                    // would be ticked and unticked together in TreeActiveUpdate.
                    textBuilder.AddComponentParameter(8, "ItemKey", new Func<NR40_Menu, string>(u => u.Id));
                    textBuilder.AddComponentParameter(9, "ItemChildren", new Func<NR40_Menu, List<NR40_Menu>>(u => u.Children));
                    textBuilder.AddComponentParameter(10, "ItemText", new Func<NR40_Menu, string>(u => T(u.Name)));
                    // The handler ignores the list passed here and works from _value.
                    textBuilder.AddComponentParameter(11, "OnSelectUpdate", EventCallback.Factory.Create<List<NR40_Menu>>(this, TreeActiveUpdate));
                    textBuilder.AddComponentParameter(12, "OpenOnClick", true);
                    // Reports the Disabled flag that SetDataDisabled keeps on each node.
                    textBuilder.AddComponentParameter(13, "ItemDisabled", new Func<NR40_Menu, bool>(ItemDisabled));
                    textBuilder.AddComponentParameter(14, "Value", _value);
                    // Keeps _value in step with the treeview, so TreeActiveUpdate, which reads
                    // _value, sees the list stored here.
                    textBuilder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, value => _value = value));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override Task OnInitializedAsync()
        {
            // The as cast gives null when the entry holds another type, which sends control to the
            // default branch below.
            NR40_MenuData config = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_MenuData"] as NR40_MenuData;
            // An empty stored list counts as missing and is replaced by the default tree.
            if (config != null && config.DigitalMenuData != null && config.DigitalMenuData.Count > 0)
            {
                // From here the page edits the list returned by TryDeepClone, and SaveConfig later
                // puts that same list into the config.
                treeData = config.DigitalMenuData.TryDeepClone();
                if (NR40_Menu.AllNodes(treeData).Any(l => l.Selected))
                {
                    // All levels are scanned, so ticked children are restored into _value too.
                    _value = NR40_Menu.AllNodes(treeData).Where(l => l.Selected).Select(l => l.Id).ToList();
                }
                if (config.CommonMenuData != null)
                {
                    // The ChannelInfo branch follows the Setting entry: unticked disables it with
                    // all descendants, and ticked enables it. With no Setting entry, the flags
                    // stay as loaded.
                    if (config.CommonMenuData.Any(l => l.Id.Equals("Setting")))
                    {
                        if (!config.CommonMenuData.Find(l => l.Id.Equals("Setting")).Selected)
                        {
                            // FindAll scans only the top level, so a ChannelInfo node nested
                            // deeper is not matched.
                            SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")));
                        }
                        else
                        {
                            SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")), false);
                        }
                    }
                }
            }
            else
            {
                // No usable digital list: this page's tree becomes the stored digital list itself,
                // not a copy, of the present entry or of a full default set created here.
                if (config != null) config.DigitalMenuData = treeData;
                else CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_MenuData",
                        new NR40_MenuData()
                        {
                            CommonMenuData = NR40_CommonMenu.NewCommonMenuData(),
                            SettingMenuData = NR40_SettingMenu.NewSettingMenuData(),
                            DigitalMenuData = treeData,
                            AnalogMenuData = NR40_AnalogMenu.NewAnalogMenuData(),
                        });

                // The default tree always starts with ChannelInfo disabled, whatever the Setting
                // entry says.
                SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")));
            }
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// 选中菜单变化事件
        /// </summary>
        /// <param name="data"></param>
        private void TreeActiveUpdate(List<NR40_Menu> data)
        {
            // Selected is rebuilt from _value rather than from the event argument, on nodes at
            // every level.
            foreach (var node in NR40_Menu.AllNodes(treeData))
            {
                // Example: with _value holding ids A and B, nodes A and B get Selected true and
                // all others false; a null _value clears every tick.
                node.Selected = _value != null && _value.Contains(node.Id);
            }
            SaveConfig();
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
                    // Recursing depth-first gives every descendant the same flag, so a branch ends
                    // up wholly enabled or wholly disabled.
                    SetDataDisabled(item.Children, disabled);
                }
            }
        }

        /// <summary>
        /// The treeview calls this for each item; it only reports the flag that SetDataDisabled
        /// set.
        /// </summary>
        private bool ItemDisabled(NR40_Menu item)
        {
            return item.Disabled;
        }

        private void SaveConfig()
        {
            // The entry is looked up again; if the lookup yields no NR40_MenuData, nothing is
            // saved and the ticks exist only in treeData.
            NR40_MenuData config = CpsHelper.Spec.NR40Cps.NR40_Table["NR40_MenuData"] as NR40_MenuData;
            if (config != null)
            {
                // Stores treeData by reference, so later edits to the tree reach the config even
                // before the next save.
                config.DigitalMenuData = treeData;
                // Removes the key and adds the same config object back under it.
                CpsHelper.Spec.NR40Cps.NR40_Table.Remove("NR40_MenuData");
                CpsHelper.Spec.NR40Cps.NR40_Table.Add("NR40_MenuData", config);
            }
        }
    }
}
