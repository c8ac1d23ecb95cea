/*
 * Shows the setting menu entries as a selectable tree and keeps their Selected flags in the shared
 * H1Cps.H1_Table entry "H1_MenuData". OnInitializedAsync takes a stored non-empty setting list in
 * place of the defaults and restores its ticked ids into the value bound to the tree. It locks the
 * whole tree when the common menu holds an unselected Setting entry. Without a stored list, it
 * writes TryDeepClone of the defaults into the table and locks the whole tree. Each selection
 * change rebuilds the Selected flags from the bound value, and SaveConfig puts TreeData into the
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BlazorComponent;
using CpsHelper;
using CpsHelper.Spec;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Services;
using ZentaRo.Services;
using ZentaRo.Model.Spec.H1.Menu;
using ZentaRo.Model.VM;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Common.Menu
{
    [Route("/H1/SettingMenu")]
    public class SettingMenu : ProComponentBase
    {
        [Inject]
        UtilService UtilSer { get; set; }
        [Inject]
        AvaloniaFileService FileService { get; set; }
        [Inject]
        IPopupService PopupService { get; set; }

        [Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        NavigationManager NavMan { get; set; }

        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Defaults until saved setting entries are found. On the fallback path a copy of this list
        /// becomes the stored SettingMenuData.
        /// </summary>
        List<H1_Menu> TreeData = H1_SettingMenu.NewSettingMenuData();

        /// <summary>
        /// Bound two ways to the tree: it is rendered as Value, replaced through ValueChanged, and
        /// seeded from stored Selected flags in OnInitializedAsync.
        /// </summary>
        private List<string> _value = new List<string>();
        private List<H1_Menu> DisabledItems = new List<H1_Menu>();

        /// <summary>
        /// Builds a flat card with one treeview over TreeData, keyed by Id and taking children from
        /// Children. The sequence numbers 0 to 15 stay constant between renders so frames can be
        /// matched.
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
                    textBuilder.OpenComponent<MxTreeview<H1_Menu, string>>(5);
                    textBuilder.AddComponentParameter(6, "Items", TreeData);
                    textBuilder.AddComponentParameter(7, "Selectable", true);
                    textBuilder.AddComponentParameter(8, "ItemKey", new Func<H1_Menu, string>(u => u.Id));
                    textBuilder.AddComponentParameter(9, "ItemChildren", new Func<H1_Menu, List<H1_Menu>>(u => u.Children));
                    textBuilder.AddComponentParameter(10, "ItemText", new Func<H1_Menu, string>(u => T(u.Name)));
                    // The entries passed by OnSelectUpdate are ignored; TreeActiveUpdate relies on
                    // _value having been replaced through ValueChanged first.
                    textBuilder.AddComponentParameter(11, "OnSelectUpdate", EventCallback.Factory.Create<List<H1_Menu>>(this, TreeActiveUpdate));
                    textBuilder.AddComponentParameter(12, "OpenOnClick", true);
                    textBuilder.AddComponentParameter(13, "ItemDisabled", new Func<H1_Menu, bool>(ItemDisabled));
                    textBuilder.AddComponentParameter(14, "Value", _value);
                    // The assigned list becomes the Value handed to the tree on the next render.
                    textBuilder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, v => _value = v));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override Task OnInitializedAsync()
        {

            H1_MenuData h1_Menudata = null;
            // A null table, a missing key or an entry that is not an H1_MenuData all leave
            // h1_Menudata null, which leads to the fallback branch.
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_MenuData"))
            {
                h1_Menudata = H1Cps.H1_Table["H1_MenuData"] as H1_MenuData;
            }
            if(h1_Menudata !=null && h1_Menudata.SettingMenuData!=null && h1_Menudata.SettingMenuData.Count>0)
            {
                TreeData = h1_Menudata.SettingMenuData.TryDeepClone();
                // A lock stored by an earlier session is cleared; it is set again below when due.
                SetDataDisabled(TreeData, false);
                if (H1_Menu.AllNodes(TreeData).Any(l => l.Selected))
                {
                    // Ticked ids at every level are restored into _value.
                    _value = H1_Menu.AllNodes(TreeData).Where(l => l.Selected).Select(l => l.Id).ToList();
                }
                // Only an existing Setting entry whose Selected is false locks the tree. A null
                // CommonMenuData, or one without Setting, leaves every entry enabled. Example:
                // Setting unselected gives every entry and all its descendants Disabled true.
                if (h1_Menudata.CommonMenuData != null)
                {
                    if (h1_Menudata.CommonMenuData.Any(l => l.Id.Equals("Setting")))
                    {
                        if (!h1_Menudata.CommonMenuData.Find(l => l.Id.Equals("Setting")).Selected)
                        {
                            SetDataDisabled(TreeData);
                        }
                    }
                }
            }
            else
            {
                // This path is also taken when the entry exists but SettingMenuData is null or
                // empty; that entry then keeps its other menu data.
                if (h1_Menudata != null)
                {
                    // The stored list is taken from TryDeepClone of TreeData. The lock applied
                    // below is set on TreeData after this assignment.
                    h1_Menudata.SettingMenuData = TreeData.TryDeepClone();
                }
                else if (H1Cps.H1_Table != null)
                {
                    // Creates a full entry with defaults for the other menus. When H1_Table is
                    // null nothing is stored, and SaveConfig later finds no entry.
                    H1Cps.H1_Table["H1_MenuData"] = new H1_MenuData()
                    {
                        CommonMenuData = H1_CommonMenu.NewCommonMenuData(),
                        SettingMenuData = TreeData.TryDeepClone(),
                        DigitalMenuData = H1_DigitalMenu.NewDigitalMenuData(),
                        AnalogMenuData = H1_AnalogMenu.NewAnalogMenuData()
                    };
                }
                // Without a stored setting list every entry starts locked, independent of
                // CommonMenuData.
                SetDataDisabled(TreeData);
            }
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// The treeview asks this for each entry; it returns the flag maintained by
        /// SetDataDisabled.
        /// </summary>
        bool ItemDisabled(H1_Menu item)
        {
            return item.Disabled;
        }

        /// <summary>
        /// Recursively sets Disabled on the list and all descendants. A null list is ignored.
        /// </summary>
        void SetDataDisabled(List<H1_Menu> list, bool disabled = true)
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

        /// <summary>
        /// Sets the Selected flag of every entry, at every level, to whether its Id is in _value.
        /// The data argument is unused. An empty _value clears all selections.
        /// </summary>
        void TreeActiveUpdate(List<H1_Menu> data)
        {
            foreach (var node in H1_Menu.AllNodes(TreeData))
            {
                node.Selected = _value != null && _value.Contains(node.Id);
            }
            SaveConfig();
        }

        /// <summary>
        /// Saves only into an existing entry. TreeData becomes its SettingMenuData, so after the
        /// first selection change the stored list and the bound list are the same object. A missing
        /// table or entry means nothing is saved.
        /// </summary>
        void SaveConfig()
        {
            H1_MenuData h1_Menudata = null;
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_MenuData"))
            {
                h1_Menudata = H1Cps.H1_Table["H1_MenuData"] as H1_MenuData;
            }
            if (h1_Menudata != null)
            {
                h1_Menudata.SettingMenuData = TreeData;
                // Removing and adding under the same key puts the just-updated object back as the
                // table entry.
                if (H1Cps.H1_Table.ContainsKey("H1_MenuData")) 
                {
                    H1Cps.H1_Table.Remove("H1_MenuData");
                }
                H1Cps.H1_Table.Add("H1_MenuData", h1_Menudata);
            }
        }
    }
}
