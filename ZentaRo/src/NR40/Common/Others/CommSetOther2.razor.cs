/*
 * Builds a settings card where each row pairs a label with a select, autocomplete or switch, and
 * each control is bound to one property of Model. Before the first render, OnInitializedAsync
 * replaces Model with the NR40_CommSetOther entry from NR40Cps.NR40_Table. If that table also
 * holds a non-empty zone list, it rebuilds AreaList so both storage-area pickers list the zones by
 * alias, with each zone's list index as its value. BuildRenderTree reads Model to get each
 * control's current value. Each control's ValueChanged callback writes the user's choice straight
 * back into Model.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Common.Others
{
    /// <summary>
    /// Makes the component a routable page at this path, so navigating to it renders the card built
    /// below.
    /// </summary>
    [Route("/NR40/CommSetOther2")]
    public class CommSetOther2 : ProComponentBase
    {
        /// <summary>
        /// The framework's dependency injection fills these properties after construction and
        /// before OnInitializedAsync runs.
        /// </summary>
        [Inject]
        private UtilService          UtilSer          { get; set; }
        [Inject]
        private AvaloniaFileService  FileService      { get; set; }
        [Inject]
        private Masa.Blazor.IPopupService PopupService       { get; set; }
        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService  { get; set; }
        [Inject]
        private NavigationManager    NavMan           { get; set; }
        [Inject]
        private ISessionStorageService SessionStorageSer    { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer     { get; set; }

        /// <summary>
        /// Starts as a fresh instance so the bindings in BuildRenderTree have an object to read.
        /// OnInitializedAsync replaces it when the table holds an NR40_CommSetOther entry, and
        /// every control below then reads and writes that object's properties.
        /// </summary>
        public NR40_CommSetOther  Model                      = new NR40_CommSetOther();
        private List<ComBoboxType> IsOpenList                = new List<ComBoboxType>() {  new ComBoboxType() { Name="关闭",Id=0},new ComBoboxType() { Name="开启", Id=1 } };
        /// <summary>
        /// Shared by the channel A and channel B display-mode selects. The select stores the Id,
        /// not the Name, so choosing the third entry sets the bound property to 2.
        /// </summary>
        private List<ComBoboxType> DisplayModeList           = new List<ComBoboxType>() {  new ComBoboxType() { Name="ChannelNumber",Id=0},new ComBoboxType() { Name="Fre", Id=1 }, new ComBoboxType() { Name = "Alias", Id = 2 }, new ComBoboxType() { Name = "ChannelNumber+Fre+Alias", Id = 3 } };
        private List<ComBoboxType> StorageList               = new List<ComBoboxType>() { new ComBoboxType() { Name="存储",Id=0 }, new ComBoboxType() { Name="全频",Id=1 } };
        /// <summary>
        /// Used by both storage-area pickers. These two entries, with Ids 0 and 1, stay only if
        /// OnInitializedAsync finds no non-empty zone list. Otherwise the list is cleared and
        /// refilled with one entry per zone. Because the field is initialised per component
        /// instance, clearing it does not affect other pages.
        /// </summary>
        private List<ComBoboxType> AreaList                  = new List<ComBoboxType>() {  new ComBoboxType() { Name="区域1",Id=0 },new ComBoboxType() { Name="区域2",Id=1 } };
        /// <summary>
        /// Offers Ids 0 and 1 to the main-channel picker, and the chosen Id is stored in
        /// Model.MainChannel.
        /// </summary>
        private List<ComBoboxType> MainChannelList           = new List<ComBoboxType>() {  new ComBoboxType() { Name="Band A",Id=0 },new ComBoboxType() { Name="Band B",Id=1 } };

        /// <summary>
        /// Builds the render tree by hand rather than from markup. Each sequence number is a fixed
        /// literal, so the renderer's diff can match frames between renders. Renumbering, reusing a
        /// number, or making one depend on data would make the diff misalign frames. Each nested
        /// lambda writes through its own builder, but the numbers still continue in one ascending
        /// series.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Outer container. Its ChildContent fragment holds a header action area followed by
            // the text body that contains all the setting rows.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                // Header text for the card, passed through T like every other visible label.
                card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, T("对讲机模式"))));
                card.CloseComponent();
                card.AddMarkupContent(5, "\r\n    ");
                card.OpenComponent<MxCardText>(6);
                // The body holds five rows in fixed order: display mode A, display mode B, storage
                // area A, storage area B, main channel, then the sub-channel switch.
                card.AddAttribute(7, "ChildContent", (RenderFragment)(body =>
                {
                    // Channel A display mode
                    body.OpenComponent<MxRow>(8);
                    // Centres the columns vertically, so each label lines up with its taller
                    // outlined input.
                    body.AddComponentParameter(9, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    body.AddAttribute(10, "ChildContent", (RenderFragment)(row =>
                    {
                        // Leading empty spacer column. Its Md width of 2 indents the label column
                        // on medium and larger screens.
                        row.OpenComponent<MxCol>(11);
                        row.AddComponentParameter(12, "Md", (StringNumber)2);
                        // With Sm set to 12, each column takes the full row width on small
                        // screens, so spacer, label and input stack vertically there.
                        row.AddComponentParameter(13, "Sm", (StringNumber)12);
                        row.CloseComponent();
                        row.AddMarkupContent(14, "\r\n            ");
                        // Label column. In the two display-mode rows the widths are 2 + 3 + 4 + 3,
                        // which fills all 12 grid columns.
                        row.OpenComponent<MxCol>(15);
                        row.AddComponentParameter(16, "Md", (StringNumber)3);
                        row.AddComponentParameter(17, "Sm", (StringNumber)12);
                        row.AddAttribute(18, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(19);
                            // Right-aligns the label text against the input that follows and keeps
                            // the label on one line.
                            col.AddComponentParameter(20, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(21, "ChildContent", (RenderFragment)(label => label.AddContent(22, T("信道A显示模式"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(23, "\r\n            ");
                        row.OpenComponent<MxCol>(24);
                        row.AddComponentParameter(25, "Md", (StringNumber)4);
                        row.AddComponentParameter(26, "Sm", (StringNumber)12);
                        row.AddAttribute(27, "ChildContent", (RenderFragment)(col =>
                        {
                            // Generic arguments are the item type, then int? for both the item
                            // value and the bound value. This lets Model.DisplayAMode stay null
                            // when nothing is chosen.
                            col.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(28);
                            col.AddComponentParameter(29, "Items", (IList<ComBoboxType>)DisplayModeList);
                            col.AddComponentParameter(30, "Outlined", true);
                            col.AddComponentParameter(31, "Style", "max-width:300px;min-width:150px;");
                            col.AddComponentParameter(32, "Label", "");
                            // Computed per item at render time, so each Name is passed through T
                            // whenever the list is shown, not stored already converted.
                            col.AddComponentParameter(33, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            // Maps each item to its Id. Selecting an item hands that Id, not the
                            // ComBoboxType, to ValueChanged.
                            col.AddComponentParameter(34, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            col.AddComponentParameter(35, "Value", Model.DisplayAMode);
                            // Together with Value and ValueExpression, this forms a two-way
                            // binding. The callback assigns the picked Id into Model. Because the
                            // callback is created with this as the receiver, the component
                            // re-renders afterwards, and Value then shows the new choice.
                            col.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.DisplayAMode = value));
                            // Identifies which model property the control is bound to, for form
                            // and validation support. It must point at the same property that
                            // Value reads and ValueChanged writes.
                            col.AddComponentParameter(37, "ValueExpression", (Expression<Func<int?>>)(() => Model.DisplayAMode));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(38, "\r\n            ");
                        // Trailing spacer column with no content, filling out the remaining width
                        // of the row.
                        row.OpenComponent<MxCol>(39);
                        row.AddComponentParameter(40, "Md", (StringNumber)3);
                        row.AddComponentParameter(41, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    body.CloseComponent();
                    body.AddMarkupContent(42, "\r\n        ");

                    // Channel B display mode
                    body.OpenComponent<MxRow>(43);
                    body.AddComponentParameter(44, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    body.AddAttribute(45, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(46);
                        row.AddComponentParameter(47, "Md", (StringNumber)2);
                        row.AddComponentParameter(48, "Sm", (StringNumber)12);
                        row.CloseComponent();
                        row.AddMarkupContent(49, "\r\n            ");
                        row.OpenComponent<MxCol>(50);
                        row.AddComponentParameter(51, "Md", (StringNumber)3);
                        row.AddComponentParameter(52, "Sm", (StringNumber)12);
                        row.AddAttribute(53, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(54);
                            col.AddComponentParameter(55, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(56, "ChildContent", (RenderFragment)(label => label.AddContent(57, T("信道B显示模式"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(58, "\r\n            ");
                        row.OpenComponent<MxCol>(59);
                        row.AddComponentParameter(60, "Md", (StringNumber)4);
                        row.AddComponentParameter(61, "Sm", (StringNumber)12);
                        row.AddAttribute(62, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(63);
                            col.AddComponentParameter(64, "Items", (IList<ComBoboxType>)DisplayModeList);
                            col.AddComponentParameter(65, "Outlined", true);
                            col.AddComponentParameter(66, "Style", "max-width:300px;min-width:150px;");
                            col.AddComponentParameter(67, "Label", "");
                            col.AddComponentParameter(68, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            col.AddComponentParameter(69, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            // Same pattern as the channel A select and the same DisplayModeList,
                            // but bound to Model.DisplayBMode, so the two channels keep
                            // independent choices.
                            col.AddComponentParameter(70, "Value", Model.DisplayBMode);
                            col.AddComponentParameter(71, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.DisplayBMode = value));
                            col.AddComponentParameter(72, "ValueExpression", (Expression<Func<int?>>)(() => Model.DisplayBMode));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(73, "\r\n            ");
                        row.OpenComponent<MxCol>(74);
                        row.AddComponentParameter(75, "Md", (StringNumber)3);
                        row.AddComponentParameter(76, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    body.CloseComponent();
                    body.AddMarkupContent(77, "\r\n         ");

                    // Storage zone A
                    body.OpenComponent<MxRow>(78);
                    body.AddComponentParameter(79, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    body.AddAttribute(80, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(81);
                        row.AddComponentParameter(82, "Md", (StringNumber)2);
                        row.AddComponentParameter(83, "Sm", (StringNumber)12);
                        row.CloseComponent();
                        row.AddMarkupContent(84, "\r\n                     ");
                        row.OpenComponent<MxCol>(85);
                        row.AddComponentParameter(86, "Md", (StringNumber)3);
                        row.AddComponentParameter(87, "Sm", (StringNumber)12);
                        row.AddAttribute(88, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(89);
                            col.AddComponentParameter(90, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(91, "ChildContent", (RenderFragment)(label => label.AddContent(92, T("存储区域 A"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(93, "\r\n                     ");
                        row.OpenComponent<MxCol>(94);
                        row.AddComponentParameter(95, "Md", (StringNumber)4);
                        row.AddComponentParameter(96, "Sm", (StringNumber)12);
                        row.AddAttribute(97, "ChildContent", (RenderFragment)(col =>
                        {
                            // Storage-area picker for zone A. Unlike the display-mode rows, it
                            // uses an autocomplete control over AreaList.
                            col.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(98);
                            // AreaList may hold either the two default entries or the zones loaded
                            // in OnInitializedAsync. That is settled before the first render, so
                            // this control always sees the final list.
                            col.AddComponentParameter(99, "Items", (IList<ComBoboxType>)AreaList);
                            col.AddComponentParameter(100, "Outlined", true);
                            col.AddComponentParameter(101, "Style", "max-width:300px;min-width:150px;");
                            col.AddComponentParameter(102, "Label", "");
                            // For zone data, Name holds a zone alias, which is also passed through
                            // T before display.
                            col.AddComponentParameter(103, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            col.AddComponentParameter(104, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            // Holds the index of the chosen zone in the zone list. For example,
                            // picking the second zone stores 1.
                            col.AddComponentParameter(105, "Value", Model.Area_A);
                            col.AddComponentParameter(106, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.Area_A = value));
                            col.AddComponentParameter(107, "ValueExpression", (Expression<Func<int?>>)(() => Model.Area_A));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(108, "\r\n            ");
                        row.OpenComponent<MxCol>(109);
                        // The storage-area rows use widths 2 + 3 + 4 + 2 across their four
                        // columns.
                        row.AddComponentParameter(110, "Md", (StringNumber)2);
                        row.AddComponentParameter(111, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    body.CloseComponent();
                    body.AddMarkupContent(112, "\r\n         ");

                    // Storage zone B
                    body.OpenComponent<MxRow>(113);
                    body.AddComponentParameter(114, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    body.AddAttribute(115, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(116);
                        row.AddComponentParameter(117, "Md", (StringNumber)2);
                        row.AddComponentParameter(118, "Sm", (StringNumber)12);
                        row.CloseComponent();
                        row.AddMarkupContent(119, "\r\n             ");
                        row.OpenComponent<MxCol>(120);
                        row.AddComponentParameter(121, "Md", (StringNumber)3);
                        row.AddComponentParameter(122, "Sm", (StringNumber)12);
                        row.AddAttribute(123, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(124);
                            col.AddComponentParameter(125, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(126, "ChildContent", (RenderFragment)(label => label.AddContent(127, T("存储区域 B"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(128, "\r\n             ");
                        row.OpenComponent<MxCol>(129);
                        row.AddComponentParameter(130, "Md", (StringNumber)4);
                        row.AddComponentParameter(131, "Sm", (StringNumber)12);
                        row.AddAttribute(132, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(133);
                            col.AddComponentParameter(134, "Items", (IList<ComBoboxType>)AreaList);
                            col.AddComponentParameter(135, "Outlined", true);
                            col.AddComponentParameter(136, "Style", "max-width:300px;min-width:150px;");
                            col.AddComponentParameter(137, "Label", "");
                            col.AddComponentParameter(138, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            col.AddComponentParameter(139, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            // Bound to Model.Area_B but reads the same AreaList as zone A, so both
                            // pickers offer the same zones and may hold the same index.
                            col.AddComponentParameter(140, "Value", Model.Area_B);
                            col.AddComponentParameter(141, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.Area_B = value));
                            col.AddComponentParameter(142, "ValueExpression", (Expression<Func<int?>>)(() => Model.Area_B));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(143, "\r\n            ");
                        row.OpenComponent<MxCol>(144);
                        row.AddComponentParameter(145, "Md", (StringNumber)2);
                        row.AddComponentParameter(146, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    body.CloseComponent();
                    body.AddMarkupContent(147, "\r\n         ");

                    // Main channel
                    body.OpenComponent<MxRow>(148);
                    body.AddComponentParameter(149, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    body.AddAttribute(150, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(151);
                        row.AddComponentParameter(152, "Md", (StringNumber)2);
                        row.AddComponentParameter(153, "Sm", (StringNumber)12);
                        row.CloseComponent();
                        row.AddMarkupContent(154, "\r\n                     ");
                        row.OpenComponent<MxCol>(155);
                        row.AddComponentParameter(156, "Md", (StringNumber)3);
                        row.AddComponentParameter(157, "Sm", (StringNumber)12);
                        row.AddAttribute(158, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(159);
                            col.AddComponentParameter(160, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(161, "ChildContent", (RenderFragment)(label => label.AddContent(162, T("主信道选择"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(163, "\r\n                     ");
                        row.OpenComponent<MxCol>(164);
                        row.AddComponentParameter(165, "Md", (StringNumber)4);
                        row.AddComponentParameter(166, "Sm", (StringNumber)12);
                        row.AddAttribute(167, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(168);
                            col.AddComponentParameter(169, "Items", (IList<ComBoboxType>)MainChannelList);
                            col.AddComponentParameter(170, "Outlined", true);
                            col.AddComponentParameter(171, "Style", "max-width:300px;min-width:150px;");
                            col.AddComponentParameter(172, "Label", "");
                            col.AddComponentParameter(173, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                            col.AddComponentParameter(174, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                            // Stores the Id from MainChannelList, 0 or 1, in Model.MainChannel.
                            col.AddComponentParameter(175, "Value", Model.MainChannel);
                            col.AddComponentParameter(176, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.MainChannel = value));
                            col.AddComponentParameter(177, "ValueExpression", (Expression<Func<int?>>)(() => Model.MainChannel));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(178, "\r\n            ");
                        row.OpenComponent<MxCol>(179);
                        row.AddComponentParameter(180, "Md", (StringNumber)3);
                        row.AddComponentParameter(181, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    body.CloseComponent();
                    body.AddMarkupContent(182, "\r\n         ");

                    // Sub channel mode
                    body.OpenComponent<MxRow>(183);
                    body.AddComponentParameter(184, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
                    body.AddAttribute(185, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(186);
                        row.AddComponentParameter(187, "Md", (StringNumber)2);
                        row.AddComponentParameter(188, "Sm", (StringNumber)12);
                        row.CloseComponent();
                        row.AddMarkupContent(189, "\r\n             ");
                        row.OpenComponent<MxCol>(190);
                        row.AddComponentParameter(191, "Md", (StringNumber)3);
                        row.AddComponentParameter(192, "Sm", (StringNumber)12);
                        row.AddAttribute(193, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(194);
                            col.AddComponentParameter(195, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(196, "ChildContent", (RenderFragment)(label => label.AddContent(197, T("副信道模式"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(198, "\r\n             ");
                        row.OpenComponent<MxCol>(199);
                        // The switch needs only one grid column, so this row's widths are 2 + 3 +
                        // 1 + 6, which still totals 12.
                        row.AddComponentParameter(200, "Md", (StringNumber)1);
                        row.AddComponentParameter(201, "Sm", (StringNumber)12);
                        row.AddAttribute(202, "ChildContent", (RenderFragment)(col =>
                        {
                            // A boolean switch rather than a list picker. Model.SubChannel is
                            // bool, not int?, so it can never be null here.
                            col.OpenComponent<MxSwitch<bool>>(203);
                            col.AddComponentParameter(204, "Color", "blue darken-4");
                            col.AddComponentParameter(205, "TrackColor", "#E5E6EB");
                            col.AddComponentParameter(206, "Value", Model.SubChannel);
                            // Flipping the switch writes the new bool into Model and re-renders
                            // this component through the callback's receiver.
                            col.AddComponentParameter(207, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.SubChannel = value));
                            col.AddComponentParameter(208, "ValueExpression", (Expression<Func<bool>>)(() => Model.SubChannel));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(209, "\r\n            ");
                        // A wide trailing spacer takes up the width that the narrow switch column
                        // leaves unused.
                        row.OpenComponent<MxCol>(210);
                        row.AddComponentParameter(211, "Md", (StringNumber)6);
                        row.AddComponentParameter(212, "Sm", (StringNumber)12);
                        row.CloseComponent();
                    }));
                    body.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs once before the first render, so the Model and AreaList swaps below take effect
        /// before BuildRenderTree first reads them. The method does only synchronous work and then
        /// returns the base task.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // The type pattern also checks that the table entry is an NR40_CommSetOther. Any other
            // value, including null, leaves the default Model in place.
            if (NR40Cps.NR40_Table["NR40_CommSetOther"] is NR40_CommSetOther set)
            {
                Model=set;
            }

            // Rebuilds the area list only for a List<NR40_Zone> with at least one zone. An empty
            // list keeps the two default entries, so the pickers are never left with no options.
            if (NR40Cps.NR40_Table["NR40_ZoneList"] is List<NR40_Zone> list1 && list1.Count > 0)
            {
                // Clearing first drops the default entries, so after loading, the list holds
                // exactly one entry per zone and nothing else.
                AreaList.Clear();
                for (int i = 0; i < list1.Count; i++)
                {
                    // The Id is the loop index, so it matches the zone's position. With three
                    // zones the Ids are 0, 1 and 2, and a stored Area_A of 2 selects the third
                    // zone's alias.
                    AreaList.Add(new() { Name = list1[i].ZoneAlias,Id=i });
                }
            }
            // Calls the base implementation so any initialisation in ProComponentBase still runs
            // after the model and list are set.
            return base.OnInitializedAsync();
        }
    }
}
