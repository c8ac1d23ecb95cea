/*
 * Builds the APRS parameter page in C# instead of markup. It renders three cards: the common
 * settings, the station position, and three parameter sets for the smart-beaconing type. Each
 * input reads a Model property as its value and writes it back through a ValueChanged callback, so
 * the page holds no state of its own beyond Model. Small helpers (Card, Row, Col, Subheader,
 * SelectField, TextInput, NumberInput) each open one component and claim a few sequence numbers
 * above the one they are given. Callers therefore space sibling calls by 10 so the numbers never
 * collide. Model.SmartBeaconing_Select decides which type card is shown and which inputs are
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.NR40.Common.Aprs
{
    [Route("/NR40/AprsParams")]
    public partial class AprsParams : ProComponentBase
    {
        /// <summary>
        /// Right-aligns each label inside its column and keeps it on one line, so labels sit flush
        /// against the field to their right.
        /// </summary>
        private const string SubheaderStyle = "justify-content: flex-end;white-space:nowrap";
        /// <summary>
        /// Width bounds for every dropdown except the latitude and longitude hemisphere selects.
        /// </summary>
        private const string WideSelectStyle = "max-width:300px;min-width:150px;";
        /// <summary>
        /// Shared by the hemisphere selects and the coordinate text inputs, so each coordinate row
        /// stays compact.
        /// </summary>
        private const string NarrowFieldStyle = "max-width:100px;min-width:50px;";

        /// <summary>
        /// The whole tree is rebuilt on every render, so each input reads its current Model value
        /// at render time. Sibling sequence numbers 0, 10, 20, 30 and 40 leave room for the offsets
        /// each helper adds to its argument.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Passing null for show leaves the card's Show parameter unset, so this card keeps the
            // component's default visibility.
            Card(builder, 0, null, "APRS公共参数", card =>
            {
                Row(card, 0, true, row =>
                {
                    // Each row holds two label/field pairs: a label at md 2 followed by a field at
                    // md 4, all at sm 12. Columns at 0, 10, 20 and 30 keep Col's +1 to +3 offsets
                    // apart.
                    Col(row, 0, 2, 12, Subheader("APRS模式"));
                    Col(row, 10, 4, 12, SelectField(AprsModenList, WideSelectStyle, Model.AprsMode, value => Model.AprsMode = value, () => Model.AprsMode));
                    Col(row, 20, 2, 12, Subheader("信标发射模式"));
                    Col(row, 30, 4, 12, SelectField(BeaconTxModeList, WideSelectStyle, Model.BeaconTxMode, value => Model.BeaconTxMode = value, () => Model.BeaconTxMode));
                });
                Row(card, 10, true, row =>
                {
                    Col(row, 0, 2, 12, Subheader("数据发射延迟"));
                    Col(row, 10, 4, 12, SelectField(TxDelayList, WideSelectStyle, Model.TxDelay, value => Model.TxDelay = value, () => Model.TxDelay));
                    Col(row, 20, 2, 12, Subheader("APRS 界面保持时间"));
                    Col(row, 30, 4, 12, SelectField(AprsScreenHoldList, WideSelectStyle, Model.AprsScreenHold, value => Model.AprsScreenHold = value, () => Model.AprsScreenHold));
                });
                Row(card, 20, true, row =>
                {
                    Col(row, 0, 2, 12, Subheader("自动信标发射间隔"));
                    Col(row, 10, 4, 12, SelectField(AutoIntervalList, WideSelectStyle, Model.AutoInterval, value => Model.AutoInterval = value, () => Model.AutoInterval));
                    Col(row, 20, 2, 12, Subheader("信标接收提示"));
                    Col(row, 30, 4, 12, col =>
                    {
                        // The bool switch uses the same Value, ValueChanged and ValueExpression
                        // triple as the selects, so toggling it writes straight into Model.Ringer.
                        col.OpenComponent<MxSwitch<bool>>(0);
                        col.AddComponentParameter(1, "Color", "blue darken-4");
                        col.AddComponentParameter(2, "TrackColor", "#E5E6EB");
                        col.AddComponentParameter(3, "Value", Model.Ringer);
                        col.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.Ringer = value));
                        col.AddComponentParameter(5, "ValueExpression", (Expression<Func<bool>>)(() => Model.Ringer));
                        col.CloseComponent();
                    });
                });
            });
            // The divider sits between the first two cards at sequence 10; Card at 0 only uses
            // sequences 0 to 2.
            builder.OpenComponent<MxDivider>(10);
            builder.CloseComponent();
            Card(builder, 20, null, "我的位置", card =>
            {
                Row(card, 0, true, row =>
                {
                    // Content-less columns act as spacers: md 5 on the left and md 2 on the right
                    // position the radio group.
                    Col(row, 0, 5, 8);
                    Col(row, 10, 3, 8, col =>
                    {
                        // An int-valued radio group: picking GPS writes 0 to Model.MyPosition_Gps
                        // and picking the manual option writes 1, matching the values given to
                        // Radio below.
                        col.OpenComponent<MkRadioGroup<int>>(0);
                        col.AddComponentParameter(1, "Value", Model.MyPosition_Gps);
                        col.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Model.MyPosition_Gps = value));
                        col.AddComponentParameter(3, "ValueExpression", (Expression<Func<int>>)(() => Model.MyPosition_Gps));
                        // The radios are wrapped in an unaligned Row so they lay out side by side
                        // inside the group.
                        col.AddAttribute(4, "ChildContent", (RenderFragment)(group => Row(group, 0, false, radios =>
                        {
                            Radio(radios, 0, "GPS", 0);
                            // Only this label goes through T; the literal "GPS" is shown as is.
                            Radio(radios, 10, T("手动"), 1);
                        })));
                        col.CloseComponent();
                    });
                    Col(row, 20, 2, 8);
                });
                Row(card, 10, true, row =>
                {
                    Col(row, 0, 2, 8);
                    Col(row, 10, 2, 8, Subheader("纬度"));
                    Col(row, 20, 1, 8, SelectField(LatList, NarrowFieldStyle, Model.MyPosition_FixedLat, value => Model.MyPosition_FixedLat = value, () => Model.MyPosition_FixedLat));
                    // Each coordinate part is a string text input that also hands its own input
                    // and blur handlers to TextInput. Those handlers run alongside the
                    // ValueChanged write.
                    Col(row, 30, 1, 8, TextInput(Model.MyPosition_FixedLatDD, value => Model.MyPosition_FixedLatDD = value, () => Model.MyPosition_FixedLatDD, FixedLatDDOnInput, FixedLatDDOnBlur));
                    // Separator glyphs are added as raw markup directly in the row, between the
                    // columns, rather than inside a column.
                    row.AddMarkupContent(40, "<span style=\"font-size: 20px;\"><b>°</b></span>");
                    Col(row, 50, 1, 8, TextInput(Model.MyPosition_FixedLatMM1, value => Model.MyPosition_FixedLatMM1 = value, () => Model.MyPosition_FixedLatMM1, FixedLatMM1OnInput, FixedLatMM1OnBlur));
                    row.AddMarkupContent(60, "<span style=\"font-size: 20px;\"><b>·</b></span>");
                    Col(row, 70, 1, 8, TextInput(Model.MyPosition_FixedLatMM2, value => Model.MyPosition_FixedLatMM2 = value, () => Model.MyPosition_FixedLatMM2, FixedLatMM2OnInput, FixedLatMM2OnBlur));
                    row.AddMarkupContent(80, "<span style=\"font-size: 20px;\"><b>'</b></span>");
                    Col(row, 90, 2, 8);
                });
                Row(card, 20, true, row =>
                {
                    Col(row, 0, 2, 8);
                    Col(row, 10, 2, 8, Subheader("经度"));
                    Col(row, 20, 1, 8, SelectField(LonList, NarrowFieldStyle, Model.MyPosition_FixedLon, value => Model.MyPosition_FixedLon = value, () => Model.MyPosition_FixedLon));
                    Col(row, 30, 1, 8, TextInput(Model.MyPosition_FixedLonDD, value => Model.MyPosition_FixedLonDD = value, () => Model.MyPosition_FixedLonDD, FixedLonDDOnInput, FixedLonDDOnBlur));
                    row.AddMarkupContent(40, "<span style=\"font-size: 20px;\"><b>°</b></span>");
                    Col(row, 50, 1, 8, TextInput(Model.MyPosition_FixedLonMM1, value => Model.MyPosition_FixedLonMM1 = value, () => Model.MyPosition_FixedLonMM1, FixedLonMM1OnInput, FixedLonMM1OnBlur));
                    row.AddMarkupContent(60, "<span style=\"font-size: 20px;\"><b>·</b></span>");
                    Col(row, 70, 1, 8, TextInput(Model.MyPosition_FixedLonMM2, value => Model.MyPosition_FixedLonMM2 = value, () => Model.MyPosition_FixedLonMM2, FixedLonMM2OnInput, FixedLonMM2OnBlur));
                    row.AddMarkupContent(80, "<span style=\"font-size: 20px;\"><b>'</b></span>");
                    Col(row, 90, 2, 8);
                });
            });
            builder.OpenComponent<MxDivider>(30);
            builder.CloseComponent();
            Card(builder, 40, null, "智能信标", card =>
            {
                // A plain card that holds only the type dropdown. It is built inline, not through
                // Card, so it gets no title bar.
                card.OpenComponent<MxCard>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(inner =>
                {
                    inner.OpenComponent<MxCardText>(0);
                    inner.AddAttribute(1, "ChildContent", (RenderFragment)(text => Row(text, 0, true, row =>
                    {
                        Col(row, 0, 2, 8, Subheader("选择类型"));
                        Col(row, 10, 4, 8, SelectField(SelectList, WideSelectStyle, Model.SmartBeaconing_Select, value => Model.SmartBeaconing_Select = value, () => Model.SmartBeaconing_Select));
                    })));
                    inner.CloseComponent();
                }));
                card.CloseComponent();
                card.OpenComponent<MxDivider>(2);
                card.CloseComponent();

                // Model.SmartBeaconing_Select == 1 is a lifted int? comparison, so it yields false
                // when the selection is null. With Select = 2, this card gets Show = false and
                // card 2 gets Show = true. With null, no type card is shown.
                Card(card, 10, Model.SmartBeaconing_Select == 1, "类型 1", type =>
                {
                    // GetValueOrDefault turns null into 0, so with no selection every field in all
                    // three type cards is disabled. With Select = 1, only this card's fields are
                    // enabled.
                    var disabled = Model.SmartBeaconing_Select.GetValueOrDefault() != 1;
                    Row(type, 0, true, row =>
                    {
                        // BeaconingField starts pairs at 0 and 30 because each call uses sequence
                        // through sequence + 23. The two numbers given to NumberInput are the
                        // input's minimum and maximum; low speed here takes 2 to 30.
                        BeaconingField(row, 0, "低速", NumberInput(2, 30, disabled, Model.SmartBeaconing1_LowSpeed, value => Model.SmartBeaconing1_LowSpeed = value, () => Model.SmartBeaconing1_LowSpeed), "km/h");
                        BeaconingField(row, 30, "高速", NumberInput(3, 90, disabled, Model.SmartBeaconing1_HighSpeed, value => Model.SmartBeaconing1_HighSpeed = value, () => Model.SmartBeaconing1_HighSpeed), "km/h");
                    });
                    // Passing false leaves Align unset on this row, so it uses the row component's
                    // default alignment.
                    Row(type, 10, false, row =>
                    {
                        BeaconingField(row, 0, "慢速率", NumberInput(1, 100, disabled, Model.SmartBeaconing1_SlowRate, value => Model.SmartBeaconing1_SlowRate = value, () => Model.SmartBeaconing1_SlowRate), "min");
                        // The slow rate is entered in minutes (1 to 100) and the fast rate in
                        // seconds (10 to 180), as the unit columns show.
                        BeaconingField(row, 30, "快速率", NumberInput(10, 180, disabled, Model.SmartBeaconing1_FastRate, value => Model.SmartBeaconing1_FastRate = value, () => Model.SmartBeaconing1_FastRate), "sec");
                    });
                    Row(type, 20, true, row =>
                    {
                        BeaconingField(row, 0, "转角", NumberInput(5, 90, disabled, Model.SmartBeaconing1_TurnAngle, value => Model.SmartBeaconing1_TurnAngle = value, () => Model.SmartBeaconing1_TurnAngle), "°");
                        // A null unit makes BeaconingField skip the unit column, so this field's
                        // row ends after the input.
                        BeaconingField(row, 30, "转弯坡度", NumberInput(1, 255, disabled, Model.SmartBeaconing1_TurnSlope, value => Model.SmartBeaconing1_TurnSlope = value, () => Model.SmartBeaconing1_TurnSlope), null);
                    });
                    Row(type, 30, true, row =>
                    {
                        BeaconingField(row, 0, "转弯时间", NumberInput(5, 180, disabled, Model.SmartBeaconing1_TurnTime, value => Model.SmartBeaconing1_TurnTime = value, () => Model.SmartBeaconing1_TurnTime), "sec");
                    });
                });

                // Same fields, ranges and layout as type 1, but bound to the SmartBeaconing2_*
                // properties and enabled only when the selection is 2.
                Card(card, 20, Model.SmartBeaconing_Select == 2, "类型 2", type =>
                {
                    var disabled = Model.SmartBeaconing_Select.GetValueOrDefault() != 2;
                    Row(type, 0, true, row =>
                    {
                        BeaconingField(row, 0, "低速", NumberInput(2, 30, disabled, Model.SmartBeaconing2_LowSpeed, value => Model.SmartBeaconing2_LowSpeed = value, () => Model.SmartBeaconing2_LowSpeed), "km/h");
                        BeaconingField(row, 30, "高速", NumberInput(3, 90, disabled, Model.SmartBeaconing2_HighSpeed, value => Model.SmartBeaconing2_HighSpeed = value, () => Model.SmartBeaconing2_HighSpeed), "km/h");
                    });
                    Row(type, 10, true, row =>
                    {
                        BeaconingField(row, 0, "慢速率", NumberInput(1, 100, disabled, Model.SmartBeaconing2_SlowRate, value => Model.SmartBeaconing2_SlowRate = value, () => Model.SmartBeaconing2_SlowRate), "min");
                        BeaconingField(row, 30, "快速率", NumberInput(10, 180, disabled, Model.SmartBeaconing2_FastRate, value => Model.SmartBeaconing2_FastRate = value, () => Model.SmartBeaconing2_FastRate), "sec");
                    });
                    Row(type, 20, true, row =>
                    {
                        BeaconingField(row, 0, "转角", NumberInput(5, 90, disabled, Model.SmartBeaconing2_TurnAngle, value => Model.SmartBeaconing2_TurnAngle = value, () => Model.SmartBeaconing2_TurnAngle), "°");
                        BeaconingField(row, 30, "转弯坡度", NumberInput(1, 255, disabled, Model.SmartBeaconing2_TurnSlope, value => Model.SmartBeaconing2_TurnSlope = value, () => Model.SmartBeaconing2_TurnSlope), null);
                    });
                    Row(type, 30, true, row =>
                    {
                        BeaconingField(row, 0, "转弯时间", NumberInput(5, 180, disabled, Model.SmartBeaconing2_TurnTime, value => Model.SmartBeaconing2_TurnTime = value, () => Model.SmartBeaconing2_TurnTime), "sec");
                    });
                });

                // Same layout again, bound to the SmartBeaconing3_* properties and enabled only
                // when the selection is 3.
                Card(card, 30, Model.SmartBeaconing_Select == 3, "类型 3", type =>
                {
                    var disabled = Model.SmartBeaconing_Select.GetValueOrDefault() != 3;
                    Row(type, 0, true, row =>
                    {
                        BeaconingField(row, 0, "低速", NumberInput(2, 30, disabled, Model.SmartBeaconing3_LowSpeed, value => Model.SmartBeaconing3_LowSpeed = value, () => Model.SmartBeaconing3_LowSpeed), "km/h");
                        BeaconingField(row, 30, "高速", NumberInput(3, 90, disabled, Model.SmartBeaconing3_HighSpeed, value => Model.SmartBeaconing3_HighSpeed = value, () => Model.SmartBeaconing3_HighSpeed), "km/h");
                    });
                    Row(type, 10, true, row =>
                    {
                        BeaconingField(row, 0, "慢速率", NumberInput(1, 100, disabled, Model.SmartBeaconing3_SlowRate, value => Model.SmartBeaconing3_SlowRate = value, () => Model.SmartBeaconing3_SlowRate), "min");
                        BeaconingField(row, 30, "快速率", NumberInput(10, 180, disabled, Model.SmartBeaconing3_FastRate, value => Model.SmartBeaconing3_FastRate = value, () => Model.SmartBeaconing3_FastRate), "sec");
                    });
                    Row(type, 20, true, row =>
                    {
                        BeaconingField(row, 0, "转角", NumberInput(5, 90, disabled, Model.SmartBeaconing3_TurnAngle, value => Model.SmartBeaconing3_TurnAngle = value, () => Model.SmartBeaconing3_TurnAngle), "°");
                        BeaconingField(row, 30, "转弯坡度", NumberInput(1, 255, disabled, Model.SmartBeaconing3_TurnSlope, value => Model.SmartBeaconing3_TurnSlope = value, () => Model.SmartBeaconing3_TurnSlope), null);
                    });
                    Row(type, 30, true, row =>
                    {
                        BeaconingField(row, 0, "转弯时间", NumberInput(5, 180, disabled, Model.SmartBeaconing3_TurnTime, value => Model.SmartBeaconing3_TurnTime = value, () => Model.SmartBeaconing3_TurnTime), "sec");
                    });
                });
            });
        }

        /// <summary>
        /// Wraps content in an MxCard whose actions area shows the title passed through T, with the
        /// content below in an MxCardText. Uses sequence through sequence + 2.
        /// </summary>
        private void Card(RenderTreeBuilder builder, int sequence, bool? show, string title, RenderFragment content)
        {
            builder.OpenComponent<MxCard>(sequence);
            // Show is only sent when a value is given, so callers that pass null get the card's
            // default instead of an explicit true or false.
            if (show.HasValue)
                builder.AddComponentParameter(sequence + 1, "Show", show);
            // The title and content are built inside a child fragment, so their sequence numbers
            // restart at 0 and cannot clash with the caller's.
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T(title))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", content);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens an MxRow; when aligned is true, Align is set to Baseline so labels and inputs
        /// share a text baseline.
        /// </summary>
        private static void Row(RenderTreeBuilder builder, int sequence, bool aligned, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(sequence);
            if (aligned)
                builder.AddComponentParameter(sequence + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(sequence + 2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Md and Sm take int arguments through StringNumber, for example Col(row, 10, 4, 12) gives
        /// md 4 and sm 12. Uses sequence through sequence + 3.
        /// </summary>
        private static void Col(RenderTreeBuilder builder, int sequence, StringNumber md, StringNumber sm, RenderFragment content = null)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddComponentParameter(sequence + 1, "Md", md);
            builder.AddComponentParameter(sequence + 2, "Sm", sm);
            // Without content, the column renders empty and only takes up grid width, which the
            // position rows use for padding.
            if (content != null)
                builder.AddAttribute(sequence + 3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each radio sits in its own column; the int value is what the enclosing radio group
        /// writes to its bound property when the radio is picked.
        /// </summary>
        private static void Radio(RenderTreeBuilder builder, int sequence, string label, int value)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxRadio<int>>(0);
                col.AddComponentParameter(1, "Label", label);
                col.AddComponentParameter(2, "Color", "indigo darken-3");
                col.AddComponentParameter(3, "Value", value);
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out label (md 2), input (md 3) and optional unit (md 1) as three columns at
        /// sequence, sequence + 10 and sequence + 20.
        /// </summary>
        private void BeaconingField(RenderTreeBuilder builder, int sequence, string label, RenderFragment input, string unit)
        {
            Col(builder, sequence, 2, 12, Subheader(label));
            Col(builder, sequence + 10, 3, 12, input);
            if (unit != null)
                Col(builder, sequence + 20, 1, 12, Unit(unit));
        }

        /// <summary>
        /// Returns a fragment rather than rendering directly, so it can be passed as a Col's
        /// content. The text is passed through T at render time.
        /// </summary>
        private RenderFragment Subheader(string text) => builder =>
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddComponentParameter(1, "Style", SubheaderStyle);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, T(text))));
            builder.CloseComponent();
        };

        /// <summary>
        /// The unit text is wrapped in bold tags and added as markup content.
        /// </summary>
        private static RenderFragment Unit(string unit) => builder => builder.AddMarkupContent(0, "<b>" + unit + "</b>");

        /// <summary>
        /// Renders an outlined MxSelect whose options are ComBoboxType items: Id is the stored int?
        /// value and Name, passed through T, is the shown text.
        /// </summary>
        private RenderFragment SelectField(IList<ComBoboxType> items, string style, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", style);
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            builder.AddComponentParameter(7, "Value", value);
            // EventCallback.Factory.Create with this as receiver sends the new selection to
            // setValue through this component, which writes it into the matching Model property.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            // The ValueExpression points at the same Model property, as the @bind-Value pattern
            // needs, so the select can identify the bound field.
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// A dense, single-line, outlined string input sized by NarrowFieldStyle.
        /// </summary>
        private RenderFragment TextInput(string value, Action<string> setValue, Expression<Func<string>> valueExpression, Action onInput, Action onBlur) => builder =>
        {
            builder.OpenComponent<MxInput<string>>(0);
            // The Action overloads of Create ignore the event argument, so onInput and onBlur are
            // called without the typed text or FocusEventArgs. They must read the Model property
            // instead.
            builder.AddComponentParameter(1, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
            builder.AddComponentParameter(2, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
            builder.AddComponentParameter(3, "Label", "");
            builder.AddComponentParameter(4, "Type", "int");
            builder.AddComponentParameter(5, "Dense", true);
            builder.AddComponentParameter(6, "SingleLine", true);
            builder.AddComponentParameter(7, "Outlined", true);
            builder.AddComponentParameter(8, "Style", NarrowFieldStyle);
            builder.AddComponentParameter(9, "Value", value);
            builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(11, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// An int input whose min and max go to the component through NumberProps. The disabled
        /// flag comes from the caller, so one helper serves all three type cards.
        /// </summary>
        private RenderFragment NumberInput(int min, int max, bool disabled, int value, Action<int> setValue, Expression<Func<int>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxInput<int>>(0);
            builder.AddComponentParameter(1, "Label", "");
            builder.AddComponentParameter(2, "Type", "number");
            builder.AddComponentParameter(3, "Dense", true);
            builder.AddComponentParameter(4, "SingleLine", true);
            builder.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
            {
                prop.Min = min;
                prop.Max = max;
                // Step is set to 1, so the input's step controls move by whole numbers.
                prop.Step = 1m;
            }));
            builder.AddComponentParameter(6, "Outlined", true);
            builder.AddComponentParameter(7, "Style", "max-width:300px;");
            // Disabled is set on every render, so changing the type selection enables or disables
            // these fields on the next render.
            builder.AddComponentParameter(8, "Disabled", disabled);
            builder.AddComponentParameter(9, "Value", value);
            builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
            builder.AddComponentParameter(11, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };
    }

}
