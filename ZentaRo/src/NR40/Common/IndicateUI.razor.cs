/*
 * Builds an indicator and display settings form with Blazor render-tree code instead of Razor
 * markup, and binds every input to the fields of one NR40_IndicateUI model object.
 * OnInitializedAsync fills the numeric option lists and replaces Model with the "NR40_IndicateUI"
 * entry of NR40Cps.NR40_Table when that entry has the right type. BuildRenderTree then lays out
 * four cards separated by dividers. Each card is made of rows, columns, labels and pickers
 * produced by small helper methods. Every input writes straight back into Model through its
 * ValueChanged callback, so the model object is the only state the form keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.NR40.Common;

/// <summary>
/// The component is reachable directly at this route, so it can be shown by navigation alone.
/// </summary>
[Route("/NR40/IndicateUI")]
public class IndicateUI : ProComponentBase
{
    /// <summary>
    /// Right-aligns label text and keeps it on one line, so each label sits flush against the input
    /// column to its right.
    /// </summary>
    private const string LabelStyle = "justify-content: flex-end;white-space:nowrap";

    /// <summary>
    /// Shared width bounds for the number field and every select or autocomplete, giving all inputs
    /// the same 150 to 300 pixel range.
    /// </summary>
    private const string FieldStyle = "max-width:300px;min-width:150px;";

    [Inject] private UtilService UtilSer { get; set; }

    [Inject] private AvaloniaFileService FileService { get; set; }

    [Inject] private IPopupService PopupService { get; set; }

    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }

    [Inject] private NavigationManager NavMan { get; set; }

    [Inject] private ISessionStorageService SessionStorageSer { get; set; }

    [Inject] private ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// Starts as a fresh default object and may be swapped in OnInitializedAsync; all bindings read
    /// and write whichever object this field holds when they run.
    /// </summary>
    public NR40_IndicateUI Model = new();

    /// <summary>
    /// These five lists start empty and are filled in OnInitializedAsync, before the first render.
    /// </summary>
    private List<ComBoboxType> MaxVolumeList = new();

    private List<ComBoboxType> MinVolumeList = new();

    private List<ComBoboxType> TipVolumeList = new();

    private List<ComBoboxType> BacklightLevel = new();

    private List<ComBoboxType> TimeDelayList = new();

    /// <summary>
    /// In each fixed option list, Id is the value stored in the model field and Name is the text
    /// shown, passed through T by RenderPicker.
    /// </summary>
    private List<ComBoboxType> IsSilentList = new List<ComBoboxType>
    {
        new ComBoboxType { Name = "静音关", Id = 0 },
        new ComBoboxType { Name = "静音开", Id = 1 }
    };

    private List<ComBoboxType> IsOpenList = new List<ComBoboxType>
    {
        new ComBoboxType { Name = "关闭", Id = 0 },
        new ComBoboxType { Name = "开启", Id = 1 }
    };

    private List<ComBoboxType> ChannelModeList = new List<ComBoboxType>
    {
        new ComBoboxType { Name = "实际信道号", Id = 0 },
        new ComBoboxType { Name = "区域内顺序信道号", Id = 1 }
    };

    List<ComBoboxType> BacklightStatus = new List<ComBoboxType>
    {
        new ComBoboxType { Name = "关闭", Id = 0 },
        new ComBoboxType { Name = "开启", Id = 1 },
        new ComBoboxType { Name = "定时", Id = 2 }
    };

    private List<ComBoboxType> LastCallPersonContent = new List<ComBoboxType>
    {
        new ComBoboxType { Name = "关闭", Id = 0 },
        new ComBoboxType { Name = "显示ID", Id = 1 },
        new ComBoboxType { Name = "显示呼号", Id = 2 },
        new ComBoboxType { Name = "显示ID和呼号", Id = 3 }
    };

    private List<ComBoboxType> DisplayModeList = new List<ComBoboxType>
    {
        new ComBoboxType { Name = "不显示别名", Id = 0 },
        new ComBoboxType { Name = "姓名为主", Id = 1 },
        new ComBoboxType { Name = "呼号为主", Id = 2 }
    };

    private List<ComBoboxType> StandbyBgImgSet = new List<ComBoboxType>
    {
        new ComBoboxType { Name = "默认", Id = 0 },
        new ComBoboxType { Name = "自定义", Id = 1 }
    };

    /// <summary>
    /// One colour list serves the call-sign, standby text, channel-name and area-name colour
    /// fields, so all of them store the same 0 to 6 ids.
    /// </summary>
    private List<ComBoboxType> ColorList = new List<ComBoboxType>
    {
        new ComBoboxType { Name = "橙色", Id = 0 },
        new ComBoboxType { Name = "红色", Id = 1 },
        new ComBoboxType { Name = "黄色", Id = 2 },
        new ComBoboxType { Name = "绿色", Id = 3 },
        new ComBoboxType { Name = "青色", Id = 4 },
        new ComBoboxType { Name = "蓝色", Id = 5 },
        new ComBoboxType { Name = "白色", Id = 6 }
    };

    /// <summary>
    /// Inside each helper, sequence numbers restart at 0 because every helper opens its own region,
    /// so numbers only need to be unique among siblings at the same level.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Unlike the other card headers, this one adds a fixed string as markup and does not pass
        // it through T.
        RenderCard(builder, 0, header => header.AddMarkupContent(0, "提示"), content =>
        {
            RenderRow(content, 0, row =>
            {
                RenderLabel(row, 0, "对讲机静音", 2, 4);
                // The arguments are md and sm column widths, the current value, a setter run on
                // change, and an expression naming the same property for binding.
                RenderSelect(row, 1, IsSilentList, 4, 8, Model.IntercomSilent, value => Model.IntercomSilent = value, () => Model.IntercomSilent);
            });
        });
        RenderDivider(builder, 1);

        RenderCard(builder, 2, header => header.AddContent(0, T("音频音量")), content =>
        {
            RenderRow(content, 0, row =>
            {
                RenderLabel(row, 0, "最大音量", 2, 4);
                RenderSelect(row, 1, MaxVolumeList, 4, 8, Model.MaxVolume, value => Model.MaxVolume = value, () => Model.MaxVolume);
                RenderLabel(row, 2, "最小音量", 2, 4);
                RenderSelect(row, 3, MinVolumeList, 4, 8, Model.MinVolume, value => Model.MinVolume = value, () => Model.MinVolume);
            });
            RenderRow(content, 1, row =>
            {
                RenderLabel(row, 0, "提示音音量", 2, 4);
                RenderSelect(row, 1, TipVolumeList, 4, 8, Model.TipVolume, value => Model.TipVolume = value, () => Model.TipVolume);
            });
        });
        RenderDivider(builder, 3);

        RenderCard(builder, 4, header => header.AddContent(0, T("指示灯")), content =>
        {
            RenderRow(content, 0, row =>
            {
                RenderLabel(row, 0, "所有指示灯", 2, 4);
                // The checkbox is built inline because it binds a bool, and the picker helpers
                // only handle int? values.
                RenderColumn(row, 1, 4, 8, col =>
                {
                    col.OpenComponent<MxCheckbox<bool>>(0);
                    col.AddComponentParameter(1, "Label", "");
                    col.AddComponentParameter(2, "Value", Model.AllIndicatorLights);
                    col.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.AllIndicatorLights = value));
                    // Blazor bound inputs use ValueExpression to identify which model field they
                    // edit, so it must name the same property as Value and ValueChanged.
                    col.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => Model.AllIndicatorLights));
                    col.CloseComponent();
                });
                RenderLabel(row, 2, "背光灯", 2, 4);
                RenderSelect(row, 3, BacklightStatus, 4, 8, Model.Backlight, value => Model.Backlight = value, () => Model.Backlight);
            });
            RenderRow(content, 1, row =>
            {
                RenderLabel(row, 0, "背光灯亮度", 2, 4);
                RenderSelect(row, 1, BacklightLevel, 4, 8, Model.BacklightBrightness, value => Model.BacklightBrightness = value, () => Model.BacklightBrightness);
                // A small-screen width of 12 puts this longer label on its own full-width line.
                RenderLabel(row, 2, "背光灯时间[秒]", 2, 12);
                RenderColumn(row, 3, 4, 12, col =>
                {
                    col.OpenComponent<MxTextField<int>>(0);
                    col.AddComponentParameter(1, "Label", "");
                    col.AddComponentParameter(2, "Type", "number");
                    col.AddComponentParameter(3, "Dense", true);
                    col.AddComponentParameter(4, "SingleLine", true);
                    // Sets the number input's minimum to 5 and step to 1, so the spinner arrows
                    // cannot go below 5 and move in whole seconds.
                    col.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                    {
                        prop.Min = 5;
                        prop.Step = 1;
                    }));
                    col.AddComponentParameter(6, "Outlined", true);
                    col.AddComponentParameter(7, "Style", FieldStyle);
                    col.AddComponentParameter(8, "Value", Model.BacklightTime);
                    col.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Model.BacklightTime = value));
                    col.AddComponentParameter(10, "ValueExpression", (Expression<Func<int>>)(() => Model.BacklightTime));
                    col.CloseComponent();
                });
            });
            RenderRow(content, 2, row =>
            {
                RenderLabel(row, 0, "发射背光灯延时[秒]", 2, 12);
                // The transmit and receive delays share TimeDelayList, whose ids run from 0 to 29.
                RenderAutocomplete(row, 1, TimeDelayList, 4, 12, Model.Transmit_BacklightDelay, value => Model.Transmit_BacklightDelay = value, () => Model.Transmit_BacklightDelay);
                RenderLabel(row, 2, "接收背光灯延时[秒]", 2, 12);
                RenderAutocomplete(row, 3, TimeDelayList, 4, 12, Model.Receive_BacklightDelay, value => Model.Receive_BacklightDelay = value, () => Model.Receive_BacklightDelay);
            });
        });
        RenderDivider(builder, 5);

        RenderCard(builder, 6, header => header.AddContent(0, T("菜单/界面")), content =>
        {
            RenderRow(content, 0, row =>
            {
                RenderLabel(row, 0, "时间显示", 2, 6);
                RenderColumn(row, 1, 1, 6, col =>
                {
                    col.OpenComponent<MxSwitch<bool>>(0);
                    col.AddComponentParameter(1, "Color", "blue darken-4");
                    col.AddComponentParameter(2, "Value", Model.TimeDisplay);
                    col.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.TimeDisplay = value));
                    col.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => Model.TimeDisplay));
                    col.CloseComponent();
                });
                // Passing null content renders an empty column that only fills grid width, so the
                // colour picker that follows lines up with the other rows.
                RenderColumn(row, 2, 3, 6, null);
                RenderLabel(row, 3, "呼号显示颜色", 2, 4);
                RenderAutocomplete(row, 4, ColorList, 4, 8, Model.DisplayColor, value => Model.DisplayColor = value, () => Model.DisplayColor);
            });
            RenderRow(content, 1, row =>
            {
                RenderLabel(row, 0, "待机字符颜色", 2, 8);
                RenderSelect(row, 1, ColorList, 4, 8, Model.StandbyTextColor, value => Model.StandbyTextColor = value, () => Model.StandbyTextColor);
                RenderLabel(row, 2, "待机背景图", 2, 4);
                RenderSelect(row, 3, StandbyBgImgSet, 4, 8, Model.StandbyBgImg, value => Model.StandbyBgImg = value, () => Model.StandbyBgImg);
            });
            RenderRow(content, 2, row =>
            {
                RenderLabel(row, 0, "信道名颜色 A", 2, 4);
                RenderSelect(row, 1, ColorList, 4, 8, Model.ChannelNameColor_A, value => Model.ChannelNameColor_A = value, () => Model.ChannelNameColor_A);
                RenderLabel(row, 2, "区域名颜色 A", 2, 4);
                RenderSelect(row, 3, ColorList, 4, 8, Model.AreaNameColor_A, value => Model.AreaNameColor_A = value, () => Model.AreaNameColor_A);
            });
            RenderRow(content, 3, row =>
            {
                RenderLabel(row, 0, "信道名颜色 B", 2, 4);
                RenderSelect(row, 1, ColorList, 4, 8, Model.ChannelNameColor_B, value => Model.ChannelNameColor_B = value, () => Model.ChannelNameColor_B);
                RenderLabel(row, 2, "区域名颜色 B", 2, 4);
                RenderSelect(row, 3, ColorList, 4, 8, Model.AreaNameColor_B, value => Model.AreaNameColor_B = value, () => Model.AreaNameColor_B);
            });
        });
    }

    /// <summary>
    /// Wraps a card in its own region, puts the header fragment inside MxCardActions and the
    /// content fragment inside MxCardText, and sets Elevation to 0 so the card shows no shadow.
    /// </summary>
    private static void RenderCard(RenderTreeBuilder builder, int sequence, RenderFragment header, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
        // ChildContent is passed as a RenderFragment, so the header and content lambdas run only
        // when the card renders its children.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(0);
            card.AddAttribute(1, "ChildContent", header);
            card.CloseComponent();
            card.OpenComponent<MxCardText>(2);
            card.AddAttribute(3, "ChildContent", content);
            card.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Opens no region because it adds only one component at the caller's sequence number.
    /// </summary>
    private static void RenderDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<MxDivider>(sequence);
        builder.CloseComponent();
    }

    /// <summary>
    /// Baseline alignment lines up label text and input text across the columns of a row.
    /// </summary>
    private static void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment columns)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(2, "ChildContent", columns);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// md and sm set the column's grid width at the medium and small breakpoints, for example 4 and
    /// 8 give a third of the row on medium screens and two thirds on small screens.
    /// </summary>
    private static void RenderColumn(RenderTreeBuilder builder, int sequence, int md, int sm, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCol>(0);
        builder.AddComponentParameter(1, "Md", (StringNumber)md);
        builder.AddComponentParameter(2, "Sm", (StringNumber)sm);
        // Without a fragment, no ChildContent is added and the column stays empty.
        if (content != null)
        {
            builder.AddAttribute(3, "ChildContent", content);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Instance method rather than static because it calls T; the label text goes through T at
    /// render time.
    /// </summary>
    private void RenderLabel(RenderTreeBuilder builder, int sequence, string text, int md, int sm)
    {
        RenderColumn(builder, sequence, md, sm, col =>
        {
            col.OpenComponent<MxSubheader>(0);
            col.AddComponentParameter(1, "Style", LabelStyle);
            col.AddAttribute(2, "ChildContent", (RenderFragment)(label => label.AddContent(0, T(text))));
            col.CloseComponent();
        });
    }

    /// <summary>
    /// Renders a drop-down list and an autocomplete field with the same parameters, differing only
    /// in the component type given to RenderPicker.
    /// </summary>
    private void RenderSelect(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, int md, int sm,
        int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
    {
        RenderPicker<MxSelect<ComBoboxType, int?, int?>>(builder, sequence, items, md, sm, value, setValue, valueExpression);
    }

    private void RenderAutocomplete(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, int md, int sm,
        int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
    {
        RenderPicker<MxAutocomplete<ComBoboxType, int?, int?>>(builder, sequence, items, md, sm, value, setValue, valueExpression);
    }

    /// <summary>
    /// Both picker types accept the same parameter names, so one generic method fills them, and the
    /// IComponent constraint is what OpenComponent requires.
    /// </summary>
    private void RenderPicker<TPicker>(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, int md, int sm,
        int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) where TPicker : IComponent
    {
        RenderColumn(builder, sequence, md, sm, col =>
        {
            col.OpenComponent<TPicker>(0);
            col.AddComponentParameter(1, "Items", items);
            col.AddComponentParameter(2, "Outlined", true);
            col.AddComponentParameter(3, "Style", FieldStyle);
            col.AddComponentParameter(4, "Label", "");
            // Display text is each item's Name passed through T, while the bound value is its Id,
            // so the model stores ids such as 0 or 5 rather than text.
            col.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            col.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            col.AddComponentParameter(7, "Value", value);
            // The callback is created with this component as its receiver, so it is dispatched to
            // this component, and setValue writes the chosen id into Model.
            col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            col.AddComponentParameter(9, "ValueExpression", valueExpression);
            col.CloseComponent();
        });
    }

    /// <summary>
    /// Runs before the first render, so the lists are filled before any picker shows its items.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        // Each list is cleared before it is filled, so running this again on the same instance
        // does not add duplicate entries.
        MaxVolumeList.Clear();
        // Yields four entries with ids 5, 6, 7 and 8; the minimum list then holds 0 to 4, which
        // keeps the two ranges from overlapping.
        for (int i = 5; i <= 8; i++)
        {
            MaxVolumeList.Add(new ComBoboxType { Name = i.ToString(), Id = i });
        }
        MinVolumeList.Clear();
        MinVolumeList.Add(new ComBoboxType { Name = "关闭", Id = 0 });
        for (int i = 1; i <= 4; i++)
        {
            MinVolumeList.Add(new ComBoboxType { Name = i.ToString(), Id = i });
        }
        TipVolumeList.Clear();
        // The tip volume list has nine entries: id 0 with a fixed label, then 1 through 8 shown as
        // numbers.
        TipVolumeList.Add(new ComBoboxType { Name = "当前", Id = 0 });
        for (int i = 1; i <= 8; i++)
        {
            TipVolumeList.Add(new ComBoboxType { Name = i.ToString(), Id = i });
        }
        BacklightLevel.Clear();
        for (int i = 1; i <= 8; i++)
        {
            BacklightLevel.Add(new ComBoboxType { Name = i.ToString(), Id = i });
        }
        TimeDelayList.Clear();
        TimeDelayList.Add(new ComBoboxType { Name = "关闭", Id = 0 });
        // Together with the zero entry this gives 30 delay choices, with ids 0 to 29.
        for (int i = 1; i <= 29; i++)
        {
            TimeDelayList.Add(new ComBoboxType { Name = i.ToString(), Id = i });
        }
        // The type pattern replaces Model only when the table entry is an NR40_IndicateUI;
        // otherwise the default object created with the field stays in place.
        if (NR40Cps.NR40_Table["NR40_IndicateUI"] is NR40_IndicateUI NR40_Table)
        {
            Model = NR40_Table;
        }
        // No asynchronous work runs here, so the base task is returned after the synchronous
        // setup.
        return base.OnInitializedAsync();
    }
}
