/*
 * Renders a Blazor settings page for a power-on record, building the render tree by hand in
 * BuildRenderTree. It offers a boot interface select, a boot password checkbox and input, and two
 * boot zone pickers. On initialization the page binds to the H1_PowerOption held in H1Cps.H1_Table
 * when one is present. After the first render it adds the password validation rules, fills both
 * zone lists from the table's zone list, resets out-of-range zone selections to 0 and renders
 * again. Each control writes straight back into Model through its ValueChanged callback, and
 * password input is cut down to at most eight digits on every input event.
 */
using Mxl.Web.Global;
using System;
using System.Collections.Generic;
using ZentaRo.Services;
using ZentaRo.Model.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;
using System.Dynamic;
using ZentaRo.Model.VM;
using Avalonia.Controls;
using System.Linq;
using System.Linq.Expressions;
using ZentaRo.Model.Spec.H1.List;
using BlazorComponent;
using ZentaRo.Model.Enum;
using CpsHelper;
using CpsHelper.Spec;
using ZentaRo.Utils;
using System.Text.RegularExpressions;
using Mxl.Web.Components;

namespace ZentaRo.Pages.H1.Common
{
    /// <summary>
    /// Reachable at /H1/PowerOption; all page state lives in Model and the option lists below,
    /// which the render tree reads again on every render.
    /// </summary>
    [Route("/H1/PowerOption")]
    public class PowerOption: ProComponentBase
    {
        #region 注入
        [Inject]
        UtilService UtilSer { get; set; }
        [Inject]
        AvaloniaFileService FileService { get; set; }
        [Inject]
        Masa.Blazor.IPopupService PopupService { get; set; }
        [Inject]
        Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        NavigationManager NavMan { get; set; }

        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }

        #endregion

        /// <summary>
        /// Starts as a fresh default record so the first render has something to bind to;
        /// OnInitializedAsync replaces it with the table's record when one is present.
        /// </summary>
        public H1_PowerOption Model = new H1_PowerOption();
        /// <summary>
        /// Null until the first OnAfterRenderAsync, so the password input gets no rules on its
        /// first render; the StateHasChanged call there renders it again with them.
        /// </summary>
        private IEnumerable<Func<string, StringBoolean>> Rules { get; set; }
        private List<ComBoboxType> CloseOpenList = new List<ComBoboxType>()
        {
           new ComBoboxType(){
               Name = "关闭",Id=0
           },new ComBoboxType(){
               Name = "开启",Id=1
           }
        };
        /// <summary>
        /// The Id of the chosen entry, 0 or 1, is what ends up in Model.BootInterface through
        /// ItemValue.
        /// </summary>
        private List<ComBoboxType> BootInterfaceList = new List<ComBoboxType>()
        {
           new ComBoboxType(){
               Name = "默认图片",Id=0
           },new ComBoboxType(){
               Name = "自定义图片",Id=1
           }
        };
        /// <summary>
        /// Empty until GetZoneSelectData runs after the first render; entry Ids are positions in
        /// the table's zone list, so Model.BootArea_A and Model.BootArea_B hold list positions.
        /// </summary>
        private List<ComBoboxType> ZoneAList = new List<ComBoboxType>();
        private List<ComBoboxType> ZoneBList = new List<ComBoboxType>();
        private List<ComBoboxType> ChannelAList = new List<ComBoboxType>()
        {
           new ComBoboxType(){
               Name = "模拟信道1",Id=0
           }
        };
        private List<ComBoboxType> ChannelBList = new List<ComBoboxType>()
        {
           new ComBoboxType(){
               Name = "模拟信道1",Id=0
           }
        };
        /// <summary>
        /// Filled from GetChannelData after the first render.
        /// </summary>
        private List<H1_Channel> ChannelList = new List<H1_Channel>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A card holding a title action row and a text section with five rows; sequence
            // numbers are fixed literals at each call site so Blazor's diff can match frames
            // between renders.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "Style", "padding:20px;30px");
            builder.AddAttribute(2, "Elevation", (StringNumber)0);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T("终端常规功能"))));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    AddRow(text, 0, row =>
                    {
                        AddCol(row, 0, 3, Subheader("开机界面"));
                        AddCol(row, 1, 4, col =>
                        {
                            // ItemText translates each name through T at render time, while
                            // ItemValue yields the Id that is stored in the model.
                            col.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                            col.AddAttribute(1, "Items", BootInterfaceList);
                            col.AddAttribute(2, "Outlined", true);
                            col.AddAttribute(3, "Style", "max-width:300px;min-width:150px;");
                            col.AddAttribute(4, "Label", "");
                            col.AddAttribute(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            col.AddAttribute(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            col.AddAttribute(7, "Value", Model.BootInterface);
                            col.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.BootInterface = value));
                            // ValueExpression tells the component which Model property it is bound
                            // to, as Blazor's two-way binding pattern expects alongside Value and
                            // ValueChanged.
                            col.AddAttribute(9, "ValueExpression", (Expression<Func<int?>>)(() => Model.BootInterface));
                            col.CloseComponent();
                        });
                    });

                    AddRow(text, 1, row =>
                    {
                        AddCol(row, 0, 3, Subheader("开机密码使能"));
                        AddCol(row, 1, 2, col =>
                        {
                            col.OpenComponent<MxCheckbox<bool>>(0);
                            col.AddAttribute(1, "Style", "min-width: 24px; width: 24px;");
                            col.AddAttribute(2, "Label", "");
                            col.AddAttribute(3, "Value", Model.IsUseBootPwd);
                            col.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.IsUseBootPwd = value));
                            col.AddAttribute(5, "ValueExpression", (Expression<Func<bool>>)(() => Model.IsUseBootPwd));
                            col.CloseComponent();
                        });
                    });

                    AddRow(text, 2, row =>
                    {
                        AddCol(row, 0, 3, Subheader("开机密码"));
                        AddCol(row, 1, 4, col =>
                        {
                            col.OpenComponent<MxInput<string>>(0);
                            // OnInput runs BootPwdOnInput, which ignores the typed argument and
                            // rewrites Model.BootPwd from its current value, keeping only digits
                            // and no more than eight of them.
                            col.AddAttribute(1, "OnInput", EventCallback.Factory.Create<string>(this, BootPwdOnInput));
                            col.AddAttribute(2, "Label", "");
                            col.AddAttribute(3, "Type", "string");
                            col.AddAttribute(4, "Rules", Rules);
                            col.AddAttribute(5, "Dense", true);
                            col.AddAttribute(6, "SingleLine", true);
                            col.AddAttribute(7, "Outlined", true);
                            col.AddAttribute(8, "Style", "max-width:300px;min-width:150px;");
                            // The password field is locked whenever the checkbox above it is
                            // unchecked; the stored password itself is left as it is.
                            col.AddAttribute(9, "Disabled", !Model.IsUseBootPwd);
                            col.AddAttribute(10, "Value", Model.BootPwd);
                            col.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.BootPwd = value));
                            col.AddAttribute(12, "ValueExpression", (Expression<Func<string>>)(() => Model.BootPwd));
                            col.CloseComponent();
                        });
                        // Two empty columns; AddCol skips ChildContent when no fragment is passed,
                        // so these only take up grid space.
                        AddCol(row, 2, 2);
                        AddCol(row, 3, 4);
                    });

                    AddRow(text, 3, row =>
                    {
                        AddCol(row, 0, 3, Subheader("开机区域_A"));
                        AddCol(row, 1, 4, col =>
                        {
                            // On the first render ZoneAList is still empty; the choices and
                            // selection appear once OnAfterRenderAsync fills the list and renders
                            // again.
                            col.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
                            col.AddAttribute(1, "Items", ZoneAList);
                            col.AddAttribute(2, "Outlined", true);
                            col.AddAttribute(3, "Style", "max-width:300px;min-width:150px;");
                            col.AddAttribute(4, "Label", "");
                            col.AddAttribute(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            col.AddAttribute(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            col.AddAttribute(7, "Value", Model.BootArea_A);
                            col.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.BootArea_A = value));
                            col.AddAttribute(9, "ValueExpression", (Expression<Func<int?>>)(() => Model.BootArea_A));
                            col.CloseComponent();
                        });
                        AddCol(row, 2, 2);
                        AddCol(row, 3, 4);
                    });

                    AddRow(text, 4, row =>
                    {
                        AddCol(row, 0, 3, Subheader("开机区域_B"));
                        AddCol(row, 1, 4, col =>
                        {
                            col.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
                            col.AddAttribute(1, "Items", ZoneBList);
                            col.AddAttribute(2, "Outlined", true);
                            col.AddAttribute(3, "Style", "max-width:300px;min-width:150px;");
                            col.AddAttribute(4, "Label", "");
                            col.AddAttribute(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            col.AddAttribute(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            col.AddAttribute(7, "Value", Model.BootArea_B);
                            col.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.BootArea_B = value));
                            col.AddAttribute(9, "ValueExpression", (Expression<Func<int?>>)(() => Model.BootArea_B));
                            col.CloseComponent();
                        });
                        AddCol(row, 2, 2);
                        AddCol(row, 3, 4);
                    });
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private static void AddRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            // The region gives the helper its own sequence numbering space, so the small numbers
            // used inside do not clash with the caller's frames and the helper can be called from
            // many places.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Md is set by the caller while Sm is always 6; content is optional so the same helper
        /// also renders empty spacer columns.
        /// </summary>
        private static void AddCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment content = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddAttribute(1, "Md", (StringNumber)md);
            builder.AddAttribute(2, "Sm", (StringNumber)6);
            if (content != null)
            {
                builder.AddAttribute(3, "ChildContent", content);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Returns a fragment instead of rendering directly so it can be passed as AddCol content;
        /// T(key) is evaluated each time the fragment renders.
        /// </summary>
        private RenderFragment Subheader(string key)
        {
            return col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddAttribute(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(key))));
                col.CloseComponent();
            };
        }

        protected override Task OnInitializedAsync()
        {
            // If the entry under this key is not an H1_PowerOption, null included, the default
            // Model from the field initializer stays bound.
            if (H1Cps.H1_Table["H1_PowerOption"] is H1_PowerOption model)
            {
                Model = model;
            }
            return base.OnInitializedAsync();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Each rule returns true on a pass or a translated message on a failure. The first
                // needs a non-null value of only digits or whitespace, so "12 34" passes and "12a"
                // fails. The second needs at most eight characters: "123456789" fails, and for
                // null the lifted comparison is false, so it fails too.
                Rules = new List<Func<string, StringBoolean>>()
                {
                    value =>
                    {
                        return (value != null && Regex.IsMatch(value, @"^(?:[0-9\s]*)$")) ? true : T("InputIsNumber");
                    },
                    value =>
                    {
                        return value?.Length <= 8 ? true : T("Pwd_IsLessThan8");
                    }
                };
                // Channel and zone data are loaded only once, on the first render.
                ChannelList = GetChannelData();
                GetZoneSelectData();
                // Resets stale selections: with three zones a stored BootArea_A of 5 becomes 0, as
                // does null; with no zones any non-null value of 0 or more becomes 0. Negative
                // values pass through unchanged.
                if (Model.BootArea_A == null || (ZoneAList != null && Model.BootArea_A >= ZoneAList.Count))
                {
                    Model.BootArea_A = 0;
                }
                if (Model.BootArea_B == null || (ZoneBList != null && Model.BootArea_B >= ZoneBList.Count))
                {
                    Model.BootArea_B = 0;
                }
                // Needed because Rules, the zone lists and the reset areas change after the first
                // render was produced; without it the page would show them only on some later
                // render.
                StateHasChanged();
            }
        }
        /// <summary>
        /// Appends one entry per zone, with the zone's alias as name and its index as Id, and puts
        /// the same ComBoboxType instance into both lists. Nothing is cleared first, so a second
        /// call would duplicate entries; here it runs only on the first render. Nothing is added
        /// when the table entry is not a List&lt;H1_Zone&gt; or is empty.
        /// </summary>
        public void GetZoneSelectData()
        {
            if (H1Cps.H1_Table["H1_ZoneList"] is List<H1_Zone> ZoneList)
            {
                if (ZoneList != null && ZoneList.Any())
                {
                    for (int i = 0; i < ZoneList.Count; i++)
                    {
                        var item = ZoneList[i];
                        var temp = new ComBoboxType() { Name = item.ZoneAlias, Id = i };
                        ZoneAList.Add(temp);
                        ZoneBList.Add(temp);
                    }
                }
            }
        }
        private void BootPwdOnInput()
        {
            // Model.BootPwd must be non-null here, since GetNumStr hands it straight to
            // Regex.Replace.
            Model.BootPwd = GetNumStr(Model.BootPwd);
        }
        /// <summary>
        /// 获取数值字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string GetNumStr(string str)
        {
            // Removes every non-digit, then keeps the first eight digits: "12a34 5678 90" becomes
            // "1234567890" and then "12345678". Regex.Replace throws ArgumentNullException for a
            // null str.
            var numstr = Regex.Replace(str, "[^0-9]", "");
            if (numstr.Length > 8)
            {
                return numstr.Substring(0, 8);
            }
            else
            {
                return numstr;
            }
        }
        private List<H1_Channel> GetChannelData()
        {
            // Yields an empty list when the table entry is not a List<H1_Channel> or has fewer
            // than two entries.
            var ChannelList = H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;
            List<H1_Channel> ChannelDetailList = new List<H1_Channel>();
            if (ChannelList != null && ChannelList.Count >= 2)
            {
                // The first two channels are dropped and the rest go through TryDeepClone; each
                // remaining non-null ChNum is lowered by two, so an entry with ChNum 5 gets 3.
                // With exactly two entries the result is empty.
                ChannelDetailList = ChannelList.Skip(2).ToList().TryDeepClone();
                ChannelDetailList.ForEach(l =>
                {
                    if (l.ChNum != null)
                    {
                        l.ChNum = l.ChNum - 2;
                    }
                });
            }
            return ChannelDetailList;
        }
    }
}
