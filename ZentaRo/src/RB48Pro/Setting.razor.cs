/*
 * Builds a radio settings page in code rather than markup. The page is one flat outer card holding
 * four section cards: general, DTMF, Vox and keys. Each section is a list of rows, and each row
 * holds label and field columns that are bound two-way to properties of Model. Section builders
 * are passed down as RenderFragments, so they run only when the enclosing card renders its
 * content. Every helper wraps its output in a region, so the sequence numbers inside it restart at
 * 0 and the helpers can be reused with fixed numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using BlazorComponent;

namespace ZentaRo.Pages.RB48Pro
{
    [Route("/RB48Pro/Setting")]
    public partial class Setting : ProComponentBase
    {
        /// <summary>
        /// Style given to every section card by RenderCard.
        /// </summary>
        private const string CardStyle = "width:100%;padding:20px;30px";
        /// <summary>
        /// Width bounds shared by select and text-input fields, so fields in different rows line
        /// up.
        /// </summary>
        private const string FieldStyle = "max-width:250px;min-width:150px;";
        /// <summary>
        /// Fixed narrow width for checkboxes, applied in RenderCheckbox.
        /// </summary>
        private const string CheckboxStyle = "min-width:24px;width:24px";

        /// <summary>
        /// Sequence numbers 3 to 6 tell the four sections apart inside the outer card's fragment.
        /// Each RenderCard call opens its own region, so the numbers used inside a card never clash
        /// with these or with each other.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            // Elevation is cast to StringNumber to match the component parameter's type; 0 gives a
            // card with no elevation.
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                // The general section passes a null title, so RenderCard leaves out the title
                // actions block and renders only the rows.
                RenderCard(content, 3, null, BuildGeneralRows);
                RenderCard(content, 4, T("DTMF"), BuildDtmfRows);
                RenderCard(content, 5, T("Vox"), BuildVoxRows);
                RenderCard(content, 6, T("键设定"), BuildKeyRows);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// General settings, rows 0 to 14. Each row holds up to two label/field pairs in column
        /// slots 0 to 3. The selects get an empty floating label because the label column to their
        /// left already names them.
        /// </summary>
        private void BuildGeneralRows(RenderTreeBuilder builder)
        {
            RenderRow(builder, 0, true, row =>
            {
                RenderLabel(row, 0, T("Squelch"));
                // Each field gets the current value, a setter lambda and an expression for the
                // same property. These three together mirror what a bind-Value directive would
                // generate.
                RenderSelect(row, 1, SquelchLevelList, "", Model.SquelchLevel, v => Model.SquelchLevel = v, () => Model.SquelchLevel);
                RenderLabel(row, 2, T("省电模式"));
                RenderSelect(row, 3, BatteryModeList, "", Model.BatteryMode, v => Model.BatteryMode = v, () => Model.BatteryMode);
            });
            RenderRow(builder, 1, true, row =>
            {
                RenderLabel(row, 0, T("LaunchTime"));
                RenderSelect(row, 1, TimeOutList, "", Model.TimeOut, v => Model.TimeOut = v, () => Model.TimeOut);
                RenderLabel(row, 2, T("MICGain"));
                RenderSelect(row, 3, MICGainList, "", Model.MICGain, v => Model.MICGain = v, () => Model.MICGain);
            });
            RenderRow(builder, 2, true, row =>
            {
                RenderLabel(row, 0, T("VoicePrompts"));
                RenderSelect(row, 1, VoicePromptsList, "", Model.VoicePrompts, v => Model.VoicePrompts = v, () => Model.VoicePrompts);
                RenderLabel(row, 2, T("WarnMode"));
                RenderSelect(row, 3, WarnModeList, "", Model.WarnMode, v => Model.WarnMode = v, () => Model.WarnMode);
            });
            RenderRow(builder, 3, true, row =>
            {
                RenderLabel(row, 0, T("QT/DQTTailMode2"));
                RenderSelect(row, 1, QTTailModeList, "", Model.QTTailMode, v => Model.QTTailMode = v, () => Model.QTTailMode);
                RenderLabel(row, 2, T("ChannelNumber2"));
                RenderSelect(row, 3, ChannelNumList, "", Model.ChannelNum, v => Model.ChannelNum = v, () => Model.ChannelNum);
            });
            RenderRow(builder, 4, true, row =>
            {
                RenderLabel(row, 0, T("BackLight"));
                RenderSelect(row, 1, DisplaySetList, "", Model.DisplaySet, v => Model.DisplaySet = v, () => Model.DisplaySet);
                RenderLabel(row, 2, T("PriorityChannel"));
                RenderSelect(row, 3, PriorityChannelList, "", Model.PriorityChannel, v => Model.PriorityChannel = v, () => Model.PriorityChannel);
            });
            RenderRow(builder, 5, true, row =>
            {
                RenderLabel(row, 0, T("CallTone"));
                RenderSelect(row, 1, CallToneList, "", Model.CallTone, v => Model.CallTone = v, () => Model.CallTone);
                RenderLabel(row, 2, T("KeyLockMode"));
                RenderSelect(row, 3, KeyLockModeList, "", Model.KeyLockMode, v => Model.KeyLockMode = v, () => Model.KeyLockMode);
            });
            RenderRow(builder, 6, true, row =>
            {
                RenderLabel(row, 0, T("ScanMode"));
                RenderSelect(row, 1, ScanModeList, "", Model.ScanMode, v => Model.ScanMode = v, () => Model.ScanMode);
                RenderLabel(row, 2, T("扫描时间"));
                RenderSelect(row, 3, ScanIntervalList, "", Model.ScanInterval, v => Model.ScanInterval = v, () => Model.ScanInterval);
            });
            // Row 7 is emitted only when IsRB648Pro is false. Each row is its own region keyed by
            // its fixed sequence number, so skipping it leaves rows 8 onward on the same numbers.
            // The diff can then still match those rows when the flag changes between renders.
            if (!IsRB648Pro)
            {
                RenderRow(builder, 7, true, row =>
                {
                    RenderLabel(row, 0, T("WxChannel"));
                    RenderSelect(row, 1, WxChannelList, "", Model.WxChannel, v => Model.WxChannel = v, () => Model.WxChannel);
                    RenderLabel(row, 2, T("WeatherWarn"));
                    // WeatherWarn is a bool, so it uses a checkbox instead of a select, in the
                    // field slot 3.
                    RenderCheckbox(row, 3, Model.WeatherWarn, v => Model.WeatherWarn = v, () => Model.WeatherWarn);
                });
            }
            RenderRow(builder, 8, true, row =>
            {
                RenderLabel(row, 0, T("省电功能"));
                RenderCheckbox(row, 1, Model.BatterySave, v => Model.BatterySave = v, () => Model.BatterySave);
                RenderLabel(row, 2, T("KeyLock"));
                RenderCheckbox(row, 3, Model.KeyLock, v => Model.KeyLock = v, () => Model.KeyLock);
            });
            RenderRow(builder, 9, true, row =>
            {
                RenderLabel(row, 0, T("发射结束提示音"));
                RenderCheckbox(row, 1, Model.Roger, v => Model.Roger = v, () => Model.Roger);
                RenderLabel(row, 2, T("Beep"));
                RenderCheckbox(row, 3, Model.Beep, v => Model.Beep = v, () => Model.Beep);
            });
            RenderRow(builder, 10, true, row =>
            {
                RenderLabel(row, 0, T("Scan"));
                RenderCheckbox(row, 1, Model.Scan, v => Model.Scan = v, () => Model.Scan);
                RenderLabel(row, 2, T("Vibration"));
                RenderCheckbox(row, 3, Model.Vibration, v => Model.Vibration = v, () => Model.Vibration);
            });
            RenderRow(builder, 11, true, row =>
            {
                RenderLabel(row, 0, T("OfflineEnable"));
                RenderCheckbox(row, 1, Model.TalkAround, v => Model.TalkAround = v, () => Model.TalkAround);
                RenderLabel(row, 2, T("QT/DQTTailDisable"));
                RenderCheckbox(row, 3, Model.QtDisable, v => Model.QtDisable = v, () => Model.QtDisable);
            });
            RenderRow(builder, 12, true, row =>
            {
                RenderLabel(row, 0, T("信道隐藏"));
                RenderCheckbox(row, 1, Model.ChannelHide, v => Model.ChannelHide = v, () => Model.ChannelHide);
                RenderLabel(row, 2, T("STE"));
                RenderCheckbox(row, 3, Model.STE, v => Model.STE = v, () => Model.STE);
            });
            RenderRow(builder, 13, true, row =>
            {
                RenderLabel(row, 0, T("ReduceNoise"));
                RenderCheckbox(row, 1, Model.ReduceNoise, v => Model.ReduceNoise = v, () => Model.ReduceNoise);
                RenderLabel(row, 2, T("TxToneEnable"));
                RenderCheckbox(row, 3, Model.TxToneEnable, v => Model.TxToneEnable = v, () => Model.TxToneEnable);
            });
            // The last row holds a single pair, so only slots 0 and 1 are filled.
            RenderRow(builder, 14, true, row =>
            {
                RenderLabel(row, 0, T("AI-Audio"));
                RenderCheckbox(row, 1, Model.AIAudio, v => Model.AIAudio = v, () => Model.AIAudio);
            });
        }

        /// <summary>
        /// In the DTMF section, unlike the general one, the selects also carry a translated
        /// floating label that repeats the label column text.
        /// </summary>
        private void BuildDtmfRows(RenderTreeBuilder builder)
        {
            RenderRow(builder, 0, true, row =>
            {
                RenderLabel(row, 0, T("ResetTime"));
                RenderSelect(row, 1, ResetTimeList, T("ResetTime"), Model.ResetTime, v => Model.ResetTime = v, () => Model.ResetTime);
                RenderLabel(row, 2, T("GroupChannel"));
                RenderSelect(row, 3, GroupChannelList, T("GroupChannel"), Model.GroupChannel, v => Model.GroupChannel = v, () => Model.GroupChannel);
            });
            // Row 1 passes false for aligned, so it mixes a checkbox and a text input without
            // baseline alignment.
            RenderRow(builder, 1, false, row =>
            {
                RenderLabel(row, 0, T("PTTAck"));
                RenderCheckbox(row, 1, Model.PTTAck, v => Model.PTTAck = v, () => Model.PTTAck);
                RenderLabel(row, 2, T("BOT"));
                // BOT passes BOTOnInput as the input event handler, alongside the two-way binding
                // through ValueChanged.
                RenderInput(row, 3, BOTOnInput, Model.BOT, v => Model.BOT = v, () => Model.BOT);
            });
            RenderRow(builder, 2, true, row =>
            {
                RenderLabel(row, 0, T("EOT"));
                // EOT follows the same pattern with its own EOTOnInput handler.
                RenderInput(row, 1, EOTOnInput, Model.EOT, v => Model.EOT = v, () => Model.EOT);
            });
        }

        /// <summary>
        /// Vox section: a single row with two selects for level and delay time.
        /// </summary>
        private void BuildVoxRows(RenderTreeBuilder builder)
        {
            RenderRow(builder, 0, true, row =>
            {
                RenderLabel(row, 0, T("Vox_Level"));
                RenderSelect(row, 1, VoxLevelList, T("VoxLevel"), Model.VoxLevel, v => Model.VoxLevel = v, () => Model.VoxLevel);
                RenderLabel(row, 2, T("Vox_DelayTime"));
                RenderSelect(row, 3, VoxDelayTimeList, T("VoxDelayTime"), Model.VoxDelayTime, v => Model.VoxDelayTime = v, () => Model.VoxDelayTime);
            });
        }

        /// <summary>
        /// Both key selects draw their items from the same Sk_LongList but bind to separate
        /// properties, Sk1_Long and SK2_Long.
        /// </summary>
        private void BuildKeyRows(RenderTreeBuilder builder)
        {
            RenderRow(builder, 0, true, row =>
            {
                RenderLabel(row, 0, T("上键长按"));
                RenderSelect(row, 1, Sk_LongList, T("上键长按"), Model.Sk1_Long, v => Model.Sk1_Long = v, () => Model.Sk1_Long);
                RenderLabel(row, 2, T("下键长按"));
                RenderSelect(row, 3, Sk_LongList, T("下键长按"), Model.SK2_Long, v => Model.SK2_Long = v, () => Model.SK2_Long);
            });
        }

        /// <summary>
        /// Wraps one section in a region keyed by the caller's sequence number. Inside, numbering
        /// starts again from 0 for the card, its optional title and its text body.
        /// </summary>
        private static void RenderCard(RenderTreeBuilder builder, int sequence, string title, RenderFragment rows)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Style", CardStyle);
            builder.AddComponentParameter(2, "Elevation", (StringNumber)0);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
            {
                // A null title skips the MxCardActions header. Sequence numbers 4 to 6 are then
                // simply absent from the frame, which the diff handles because they are fixed
                // literals.
                if (title != null)
                {
                    card.OpenComponent<MxCardActions>(4);
                    card.AddAttribute(5, "ChildContent", (RenderFragment)(actions => actions.AddContent(6, title)));
                    card.CloseComponent();
                }
                card.OpenComponent<MxCardText>(7);
                // The rows fragment is handed over without being invoked. The section builder runs
                // when MxCardText renders its child content.
                card.AddAttribute(8, "ChildContent", rows);
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits one MxRow inside its own region. When aligned is true it sets Align to Baseline,
        /// so label text and field text sit on a shared baseline. When false, the row's default
        /// alignment is used.
        /// </summary>
        private static void RenderRow(RenderTreeBuilder builder, int sequence, bool aligned, RenderFragment columns)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            if (aligned)
            {
                builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            }
            // columns is the row lambda from a section builder. It calls RenderLabel,
            // RenderSelect, RenderCheckbox or RenderInput with slot numbers 0 to 3.
            builder.AddAttribute(2, "ChildContent", columns);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every label and field is placed in one MxCol, inside its own region keyed by its slot
        /// number. Md 3 and Sm 6 set the column's span at those breakpoints, so the pairs wrap
        /// differently on medium and small screens.
        /// </summary>
        private static void RenderColumn(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)3);
            builder.AddComponentParameter(2, "Sm", (StringNumber)6);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Labels render as subheaders justified to flex-end. The text then sits against the field
        /// in the next column.
        /// </summary>
        private static void RenderLabel(RenderTreeBuilder builder, int sequence, string text)
        {
            RenderColumn(builder, sequence, column =>
            {
                column.OpenComponent<MxSubheader>(0);
                column.AddComponentParameter(1, "Style", "justify-content: flex-end;");
                // The text is captured by the lambda, so the subheader shows the value passed to
                // RenderLabel at the time the row was built.
                column.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(3, text)));
                column.CloseComponent();
            });
        }

        /// <summary>
        /// Renders a select over ComBoboxType items. ItemText shows each item's Name and ItemValue
        /// uses its Id. The bound value is therefore an Id, of type int?, not the item itself.
        /// </summary>
        private void RenderSelect(RenderTreeBuilder builder, int sequence, IList<ComBoboxType> items, string label,
            int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            RenderColumn(builder, sequence, column =>
            {
                column.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                column.AddComponentParameter(1, "Items", items);
                column.AddComponentParameter(2, "Label", label);
                column.AddComponentParameter(3, "ItemText", new Func<ComBoboxType, string>(r => r.Name));
                column.AddComponentParameter(4, "Outlined", true);
                column.AddComponentParameter(5, "Style", FieldStyle);
                column.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                column.AddComponentParameter(7, "Value", value);
                // The callback is created with this page as receiver. After setValue writes to
                // Model, the event is dispatched through the page, which lets it refresh with the
                // new value.
                column.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, setValue));
                // ValueExpression identifies the bound Model property for the select, as the
                // generated binding code would.
                column.AddComponentParameter(9, "ValueExpression", valueExpression);
                column.CloseComponent();
            });
        }

        /// <summary>
        /// Same value, callback and expression pattern as RenderSelect, here for a bool checkbox
        /// with the narrow CheckboxStyle.
        /// </summary>
        private void RenderCheckbox(RenderTreeBuilder builder, int sequence, bool value, Action<bool> setValue,
            Expression<Func<bool>> valueExpression)
        {
            RenderColumn(builder, sequence, column =>
            {
                column.OpenComponent<MxCheckbox<bool>>(0);
                column.AddComponentParameter(1, "Style", CheckboxStyle);
                column.AddComponentParameter(2, "Value", value);
                column.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create(this, setValue));
                column.AddComponentParameter(4, "ValueExpression", valueExpression);
                column.CloseComponent();
            });
        }

        /// <summary>
        /// Renders a dense single-line text box. onInput takes no argument, so its
        /// EventCallback&lt;string&gt; drops the typed text and just runs the handler. The text
        /// itself reaches Model only through setValue.
        /// </summary>
        private void RenderInput(RenderTreeBuilder builder, int sequence, Func<Task> onInput, string value,
            Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            RenderColumn(builder, sequence, column =>
            {
                column.OpenComponent<MxInput<string>>(0);
                column.AddComponentParameter(1, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
                // The label is left empty because the label column beside the input already names
                // it.
                column.AddComponentParameter(2, "Label", "");
                column.AddComponentParameter(3, "Dense", true);
                column.AddComponentParameter(4, "SingleLine", true);
                column.AddComponentParameter(5, "Outlined", true);
                column.AddComponentParameter(6, "Style", FieldStyle);
                column.AddComponentParameter(7, "Value", value);
                column.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, setValue));
                column.AddComponentParameter(9, "ValueExpression", valueExpression);
                column.CloseComponent();
            });
        }
    }
}
