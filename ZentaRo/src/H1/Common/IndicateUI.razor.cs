/*
 * Shows and edits two groups of radio settings, one held in an H1_PowerOption and one in an
 * H1_SetRadio, both taken from H1Cps.H1_Table when it holds them. OnInitializedAsync first fills
 * the numeric option lists and swaps in the table's models. BuildRenderTree then lays out cards of
 * rows and columns through the small Add* helpers. Each select, checkbox, switch and number field
 * passes a current value, a setter lambda and a property expression, so a user change writes
 * straight into the model. Each helper wraps its output in its own render region, so the helpers
 * can be nested in any order.
 */
using BlazorComponent;
using BlazorDatasheet.Core.Interfaces;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.H1.Common
{
    /// <summary>
    /// The page is built by overriding BuildRenderTree in code rather than from markup, and it
    /// answers at this route.
    /// </summary>
    [Route("/H1/IndicateUI")]
    public class IndicateUI : ProComponentBase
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
        /// Starts as a fresh default and is replaced in OnInitializedAsync by the table's instance
        /// when one is stored. Because the `as` cast needs a reference type, edits then land in the
        /// table's own object.
        /// </summary>
        public H1_PowerOption Model = new H1_PowerOption(); 
        /// <summary>
        /// Starts as a default instance and is replaced only when the table entry is an
        /// H1_SetRadio.
        /// </summary>
        public H1_SetRadio SetRadioModel = new H1_SetRadio();
        /// <summary>
        /// The five lists from here on stay empty until OnInitializedAsync fills them.
        /// </summary>
        private List<ComBoboxType> MaxVolumeList = new List<ComBoboxType>();
        private List<ComBoboxType> MinVolumeList = new List<ComBoboxType>();
        private List<ComBoboxType> TipVolumeList = new List<ComBoboxType>();
        /// <summary>
        /// Ids are zero-based while the shown names are one-based, so the model stores one less
        /// than the number the user sees.
        /// </summary>
        private List<ComBoboxType> BacklightLevel = new List<ComBoboxType>();
        private List<ComBoboxType> TimeDelayList = new List<ComBoboxType>();
        //静音设置
        private List<ComBoboxType> IsSilentList = new List<ComBoboxType> {
            new ComBoboxType{Name="静音关",Id=0},
            new ComBoboxType{Name="静音开",Id=1 },
        };
        /// <summary>
        /// Uses Id 0 for off and 1 for on, the same ids as the silent list above.
        /// </summary>
        private List<ComBoboxType> IsOpenList = new List<ComBoboxType> {
             new ComBoboxType{Name="关闭",Id=0},
            new ComBoboxType{Name="开启",Id=1 },
        };
        private List<ComBoboxType> ChannelModeList = new List<ComBoboxType> {
             new ComBoboxType{Name="实际信道号",Id=0},
            new ComBoboxType{Name="区域内顺序信道号",Id=1 },
        };
        //指示灯设置
        private List<ComBoboxType> BacklightStatus = new List<ComBoboxType> {
            new ComBoboxType{Name="AlwaysOpen",Id=1},
            new ComBoboxType{Name="定时",Id=2},
        };
        //待机设置
        private List<ComBoboxType> LastCallPersonContent = new List<ComBoboxType> {
             new ComBoboxType{Name="关闭",Id=0},
            new ComBoboxType{Name="显示ID",Id=1},
            new ComBoboxType{Name="显示呼号",Id=2},
            new ComBoboxType{Name="显示ID和呼号",Id=3}
        };
        /// <summary>
        /// The selected Id 0, 1 or 2 is the value stored in the model.
        /// </summary>
        private List<ComBoboxType> DisplayModeList = new List<ComBoboxType> {
             new ComBoboxType{Name="不显示别名",Id=0},
            new ComBoboxType{Name="姓名为主",Id=1},
            new ComBoboxType{Name="呼号为主",Id=2}
        };
        /// <summary>
        /// Id 4 is the only entry that is not a plain colour choice.
        /// </summary>
        private List<ComBoboxType> StandbyBgImgSet = new List<ComBoboxType> {
             new ComBoboxType{Name="默认颜色",Id=0},
            new ComBoboxType{Name="红色背景",Id=1},
            new ComBoboxType{Name="绿色背景",Id=2},
            new ComBoboxType{Name="蓝色背景",Id=3},
             new ComBoboxType{Name="自定义图片",Id=4},
        };
        //待机界面设置
        private List<ComBoboxType> ColorList = new List<ComBoboxType> {
             new ComBoboxType{Name="橙色",Id=0},
            new ComBoboxType{Name="红色",Id=1},
            new ComBoboxType{Name="黄色",Id=2},
            new ComBoboxType{Name="绿色",Id=3},
            new ComBoboxType{Name="青色",Id=4},
            new ComBoboxType{Name="蓝色",Id=5},
            new ComBoboxType{Name="白色",Id=6},
        };

        /// <summary>
        /// Builds the lists before the first render so the selects have items, then picks up stored
        /// models.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // Clearing first stops a repeat call from appending a second copy of the entries.
            MaxVolumeList.Clear();
            // Adds ids 5 to 8 inclusive, four entries, each named by its own number.
            for (int i = 5; i <= 8; i++)
                MaxVolumeList.Add(new ComBoboxType
                {
                    Name = i.ToString(),
                    Id = i
                });
            // The Id 0 entry gets its own label, and ids 1 to 4 follow, five entries in all.
            MinVolumeList.Clear();
            MinVolumeList.Add(new ComBoboxType
            {
                Name = "关闭",
                Id = (0)
            });
            for (int i = 1; i <= 4; i++)
                MinVolumeList.Add(new ComBoboxType
                {
                    Name = i.ToString(),
                    Id = i
                });
            // As with the minimum list, Id 0 gets its own label and ids 1 to 8 follow, nine
            // entries in all.
            TipVolumeList.Clear();
            TipVolumeList.Add(new ComBoboxType
            {
                Name = "当前",
                Id = (0)
            });
            for (int i = 1; i <= 8; i++)
                TipVolumeList.Add(new ComBoboxType
                {
                    Name = i.ToString(),
                    Id = i
                });
           
            BacklightLevel.Clear();
            // For example, i = 3 gives Id 3 shown as "4", and i = 7 gives the last entry, Id 7
            // shown as "8".
            for (int i = 0; i < 8; i++)
                BacklightLevel.Add(new ComBoboxType
                {
                    Name = (i+1).ToString(),
                    Id = i
                });
            // Id 0 gets its own label, then ids 1 to 29 follow, thirty entries.
            TimeDelayList.Clear();
            TimeDelayList.Add(new ComBoboxType
            {
                Name = "关闭",
                Id = (0)
            });
            for (int i = 1; i <= 29; i++)
                TimeDelayList.Add(new ComBoboxType
                {
                    Name = i.ToString(),
                    Id = i
                });
            // Checks for a null table and a missing key before indexing, so the default Model is
            // kept in those cases.
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey(nameof(H1_PowerOption)))
            {
                // `as` yields null when the stored entry is of another type, and the next line
                // keeps the default then.
                var model = H1Cps.H1_Table[nameof(H1_PowerOption)] as H1_PowerOption;
                if (model != null)
                {
                    this.Model = model;
                }
            }
            // The pattern match assigns only when the entry is an H1_SetRadio. Any other value
            // leaves the default in place.
            if (H1Cps.H1_Table[nameof(H1_SetRadio)] is H1_SetRadio setRadio) SetRadioModel = setRadio;
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Top-level sequence numbers 0 to 4 alternate cards and dividers. Inside each helper the
        /// numbering restarts at 0 because of its region.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            AddCard(builder, 0, "Alert", card =>
            {
                AddRow(card, 0, row =>
                {
                    AddLabel(row, 0, "对讲机静音", 2, 4);
                    // The arguments are the item list, the current value, a setter, a read
                    // expression, then the md and sm column widths.
                    AddSelect(row, 1, IsSilentList, Model.IntercomSilent, v => Model.IntercomSilent = v, () => Model.IntercomSilent, 4, 8);
                });
            });
            AddDivider(builder, 1);
            AddCard(builder, 2, "指示灯", card =>
            {
                AddRow(card, 0, row =>
                {
                    AddLabel(row, 0, "所有指示灯", 2, 4);
                    // The checkbox is built inline because AddSelect handles only int? values.
                    AddCol(row, 1, 1, 8, col =>
                    {
                        col.OpenComponent<MxCheckbox<bool>>(0);
                        col.AddComponentParameter(1, "Style", "min-width: 24px; width: 24px;");
                        col.AddComponentParameter(2, "Label", "");
                        col.AddComponentParameter(3, "Value", SetRadioModel.AllIndicatorLights);
                        // Passing this as the receiver re-renders the page after the change.
                        col.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => SetRadioModel.AllIndicatorLights = v));
                        // Completes the Value/ValueChanged/ValueExpression set that the component
                        // expects for two-way binding.
                        col.AddComponentParameter(5, "ValueExpression", (Expression<Func<bool>>)(() => SetRadioModel.AllIndicatorLights));
                        col.CloseComponent();
                    });
                    // Passing null content yields an empty column that only takes up grid space.
                    AddCol(row, 2, 3, 8, null);
                    AddLabel(row, 3, "背光灯", 2, 4);
                    // BacklightStatus has ids 1 and 2 and no 0 entry, so a stored 0 matches no
                    // item.
                    AddSelect(row, 4, BacklightStatus, SetRadioModel.Backlight, v => SetRadioModel.Backlight = v, () => SetRadioModel.Backlight, 4, 8);
                });
                AddRow(card, 1, row =>
                {
                    AddLabel(row, 0, "背光灯亮度", 2, 4);
                    AddSelect(row, 1, BacklightLevel, SetRadioModel.BacklightBrightness, v => SetRadioModel.BacklightBrightness = v, () => SetRadioModel.BacklightBrightness, 4, 8);
                    // This label and its field use sm 12, so on small layouts each takes a full
                    // row, unlike the sm 4 and 8 pairs elsewhere.
                    AddLabel(row, 2, "背光灯时间[秒]", 2, 12);
                    AddCol(row, 3, 4, 12, col =>
                    {
                        col.OpenComponent<MxTextField<int>>(0);
                        col.AddComponentParameter(1, "Label", "");
                        col.AddComponentParameter(2, "Type", "number");
                        col.AddComponentParameter(3, "Dense", true);
                        col.AddComponentParameter(4, "SingleLine", true);
                        // Sets the number input's bounds to 5 through 60 with step 1.
                        col.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                        {
                            prop.Min = 5;
                            prop.Step = 1;
                            prop.Max = 60;
                        }));
                        col.AddComponentParameter(6, "Outlined", true);
                        col.AddComponentParameter(7, "Style", "max-width:300px;min-width:150px;");
                        // Binds BacklightTime as an int, unlike the int? selects.
                        col.AddComponentParameter(8, "Value", SetRadioModel.BacklightTime);
                        col.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, v => SetRadioModel.BacklightTime = v));
                        col.AddComponentParameter(10, "ValueExpression", (Expression<Func<int>>)(() => SetRadioModel.BacklightTime));
                        col.CloseComponent();
                    });
                });
            });
            AddDivider(builder, 3);
            AddCard(builder, 4, "菜单/界面", card =>
            {
                AddRow(card, 0, row =>
                {
                    AddLabel(row, 0, "时间显示", 2, 6);
                    AddCol(row, 1, 1, 6, col =>
                    {
                        // A switch stands in for a select here because TimeDisplay is a bool.
                        col.OpenComponent<MxSwitch<bool>>(0);
                        col.AddComponentParameter(1, "Style", "width:50px");
                        col.AddComponentParameter(2, "Color", "blue darken-4");
                        col.AddComponentParameter(3, "Value", Model.TimeDisplay);
                        col.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => Model.TimeDisplay = v));
                        col.AddComponentParameter(5, "ValueExpression", (Expression<Func<bool>>)(() => Model.TimeDisplay));
                        col.CloseComponent();
                    });
                    // An empty spacer column after the switch.
                    AddCol(row, 2, 3, 6, null);
                });
                AddRow(card, 1, row =>
                {
                    AddLabel(row, 0, "待机字符颜色", 2, 8);
                    // ColorList is shared by five selects. Each writes a different property, so
                    // the chosen Id 0 to 6 is stored per field.
                    AddSelect(row, 1, ColorList, Model.StandbyTextColor, v => Model.StandbyTextColor = v, () => Model.StandbyTextColor, 4, 8);
                    AddLabel(row, 2, "待机背景图", 2, 4);
                    AddSelect(row, 3, StandbyBgImgSet, Model.StandbyBgImg, v => Model.StandbyBgImg = v, () => Model.StandbyBgImg, 4, 8);
                });
                AddRow(card, 2, row =>
                {
                    AddLabel(row, 0, "信道名颜色 A", 2, 4);
                    AddSelect(row, 1, ColorList, Model.ChannelNameColor_A, v => Model.ChannelNameColor_A = v, () => Model.ChannelNameColor_A, 4, 8);
                    AddLabel(row, 2, "区域名颜色 A", 2, 4);
                    AddSelect(row, 3, ColorList, Model.AreaNameColor_A, v => Model.AreaNameColor_A = v, () => Model.AreaNameColor_A, 4, 8);
                });
                AddRow(card, 3, row =>
                {
                    AddLabel(row, 0, "信道名颜色 B", 2, 4);
                    AddSelect(row, 1, ColorList, Model.ChannelNameColor_B, v => Model.ChannelNameColor_B = v, () => Model.ChannelNameColor_B, 4, 8);
                    AddLabel(row, 2, "区域名颜色 B", 2, 4);
                    AddSelect(row, 3, ColorList, Model.AreaNameColor_B, v => Model.AreaNameColor_B = v, () => Model.AreaNameColor_B, 4, 8);
                });
            });
        }

        /// <summary>
        /// Title and content go into separate card sections. content is the caller's lambda, run
        /// when the card renders its child content.
        /// </summary>
        private void AddCard(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
        {
            // The region gives the inner sequence numbers their own scope, so several cards can
            // reuse 0 to 3 without clashing in the diff.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCard>(0);
            // Elevation 0 passed as StringNumber, the type the parameter takes.
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                // The title text is passed through T before it is added.
                card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T(title))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(2);
                // The caller's rows become the card text body.
                card.AddAttribute(3, "ChildContent", content);
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wrapped in a region like the other helpers so its sequence 0 does not collide.
        /// </summary>
        private static void AddDivider(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxDivider>(0);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Rows centre their columns vertically. content holds the caller's AddLabel, AddSelect or
        /// AddCol calls.
        /// </summary>
        private static void AddRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// md and sm are passed as the Md and Sm parameters. content may be null, so one helper
        /// serves both filled and spacer columns.
        /// </summary>
        private static void AddCol(RenderTreeBuilder builder, int sequence, int md, int sm, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)sm);
            // With null content the ChildContent attribute is left out entirely.
            if (content != null)
                builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Puts the label in its own column, aligned to the right edge with flex-end and kept to
        /// one line by nowrap.
        /// </summary>
        private void AddLabel(RenderTreeBuilder builder, int sequence, string text, int md, int sm)
        {
            AddCol(builder, sequence, md, sm, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                // The label text is passed through T, the same as card titles.
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(text))));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// Binds a nullable int to a list of ComBoboxType. The model holds the selected item's Id,
        /// not the item itself.
        /// </summary>
        private void AddSelect(RenderTreeBuilder builder, int sequence, List<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression, int md, int sm)
        {
            AddCol(builder, sequence, md, sm, col =>
            {
                col.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                // The cast matches the IList type of the Items parameter.
                col.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                col.AddComponentParameter(2, "Outlined", true);
                col.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
                col.AddComponentParameter(4, "Label", "");
                // Item names are passed through T for display, while the stored value comes from
                // Id on the next line.
                col.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                col.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(7, "Value", value);
                // The caller's setter is wrapped in an EventCallback on this component, so the
                // page re-renders after a selection.
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                // The expression names the bound model property, as ValueExpression expects.
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }
    }
}
