/*
 * Renders a settings page for five-tone decoding: a card holding a two-column grid of labelled
 * inputs and a row of action buttons. BuildRenderTree lays out the page by nesting small helper
 * calls (RenderRow, RenderCol, RenderLabel, and the input helpers), each passed a child
 * RenderFragment. Every input is bound to one field of the H1_Decode Model through a getter, a
 * setter and an expression. The option lists behind the drop-downs start empty and are filled in
 * OnInitializedAsync, which the framework runs before the first render. Visible text comes from
 * T() with numeric string keys, either directly or through Translated.
 */
using BlazorComponent;
namespace ZentaRo.Pages.H1.AnalogServices.FiveTone
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.FileProviders;
    using Masa.Blazor;
    using Mxl.Web.Components;
    using Mxl.Web.Global;
    using Mxl.Web.Services;
    using ZentaRo.Model.Spec;
    using ZentaRo.Model.VM;
    using ZentaRo.Services;
    using ZentaRo.Utils;
    using System;
    using System.Buffers;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Net.NetworkInformation;
    using System.Reflection.Emit;
    using System.Threading.Tasks;
    using Toolbelt.Blazor.HotKeys2;

    /// <summary>
    /// The Route attribute makes this component a routable page at /H1/Decode, so the framework
    /// creates and renders it on navigation instead of it being placed as a child element.
    /// </summary>
    [Route("/H1/Decode")]
    public class Decode : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// 数据模型
        /// </summary>
        public H1_Decode Model = new();
        /// <summary>
        /// 标准
        /// </summary>
        List<CTCSS_DCSComBoboxType> Standards = new();
        /// <summary>
        /// 首帧
        /// </summary>
        List<CTCSS_DCSComBoboxType> FirstFrames = new();
        /// <summary>
        /// 二帧
        /// </summary>
        List<CTCSS_DCSComBoboxType> SecondFrames = new();
        /// <summary>
        /// 监听
        /// </summary>
        List<CTCSS_DCSComBoboxType> Monitors = new();
        /// <summary>
        /// 遥控
        /// </summary>
        List<CTCSS_DCSComBoboxType> RemoteControls = new();
        /// <summary>
        /// Scan
        /// </summary>
        List<CTCSS_DCSComBoboxType> Scans = new();
        /// <summary>
        /// 紧急告警
        /// </summary>
        List<CTCSS_DCSComBoboxType> EmergencyAlarms = new();
        /// <summary>
        /// LED点亮
        /// </summary>
        List<CTCSS_DCSComBoboxType> LEDs = new();
        /// <summary>
        /// 解码回复
        /// </summary>
        List<CTCSS_DCSComBoboxType> DecodedReplys = new();
        /// <summary>
        /// 个呼
        /// </summary>
        List<CTCSS_DCSComBoboxType> IndividualCalls = new();
        /// <summary>
        /// 组呼
        /// </summary>
        List<CTCSS_DCSComBoboxType> GroupCalls = new();
        /// <summary>
        /// Standard
        /// </summary>
        private List<string> StandardItems = new()
        {
            "ZVEI1","ZVEI2","ZVEI3","PZVEI","DZVEI","PDZVEI","CCIR1","CCIR2","PCCIR","EEA","EUIRO SIGNAL",
            "NATEL","EIA","MODAT","CCITT","USER DIFINED"
        };
        /// <summary>
        /// 行对齐方式
        /// </summary>
        private static readonly StringEnum<AlignTypes> RowAlign = AlignTypes.Baseline;

        /// <summary>
        /// 页面布局
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers only need to be unique within one builder scope; each nested
            // RenderFragment gets its own builder, so numbering restarts at 0 inside every lambda.
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                // Translated wraps the key in a fragment, so T("13100") is looked up when the card
                // header renders, not when the tree is built.
                card.AddAttribute(1, "ChildContent", Translated("13100"));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    // The main grid is row 0 of the card text and the button footer is row 1; the
                    // helpers open a region per call, so these small sibling numbers never clash
                    // with the numbers used inside.
                    RenderRow(text, 0, columns =>
                    {
                        // The left column gets Md 8 and the right column gets Md 4, so they add up
                        // to the 12-unit width. Both use Sm 12, which gives each column the full
                        // width at that size.
                        RenderCol(columns, 0, 8, 12, left =>
                        {
                            RenderRow(left, 0, row =>
                            {
                                RenderLabel(row, 0, "13101");
                                // Each left-hand row splits its width the same way: the label
                                // takes Md 5 and this number box takes Md 7, giving 5 + 7 = 12.
                                // This box accepts 1 through 16.
                                RenderNumber(row, 1, 16, () => Model.InformationCode, v => Model.InformationCode = v, () => Model.InformationCode);
                            });
                            RenderRow(left, 1, row =>
                            {
                                RenderLabel(row, 0, "13102");
                                // translate is false because Standards holds literal standard
                                // names (for example "CCIR1"), which are displayed exactly as
                                // stored.
                                RenderSelect(row, 1, 7, Standards, false, () => Model.Standard, v => Model.Standard = v, () => Model.Standard);
                            });
                            RenderRow(left, 2, row =>
                            {
                                RenderLabel(row, 0, "13103");
                                // The select gets Md 5 instead of 7 so that the frame-data box can
                                // fit after it: 5 (label) + 5 (select) + 2 (data) = 12.
                                RenderSelect(row, 1, 5, FirstFrames, true, () => Model.FirstFrame, v => Model.FirstFrame = v, () => Model.FirstFrame);
                                // Shows Model.FirstFrameData in a disabled box beside the frame
                                // selector; the user can see the value here but not type into it.
                                RenderFrameData(row, 2, () => Model.FirstFrameData, v => Model.FirstFrameData = v, () => Model.FirstFrameData);
                            });
                            RenderRow(left, 3, row =>
                            {
                                RenderLabel(row, 0, "13104");
                                // Same layout as the first-frame row, bound instead to SecondFrame
                                // and SecondFrameData.
                                RenderSelect(row, 1, 5, SecondFrames, true, () => Model.SecondFrame, v => Model.SecondFrame = v, () => Model.SecondFrame);
                                RenderFrameData(row, 2, () => Model.SecondFrameData, v => Model.SecondFrameData = v, () => Model.SecondFrameData);
                            });
                            RenderRow(left, 4, row =>
                            {
                                RenderLabel(row, 0, "13107");
                                RenderSelect(row, 1, 7, Monitors, true, () => Model.Monitor, v => Model.Monitor = v, () => Model.Monitor);
                            });
                            RenderRow(left, 5, row =>
                            {
                                RenderLabel(row, 0, "13108");
                                RenderSelect(row, 1, 7, RemoteControls, true, () => Model.RemoteControl, v => Model.RemoteControl = v, () => Model.RemoteControl);
                            });
                            RenderRow(left, 6, row =>
                            {
                                RenderLabel(row, 0, "13109");
                                RenderSelect(row, 1, 7, Scans, true, () => Model.Scan, v => Model.Scan = v, () => Model.Scan);
                            });
                            RenderRow(left, 7, row =>
                            {
                                RenderLabel(row, 0, "13110");
                                RenderSelect(row, 1, 7, EmergencyAlarms, true, () => Model.EmergencyAlarm, v => Model.EmergencyAlarm = v, () => Model.EmergencyAlarm);
                            });
                            RenderRow(left, 8, row =>
                            {
                                // Key "13118" is also used for the LED checkbox on the right, so
                                // both controls show the same translated label. In the same way,
                                // "13107" is shared by the Monitor select and checkbox.
                                RenderLabel(row, 0, "13118");
                                RenderSelect(row, 1, 7, LEDs, true, () => Model.LED, v => Model.LED = v, () => Model.LED);
                            });
                            RenderRow(left, 9, row =>
                            {
                                RenderLabel(row, 0, "13111");
                                // DecodedReplys holds a single option, so this drop-down offers
                                // only that one choice.
                                RenderSelect(row, 1, 7, DecodedReplys, true, () => Model.DecodedReply, v => Model.DecodedReply = v, () => Model.DecodedReply);
                            });
                            RenderRow(left, 10, row =>
                            {
                                RenderLabel(row, 0, "13112");
                                RenderSelect(row, 1, 7, IndividualCalls, true, () => Model.IndividualCall, v => Model.IndividualCall = v, () => Model.IndividualCall);
                            });
                            RenderRow(left, 11, row =>
                            {
                                RenderLabel(row, 0, "13113");
                                RenderSelect(row, 1, 7, GroupCalls, true, () => Model.GroupCall, v => Model.GroupCall = v, () => Model.GroupCall);
                            });
                        });
                        // The right column holds the three timing fields, the checkboxes and the
                        // Up/Down buttons. Its row sequence numbers restart at 0 because it is a
                        // separate fragment.
                        RenderCol(columns, 1, 4, 12, right =>
                        {
                            RenderRow(right, 0, row =>
                            {
                                RenderLabel(row, 0, "13114");
                                // The three timing fields on the right all use the range 1 to 180,
                                // which is set through RenderNumber's NumberProps.
                                RenderNumber(row, 1, 180, () => Model.AutoReseTime, v => Model.AutoReseTime = v, () => Model.AutoReseTime);
                            });
                            RenderRow(right, 1, row =>
                            {
                                // Each checkbox column uses Md 4 and Sm 4, so the three of them (4
                                // + 4 + 4) fill one row at both widths.
                                RenderCheck(row, 0, "13115", () => Model.Tip, v => Model.Tip = v, () => Model.Tip);
                                RenderCheck(row, 1, "13118", () => Model.IsLED, v => Model.IsLED = v, () => Model.IsLED);
                                RenderCheck(row, 2, "13107", () => Model.IsMonitor, v => Model.IsMonitor = v, () => Model.IsMonitor);
                            });
                            RenderRow(right, 2, row =>
                            {
                                RenderLabel(row, 0, "13116");
                                RenderNumber(row, 1, 180, () => Model.RecoveryDelayTime, v => Model.RecoveryDelayTime = v, () => Model.RecoveryDelayTime);
                            });
                            RenderRow(right, 3, row =>
                            {
                                RenderLabel(row, 0, "13117");
                                RenderNumber(row, 1, 180, () => Model.WaitTime, v => Model.WaitTime = v, () => Model.WaitTime);
                            });
                            RenderRow(right, 4, row =>
                            {
                                // The button is placed inside a full-width column (12/12) because
                                // RenderButton adds only a bare button and no column of its own.
                                RenderCol(row, 0, 12, 12, col => RenderButton(col, 0, OnUp, "11239"));
                            });
                            RenderRow(right, 5, row =>
                            {
                                RenderCol(row, 0, 12, 12, col => RenderButton(col, 0, OnDown, "11240"));
                            });
                        });
                    });
                    RenderRow(text, 1, footer =>
                    {
                        RenderCol(footer, 0, 12, 12, col =>
                        {
                            // All three footer buttons share one column. Their sequences 0, 1 and
                            // 2 become separate regions inside RenderButton, so they sit side by
                            // side without colliding.
                            RenderButton(col, 0, OnClose, "11223");
                            RenderButton(col, 1, OnPrint, "11224");
                            RenderButton(col, 2, OnHelp, "11225");
                        });
                    });
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 多语言文本
        /// </summary>
        private RenderFragment Translated(string key) => b => b.AddContent(0, T(key));

        /// <summary>
        /// 行
        /// </summary>
        private static void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            // OpenRegion starts a new sequence scope, so the fixed numbers 0 through 2 below stay
            // unique even when one parent fragment calls RenderRow several times.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            // RowAlign is one static value (AlignTypes.Baseline, converted to StringEnum) that
            // every row shares, so the items in a row line up on their text baseline.
            builder.AddComponentParameter(1, "Align", RowAlign);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 列
        /// </summary>
        private static void RenderCol(RenderTreeBuilder builder, int sequence, int md, int sm, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            // MxCol takes StringNumber widths, so the int is converted explicitly before being
            // passed as a component parameter.
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)sm);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 标签
        /// </summary>
        private void RenderLabel(RenderTreeBuilder builder, int sequence, string key)
        {
            // Every label uses the fixed widths Md 5 / Sm 12. The Md value of each input helper is
            // chosen so that the whole row adds up to 12.
            RenderCol(builder, sequence, 5, 12, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                // The inline style pushes the translated label toward the end of its column, next
                // to the input, and stops it from wrapping onto a second line.
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(2, "ChildContent", Translated(key));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// 数字输入框
        /// </summary>
        private void RenderNumber(RenderTreeBuilder builder, int sequence, int max, Func<int> getValue, Action<int> setValue, Expression<Func<int>> valueExpression)
        {
            RenderCol(builder, sequence, 7, 12, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                // overflow:visible lets the outlined field draw outside the subheader's box, so
                // its edges are not cut off.
                col.AddComponentParameter(1, "Style", "overflow:visible");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(sub =>
                {
                    sub.OpenComponent<MxTextField<int>>(0);
                    sub.AddComponentParameter(1, "Label", "");
                    sub.AddComponentParameter(2, "Type", "number");
                    sub.AddComponentParameter(3, "Dense", true);
                    sub.AddComponentParameter(4, "SingleLine", true);
                    // The limits are passed as a callback that Masa applies to the field's number
                    // settings. Min and Step are fixed at 1, and max is captured from each call,
                    // for example 16 for InformationCode and 180 for the timing fields.
                    sub.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                    {
                        prop.Min = 1;
                        prop.Max = max;
                        prop.Step = 1;
                    }));
                    sub.AddComponentParameter(6, "Outlined", true);
                    sub.AddComponentParameter(7, "Style", "max-width:120px;");
                    // Value, ValueChanged and ValueExpression together are the three parameters
                    // that @bind-Value would produce. getValue() is read at render time, and
                    // setValue writes the user's entry back into the Model field.
                    sub.AddComponentParameter(8, "Value", getValue());
                    // Passing this as the receiver makes the framework treat the change as an
                    // event handled by this component.
                    sub.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
                    sub.AddComponentParameter(10, "ValueExpression", valueExpression);
                    sub.CloseComponent();
                }));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// 下拉选择框
        /// </summary>
        private void RenderSelect(RenderTreeBuilder builder, int sequence, int md, List<CTCSS_DCSComBoboxType> items, bool translate, Func<string> getValue, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            RenderCol(builder, sequence, md, 12, col =>
            {
                // For translated lists, an item whose Value is "13119" is shown as T("13119"). For
                // Standards, translate is false, so "CCIR1" is shown as "CCIR1".
                Func<CTCSS_DCSComBoboxType, string> itemText = translate
                    ? r => T(r.Value)
                    : r => r.Value;
                col.OpenComponent<MxAutocomplete<CTCSS_DCSComBoboxType, string, string>>(0);
                // The List is cast to IList explicitly so that the parameter's runtime type
                // matches what MxAutocomplete expects for Items.
                col.AddComponentParameter(1, "Items", (IList<CTCSS_DCSComBoboxType>)items);
                col.AddComponentParameter(2, "Outlined", true);
                col.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
                col.AddComponentParameter(4, "Label", "");
                col.AddComponentParameter(5, "ItemText", itemText);
                // Selection always stores the item's Value string in the Model. That is a
                // translation key for the translated lists and the standard's name for Standards,
                // never the displayed text.
                col.AddComponentParameter(6, "ItemValue", new Func<CTCSS_DCSComBoboxType, string>(r => r.Value));
                col.AddComponentParameter(7, "Value", getValue());
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        /// <summary>
        /// 帧数据（只读）
        /// </summary>
        private void RenderFrameData(RenderTreeBuilder builder, int sequence, Func<string> getValue, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            RenderCol(builder, sequence, 2, 12, col =>
            {
                col.OpenComponent<MxTextField<string>>(0);
                col.AddComponentParameter(1, "Label", "");
                // The type attribute is set to the string "string" and passed through to the field
                // as given.
                col.AddComponentParameter(2, "Type", "string");
                col.AddComponentParameter(3, "Dense", true);
                col.AddComponentParameter(4, "SingleLine", true);
                col.AddComponentParameter(5, "Outlined", true);
                // Disabled makes the field read-only for the user. ValueChanged is still wired so
                // that the binding has the same shape as the other inputs.
                col.AddComponentParameter(6, "Disabled", true);
                col.AddComponentParameter(7, "Value", getValue());
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        /// <summary>
        /// 复选框
        /// </summary>
        private void RenderCheck(RenderTreeBuilder builder, int sequence, string key, Func<bool> getValue, Action<bool> setValue, Expression<Func<bool>> valueExpression)
        {
            // The caption and the checkbox are placed together in one Md 4 / Sm 4 column, with the
            // caption rendered first so it appears before the box.
            RenderCol(builder, sequence, 4, 4, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddAttribute(1, "ChildContent", Translated(key));
                col.CloseComponent();
                // The checkbox's component sequence (2) continues after the subheader's numbers 0
                // and 1, because both components are in the same column fragment.
                col.OpenComponent<MxCheckbox<bool>>(2);
                col.AddComponentParameter(3, "Value", getValue());
                col.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
                col.AddComponentParameter(5, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        /// <summary>
        /// 按钮
        /// </summary>
        private void RenderButton(RenderTreeBuilder builder, int sequence, Func<Task> onClick, string key)
        {
            // Unlike RenderRow and RenderCol, RenderButton adds no layout wrapper, so the caller
            // must put it inside a column.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxButton>(0);
            builder.AddComponentParameter(1, "Color", "primary");
            // The Func<Task> handler is wrapped in an EventCallback with this component as
            // receiver, so the framework awaits the returned task when the button is clicked.
            builder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(3, "ChildContent", Translated(key));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Fills every option list by appending to the field lists that BuildRenderTree reads. The
        /// framework calls this once per component instance before the first render, so the
        /// drop-downs already have their items when they first appear.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // standard
            foreach (var item in StandardItems)
            {
                // Each standard becomes an entry whose Name and Value are both the same literal,
                // for example { "CCIR1", "CCIR1" }, so Model.Standard stores that literal text.
                Standards.Add(new() { Name = item, Value = item });
            }
            #region 第一帧信令
            // Value holds a translation key, not display text. Because the frame selects pass
            // translate as true, the list shows T("13119") and T("13120") for these two entries.
            FirstFrames.Add(new() { Name = "无", Value = "13119" });
            FirstFrames.Add(new() { Name = "五音", Value = "13120" });
            #endregion
            #region 第二帧信令
            SecondFrames.Add(new() { Name = "无", Value = "13119" });
            SecondFrames.Add(new() { Name = "五音", Value = "13120" });
            #endregion
            #region 监听
            // The first entry of Monitors, RemoteControls, Scans, EmergencyAlarms, LEDs and
            // DecodedReplys uses the same key "13121", so each of those Model fields can hold that
            // same string.
            Monitors.Add(new() { Name = "无效", Value = "13121" });
            Monitors.Add(new() { Name = "关闭", Value = "13122" });
            Monitors.Add(new() { Name = "打开", Value = "13123" });
            #endregion
            #region 遥控
            // RemoteControls is the only list with four entries; its last three keys (13124–13126)
            // appear in no other list.
            RemoteControls.Add(new() { Name = "无效", Value = "13121" });
            RemoteControls.Add(new() { Name = "遥晕", Value = "13124" });
            RemoteControls.Add(new() { Name = "唤醒", Value = "13125" });
            RemoteControls.Add(new() { Name = "遥毙", Value = "13126" });
            #endregion
            #region Scan
            Scans.Add(new() { Name = "无效", Value = "13121" });
            // Scans and EmergencyAlarms share the same start/stop keys "13127" and "13128", so
            // their options show identical labels.
            Scans.Add(new() { Name = "开始", Value = "13127" });
            Scans.Add(new() { Name = "停止", Value = "13128" });
            #endregion
            #region 紧急告警
            EmergencyAlarms.Add(new() { Name = "无效", Value = "13121" });
            EmergencyAlarms.Add(new() { Name = "开始", Value = "13127" });
            EmergencyAlarms.Add(new() { Name = "停止", Value = "13128" });
            #endregion
            #region LED点亮
            LEDs.Add(new() { Name = "无效", Value = "13121" });
            LEDs.Add(new() { Name = "关闭", Value = "13122" });
            // LEDs reuses "13122" from Monitors for its second entry and adds "13129", which is
            // used only in this list.
            LEDs.Add(new() { Name = "闪烁", Value = "13129" });
            #endregion
            #region 解码回复
            DecodedReplys.Add(new() { Name = "无效", Value = "13121" });
            #endregion
            #region 个呼
            // IndividualCalls and GroupCalls each contain one entry with key "13017", which no
            // other list uses.
            IndividualCalls.Add(new() { Name = "关", Value = "13017" });
            #endregion
            #region 组呼
            GroupCalls.Add(new() { Name = "关", Value = "13017" });
            #endregion
            // Returns the base class's task after the lists are filled, so any start-up work in
            // ProComponentBase still runs.
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private async Task OnClose()
        {
            // An exception thrown inside the try block is written to the log through LogsUtil.Info
            // and is not rethrown, so the button's click callback still completes normally.
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
        /// <summary>
        /// 打印
        /// </summary>
        private async Task OnPrint()
        {
            try
            {

                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
        /// <summary>
        /// 帮助
        /// </summary>
        private async Task OnHelp()
        {
            try
            {

                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
        /// <summary>
        /// Up
        /// </summary>
        private async Task OnUp()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
        /// <summary>
        /// Down
        /// </summary>
        private async Task OnDown()
        {
            try
            {

                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
    }
}
