/*
 * Shows the digital menu entries as a selectable tree and keeps their Selected flags in the shared
 * H1Cps.H1_Table entry under the key "H1_MenuData". On initialisation, a stored non-empty digital
 * list takes the place of the defaults, and its ticked ids seed the value bound to the tree.
 * Without such a list, the defaults are written into the table. ChannelInfo entries are locked
 * when no stored list exists, or when the stored common menu holds an unselected Setting entry.
 * After each selection change the bound value is turned back into Selected flags, and the whole
 * list is written to the table again.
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
    [Route("/H1/DigitalMenu")]
    public class DigitalMenu : ProComponentBase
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
        /// These are the defaults. OnInitializedAsync replaces them when a non-empty stored list
        /// exists; otherwise this same list object is written into the table.
        /// </summary>
        List<H1_Menu> treeData = H1_DigitalMenu.NewDigitalMenuData();

        /// <summary>
        /// Ids of the selected entries at every level. The tree binds to this list, and TreeActiveUpdate
        /// reads it to set Selected flags.
        /// </summary>
        List<string> _value = new List<string>();

        /// <summary>
        /// Builds a flat card holding one treeview over treeData, keyed by Id and taking children
        /// from Children. The sequence numbers 0 to 15 stay constant between renders so the
        /// renderer can match frames.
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
                    textBuilder.AddComponentParameter(6, "Items", treeData);
                    textBuilder.AddComponentParameter(7, "Selectable", true);
                    textBuilder.AddComponentParameter(8, "ItemKey", new Func<H1_Menu, string>(u => u.Id));
                    textBuilder.AddComponentParameter(9, "ItemChildren", new Func<H1_Menu, List<H1_Menu>>(u => u.Children));
                    textBuilder.AddComponentParameter(10, "ItemText", new Func<H1_Menu, string>(u => T(u.Name)));
                    // The tree hands over the selected entries, but TreeActiveUpdate works from
                    // _value instead. It therefore relies on ValueChanged having already stored
                    // the new ids.
                    textBuilder.AddComponentParameter(11, "OnSelectUpdate", EventCallback.Factory.Create<List<H1_Menu>>(this, TreeActiveUpdate));
                    textBuilder.AddComponentParameter(12, "OpenOnClick", true);
                    textBuilder.AddComponentParameter(13, "ItemDisabled", new Func<H1_Menu, bool>(ItemDisabled));
                    textBuilder.AddComponentParameter(14, "Value", _value);
                    // Each change replaces _value with the list the tree passes back, and the next
                    // render hands that list back as Value.
                    textBuilder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, v => _value = v));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override Task OnInitializedAsync()
        {
            H1_MenuData h1_Menudata = null ;
            // A null table, a missing key or an entry of another type (because of the as cast) all
            // leave h1_Menudata null.
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_MenuData"))
            {
                h1_Menudata = H1Cps.H1_Table["H1_MenuData"] as H1_MenuData;
            }
            if(h1_Menudata != null && h1_Menudata.DigitalMenuData != null && h1_Menudata.DigitalMenuData.Count > 0)
            {
                treeData = h1_Menudata.DigitalMenuData.TryDeepClone();
                // ChannelInfo is looked up among top-level entries only. Clearing its lock first
                // drops a Disabled flag saved by an earlier session; the lock is set again below
                // only when due.
                SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")), false);
                if(H1_Menu.AllNodes(treeData).Any(l => l.Selected))
                {
                    // Selected flags are read at every level, so ticked children are restored too.
                    _value = H1_Menu.AllNodes(treeData).Where(l => l.Selected).Select(l => l.Id).ToList();
                }
                // Only an existing Setting entry whose Selected is false locks ChannelInfo. A null
                // CommonMenuData, or one without Setting, leaves it enabled. Example: Setting with
                // Selected false gives ChannelInfo and all its children Disabled true.
                if (h1_Menudata.CommonMenuData != null)
                {
                    if (h1_Menudata.CommonMenuData.Any(l => l.Id.Equals("Setting")))
                    {
                        if (!h1_Menudata.CommonMenuData.Find(l => l.Id.Equals("Setting")).Selected)
                        {
                            SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")));
                        }
                    }
                }

            }
            else
            {
                // This branch is also reached when the entry exists but its digital list is null
                // or empty; then only the digital list of that entry is replaced.
                if (h1_Menudata != null)
                {
                    // treeData itself is stored here, so the Disabled flags set after this block
                    // also appear in the stored list.
                    h1_Menudata.DigitalMenuData = treeData;
                }
                else if (H1Cps.H1_Table != null)
                {
                    // With no entry at all, a complete one is built from the defaults of every
                    // menu. With a null table nothing is stored, and SaveConfig later does nothing
                    // either.
                    H1Cps.H1_Table["H1_MenuData"] = new H1_MenuData()
                    {
                        CommonMenuData = H1_CommonMenu.NewCommonMenuData(),
                        SettingMenuData = H1_SettingMenu.NewSettingMenuData(),
                        DigitalMenuData = treeData,
                        AnalogMenuData = H1_AnalogMenu.NewAnalogMenuData()
                    };
                }
                // Without a saved digital list, ChannelInfo always starts locked, whatever the
                // common menu holds.
                SetDataDisabled(treeData.FindAll(l => l.Id.Equals("ChannelInfo")));
            }
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Rebuilds the Selected flags of entries at every level from _value and ignores the data
        /// argument. For example, _value ["A"] on entries A and B gives A true and B false.
        /// </summary>
        void TreeActiveUpdate(List<H1_Menu> data)
        {
            foreach (var node in H1_Menu.AllNodes(treeData))
            {
                node.Selected = _value != null && _value.Contains(node.Id);
            }
            SaveConfig();
        }

        /// <summary>
        /// Sets (or clears) Disabled on every entry in the list and recursively on their children.
        /// A null list is ignored.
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
        /// The treeview calls this for each entry; it returns the flag set by SetDataDisabled.
        /// </summary>
        bool ItemDisabled(H1_Menu item)
        {
            return item.Disabled;
        }

        /// <summary>
        /// Writes treeData back as the digital list of the existing entry. If the table or the
        /// entry is missing nothing is saved, so selections then live only in this component.
        /// </summary>
        void SaveConfig()
        {
            H1_MenuData h1_Menudata = null;
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_MenuData"))
            {
                h1_Menudata = H1Cps.H1_Table["H1_MenuData"] as H1_MenuData;
            }
            if(h1_Menudata !=null)
            {
                h1_Menudata.DigitalMenuData = treeData;
                // The key is removed and added again rather than overwritten in place. The object
                // re-added is the same one that was just updated.
                if (H1Cps.H1_Table.ContainsKey("H1_MenuData"))
                {
                    H1Cps.H1_Table.Remove("H1_MenuData");
                }
                H1Cps.H1_Table.Add("H1_MenuData", h1_Menudata);
            }
        }
    }
}
