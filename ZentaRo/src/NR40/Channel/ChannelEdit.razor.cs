/*
 * Builds the channel edit dialog entirely in C#: an outer row holds one modal, and the modal holds
 * four cards whose bodies are rows of label and field column pairs. Each section builder calls
 * small helpers for rows, columns, labels, inputs, checkboxes and pickers. Every field helper ends
 * in AddBinding, which passes the current Model value down and writes edits back through a setter
 * lambda. Enabled and visible state is recomputed from Model on each render, so a handler that
 * changes Model reshapes the form on the next render. That state mostly depends on whether
 * Model.RxFrequency has a value, and also on ChType and on toggles such as Encrypt and
 * IsScrambler.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using System.ComponentModel.DataAnnotations;

namespace ZentaRo.Pages.NR40.Channel
{
    public partial class ChannelEdit : ProComponentBase
    {
        /// <summary>
        /// Fills the tree by hand: an MxRow whose child fragment opens one MxModal, and the modal's
        /// child fragment adds the four cards in a fixed order (basic, common, analog, digital).
        /// Each nested lambda writes only through the builder it is handed. All sequence numbers
        /// are literals, so each call site emits the same numbers on every render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxModal>(2);
                row.AddComponentParameter(3, "Title", T("ChannelEdit"));
                row.AddComponentParameter(4, "Persistent", true);
                // OnSave and OnCancel are wrapped as EventCallback<ModalActionEventArgs> with this
                // component as receiver, so the modal's buttons run this component's handlers.
                row.AddComponentParameter(5, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSave));
                row.AddComponentParameter(6, "CancelText", T("Cancel"));
                row.AddComponentParameter(7, "SaveText", T("OK"));
                row.AddComponentParameter(8, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancel));
                row.AddComponentParameter(9, "MaxWidth", (StringNumber)1000);
                // Value and ValueChanged together form a manual two-way binding on dialog. When
                // the modal changes its own open state, the lambda writes it back, so dialog stays
                // in step with what is shown.
                row.AddComponentParameter(10, "Value", dialog);
                row.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dialog = value));
                row.AddAttribute(12, "ChildContent", (RenderFragment)(modal =>
                {
                    // Basic and common cards pass null for show, so AddCard leaves the Show
                    // parameter out and MxCard keeps its own setting.
                    AddCard(modal, "BasicInformation", null, BuildBasicSection);
                    AddCard(modal, "Common", null, BuildCommonSection);
                    // The Show flags are recomputed from ChType on each render. ChType 0 shows
                    // analog and hides digital, and ChType 1 does the reverse. Any other number,
                    // or null, shows both, because null != 1 and null != 0 are both true.
                    AddCard(modal, "AnalogSection", Model.ChType != 1, BuildAnalogSection);
                    AddCard(modal, "DigitalSection", Model.ChType != 0, BuildDigitalSection);
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The channel number is always passed disabled true, so it can only be displayed. The
        /// channel name becomes editable once Model.RxFrequency has a value; its typing and blur
        /// events go to ValidateAlias and AliasOnBlur.
        /// </summary>
        private void BuildBasicSection(RenderTreeBuilder builder)
        {
            AddRow(builder, row =>
            {
                AddLabel(row, "ChannelNumber");
                AddCol(row, 3, col => AddInput(col, "string", true,
                    Model.ShowChNum, v => Model.ShowChNum = v, () => Model.ShowChNum));
                AddLabel(row, "ChannelName");
                AddCol(row, 3, col => AddInput(col, "text", !Model.RxFrequency.HasValue,
                    Model.ChName, v => Model.ChName = v, () => Model.ChName,
                    onInput: () => ValidateAlias(), onBlur: () => AliasOnBlur()));
            });
        }

        /// <summary>
        /// Every field in this section except the receive frequency is disabled while
        /// Model.RxFrequency has no value, so this whole section stays locked until that value is
        /// set.
        /// </summary>
        private void BuildCommonSection(RenderTreeBuilder builder)
        {
            AddRow(builder, row =>
            {
                AddLabel(row, "ReciverFre");
                // The receive-frequency input is the only field here passed disabled false.
                // RxNumOnIput runs on each keystroke and ValidateRxNum runs on blur.
                AddCol(row, 3, col => AddInput(col, "number", false,
                    Model.RxFrequencyStr, v => Model.RxFrequencyStr = v, () => Model.RxFrequencyStr,
                    onInput: () => RxNumOnIput(), onBlur: () => ValidateRxNum()));
                AddLabel(row, "LaunchFre");
                AddCol(row, 3, col => AddInput(col, "number", !Model.RxFrequency.HasValue,
                    Model.TxFrequencyStr, v => Model.TxFrequencyStr = v, () => Model.TxFrequencyStr,
                    onInput: () => TxNumOnIput(), onBlur: () => ValidateTxNum()));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "ADJFreq.[Hz]");
                // AdjFrequency is bound directly with only a blur handler. Its range is not
                // limited through NumberRange.
                AddCol(row, 3, col => AddInput(col, "number", !Model.RxFrequency.HasValue,
                    Model.AdjFrequency, v => Model.AdjFrequency = v, () => Model.AdjFrequency,
                    onBlur: AdjFrequencyOnBlur));
                AddLabel(row, "信道类型");
                // The channel type select drives the rest of the form. After ChTypeOnChange runs,
                // the next render re-evaluates the card Show flags and the bandwidth and contact
                // locks from the new ChType.
                AddCol(row, 3, col => AddSelect(col, ChTypeList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.ChType, v => Model.ChType = v, () => Model.ChType,
                    onChange: ChTypeOnChange));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "LaunchPower");
                AddCol(row, 3, col => AddSelect(col, PowerList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.Power, v => Model.Power = v, () => Model.Power));
                AddLabel(row, "BandWidth");
                // Bandwidth is locked both when there is no receive frequency and when ChType is 1
                // or more. For example, ChType 0 with a frequency set is editable, while ChType 1
                // or 2 is locked. A null ChType gives null >= 1 == false, so then only the
                // frequency decides.
                AddCol(row, 3, col => AddSelect(col, BandWidths, x => x.Name, x => x.Id,
                    !Model.RxFrequency.HasValue || Model.ChType >= 1,
                    Model.BandWidth, v => Model.BandWidth = v, () => Model.BandWidth));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "LaunchPermission");
                AddCol(row, 3, col => AddSelect(col, BusyLockList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.BusyLock, v => Model.BusyLock = v, () => Model.BusyLock));
                AddLabel(row, "ScanList");
                AddCol(row, 3, col => AddAutocomplete(col, ScanList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.ScanList, v => Model.ScanList = v, () => Model.ScanList));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "TXTimeoutTime");
                AddCol(row, 3, col => AddAutocomplete(col, TXTimeoutTimeList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.TxTimeoutTime, v => Model.TxTimeoutTime = v, () => Model.TxTimeoutTime));
                AddLabel(row, "TOTPreAlertTime");
                // NumberRange(0, 10) limits the pre-alert time to 0..10 in steps of 1. The rekey
                // and reset fields below use 0..30 and 0..255 and also run blur handlers.
                AddCol(row, 3, col => AddInput(col, "number", !Model.RxFrequency.HasValue,
                    Model.TOTPreAlertTime, v => Model.TOTPreAlertTime = v, () => Model.TOTPreAlertTime,
                    numberProps: NumberRange(0, 10)));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "TOTRekeyTime");
                AddCol(row, 3, col => AddInput(col, "number", !Model.RxFrequency.HasValue,
                    Model.TOTRekeyTime, v => Model.TOTRekeyTime = v, () => Model.TOTRekeyTime,
                    onBlur: TOTRekeyTimeOnBlur, numberProps: NumberRange(0, 30)));
                AddLabel(row, "TOTResetTime");
                AddCol(row, 3, col => AddInput(col, "number", !Model.RxFrequency.HasValue,
                    Model.TOTResetTime, v => Model.TOTResetTime = v, () => Model.TOTResetTime,
                    onBlur: TOTResetTimeOnBlur, numberProps: NumberRange(0, 255)));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "EmergencySystem");
                AddCol(row, 3, col => AddAutocomplete(col, AnaAlarmSysList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.EmergencySystem, v => Model.EmergencySystem = v, () => Model.EmergencySystem));
                AddLabel(row, "EmergencyCallIndication");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.EmergencyCallIndication, v => Model.EmergencyCallIndication = v, () => Model.EmergencyCallIndication));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "EmergencyAlarmIndication");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.EmergencyAlarmIndication, v => Model.EmergencyAlarmIndication = v, () => Model.EmergencyAlarmIndication));
                AddLabel(row, "EmergencyAlarmAck");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.EmergencyAlarmAck, v => Model.EmergencyAlarmAck = v, () => Model.EmergencyAlarmAck));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "RXOnly");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.TxProhibit, v => Model.TxProhibit = v, () => Model.TxProhibit));
                AddLabel(row, "Talkaround");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.TalkAround, v => Model.TalkAround = v, () => Model.TalkAround,
                    onChange: TalkAroundOnChange));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "ReverseFrequency");
                // The reverse-frequency checkbox uses the same TalkAroundOnChange handler as the
                // talkaround box, so toggling either one runs that handler.
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.Reverse, v => Model.Reverse = v, () => Model.Reverse,
                    onChange: TalkAroundOnChange));
                AddLabel(row, "LoneWorker");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.WorkAlone, v => Model.WorkAlone = v, () => Model.WorkAlone));
            });
        }

        /// <summary>
        /// Analog rows use a 3-wide label followed by two 4-wide columns, placing the tone-type
        /// select beside the tone picker instead of the usual label and field pairs.
        /// </summary>
        private void BuildAnalogSection(RenderTreeBuilder builder)
        {
            AddRow(builder, row =>
            {
                AddLabel(row, "CTCSS/DCS 解码");
                AddCol(row, 4, col => AddSelect(col, DecSubToneTypeList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.DecSubToneType, v => Model.DecSubToneType = v, () => Model.DecSubToneType,
                    onChange: DecSubToneTypeOnChange));
                // The decode tone picker is usable only when a receive frequency exists and
                // DecSubToneType holds a nonzero value. A type of 0 or null keeps it locked, and
                // DecSubToneTypeOnChange runs when the type changes.
                AddCol(row, 4, col => AddAutocomplete(col, DecSubTones, x => x.Name, x => x.Id,
                    !Model.RxFrequency.HasValue || !Model.DecSubToneType.HasValue || Model.DecSubToneType == 0,
                    Model.DecSubTone, v => Model.DecSubTone = v, () => Model.DecSubTone,
                    onChange: DecSubToneOnChange));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "CTCSS/DCS 编码");
                AddCol(row, 4, col => AddSelect(col, EncSubToneTypeList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.EncSubToneType, v => Model.EncSubToneType = v, () => Model.EncSubToneType,
                    onChange: EncSubToneTypeOnChange));
                // The encode tone picker follows the same rule with EncSubToneType. It also passes
                // a child fragment holding the text ">", which AddPicker forwards to the component
                // as ChildContent.
                AddCol(row, 4, col => AddAutocomplete(col, EncSubTones, x => x.Name, x => x.Id,
                    !Model.RxFrequency.HasValue || !Model.EncSubToneType.HasValue || Model.EncSubToneType == 0,
                    Model.EncSubTone, v => Model.EncSubTone = v, () => Model.EncSubTone,
                    onChange: EncSubToneOnChange,
                    childContent: content => content.AddContent(0, ">")));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "扰频开关");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.IsScrambler, v => Model.IsScrambler = v, () => Model.IsScrambler));
                AddLabel(row, "扰频");
                // The scrambler select is editable only while the IsScrambler checkbox is ticked
                // and a receive frequency exists. Re-rendering after the checkbox binding updates
                // Model applies the change.
                AddCol(row, 3, col => AddSelect(col, ScramblerList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue || !Model.IsScrambler,
                    Model.Scrambler, v => Model.Scrambler = v, () => Model.Scrambler));
            });
        }

        private void BuildDigitalSection(RenderTreeBuilder builder)
        {
            AddRow(builder, row =>
            {
                AddLabel(row, "TXContactName");
                // The TX contact picker is locked for ChType 0. For null ChType, null == 0 is
                // false, so it stays usable once a frequency is set; TXContactNameOnChange runs on
                // selection.
                AddCol(row, 3, col => AddAutocomplete(col, TXContactNameList, x => x.Name, x => x.Id,
                    !Model.RxFrequency.HasValue || Model.ChType == 0,
                    Model.TXContactName, v => Model.TXContactName = v, () => Model.TXContactName,
                    onChange: TXContactNameOnChange));
                AddLabel(row, "ColorCode");
                AddCol(row, 3, col => AddAutocomplete(col, ColorCodeList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.ColorCode, v => Model.ColorCode = v, () => Model.ColorCode));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "SlotOperation");
                AddCol(row, 3, col => AddSelect(col, SlotOperationList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.SlotOperation, v => Model.SlotOperation = v, () => Model.SlotOperation));
                AddLabel(row, "DMRMode");
                AddCol(row, 3, col => AddSelect(col, DMRModeList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.DMR_Mode, v => Model.DMR_Mode = v, () => Model.DMR_Mode));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "RadioChannelID");
                AddCol(row, 3, col => AddAutocomplete(col, RadioIDList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.RadioID, v => Model.RadioID = v, () => Model.RadioID));
                AddLabel(row, "RXGroupList");
                AddCol(row, 3, col => AddAutocomplete(col, RxGroupList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue,
                    Model.RxGroupList, v => Model.RxGroupList = v, () => Model.RxGroupList));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "Encrypt");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.Encrypt, v => Model.Encrypt = v, () => Model.Encrypt));
                AddLabel(row, "EncryptType");
                AddCol(row, 3, col => AddSelect(col, EncryptTypeList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue || !Model.Encrypt,
                    Model.EncryptType, v => Model.EncryptType = v, () => Model.EncryptType));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "BasicEncrptyKey");
                // The basic key input is enabled only when a frequency exists, Encrypt is ticked,
                // and EncryptType is 0 or null. With EncryptType 1 it locks. NumberRange limits it
                // to 1..65535.
                AddCol(row, 3, col => AddInput(col, "number",
                    !Model.RxFrequency.HasValue || !Model.Encrypt || (Model.EncryptType.HasValue && Model.EncryptType != 0),
                    Model.BaiscEncrypt, v => Model.BaiscEncrypt = v, () => Model.BaiscEncrypt,
                    numberProps: NumberRange(1, 65535)));
                AddLabel(row, "AdvancedEncryptKey");
                // The advanced key is locked only when EncryptType equals 0, so with Encrypt
                // ticked: type 0 gives only the basic key, type 1 gives only the advanced key, and
                // null leaves both enabled.
                AddCol(row, 3, col => AddAutocomplete(col, EncryptKeyList, x => T(x.Name), x => x.Id,
                    !Model.RxFrequency.HasValue || !Model.Encrypt || Model.EncryptType == 0,
                    Model.EncryptKey, v => Model.EncryptKey = v, () => Model.EncryptKey));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "CallConfirmed");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.CallAffirm, v => Model.CallAffirm = v, () => Model.CallAffirm));
                AddLabel(row, "Ranging");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.Ranging, v => Model.Ranging = v, () => Model.Ranging));
            });
            AddRow(builder, row =>
            {
                AddLabel(row, "SMSConfirmed");
                AddCol(row, 3, col => AddCheckbox(col, !Model.RxFrequency.HasValue,
                    Model.MessageAffirm, v => Model.MessageAffirm = v, () => Model.MessageAffirm));
            });
            // Passing null makes AddRow emit an MxRow with no ChildContent, the last element of
            // the digital section.
            AddRow(builder, null);
        }

        /// <summary>
        /// Wraps a section in an MxCard with zero elevation. The translated title goes into
        /// MxCardActions and the section body into MxCardText. A null show skips the Show parameter
        /// instead of passing null.
        /// </summary>
        private void AddCard(RenderTreeBuilder builder, string titleKey, bool? show, RenderFragment content)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            if (show.HasValue)
            {
                builder.AddComponentParameter(2, "Show", show);
            }
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(4);
                card.AddAttribute(5, "ChildContent", (RenderFragment)(actions => actions.AddContent(6, T(titleKey))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(7);
                card.AddAttribute(8, "ChildContent", content);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens an MxRow and attaches content only when it is non-null, so a null fragment yields
        /// an empty row.
        /// </summary>
        private static void AddRow(RenderTreeBuilder builder, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(0);
            if (content != null)
            {
                builder.AddAttribute(1, "ChildContent", content);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Every column gets the caller's Md width but a fixed Sm of 6. In the common and digital
        /// sections, four 3-wide columns of label and field pairs fill a row at Md.
        /// </summary>
        private static void AddCol(RenderTreeBuilder builder, int md, RenderFragment content)
        {
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)6);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Labels are 3-wide columns holding an MxSubheader, right-aligned and kept on one line,
        /// with text translated from the key. Field helpers pass an empty Label because the visible
        /// text lives here.
        /// </summary>
        private void AddLabel(RenderTreeBuilder builder, string key)
        {
            AddCol(builder, 3, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(3, T(key))));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// Optional callbacks and number limits are added only when supplied, so absent ones are
        /// not passed at all. Disabled takes 10, and the binding fills sequences 11 to 13.
        /// </summary>
        private void AddInput<TValue>(RenderTreeBuilder builder, string type, bool disabled,
            TValue value, Action<TValue> setter, Expression<Func<TValue>> expression,
            Action onInput = null, Action onBlur = null, Action<TextFieldNumberProperty> numberProps = null)
        {
            builder.OpenComponent<MxInput<TValue>>(0);
            builder.AddComponentParameter(1, "Type", type);
            if (onInput != null)
            {
                // The parameterless onInput is wrapped as EventCallback<string>, so the typed text
                // is not handed to the handler. The same applies to onBlur and its FocusEventArgs
                // below.
                builder.AddComponentParameter(2, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
            }
            if (onBlur != null)
            {
                builder.AddComponentParameter(3, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
            }
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "Dense", true);
            builder.AddComponentParameter(6, "SingleLine", true);
            builder.AddComponentParameter(7, "Outlined", true);
            builder.AddComponentParameter(8, "Style", "max-width:200px;min-width:200px;");
            if (numberProps != null)
            {
                builder.AddComponentParameter(9, "NumberProps", numberProps);
            }
            builder.AddComponentParameter(10, "Disabled", disabled);
            AddBinding(builder, 11, value, setter, expression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders a fixed 24-pixel MxCheckbox&lt;bool&gt;. An optional change handler is wrapped
        /// as EventCallback&lt;bool&gt; and receives no argument. The binding uses sequences 4 to
        /// 6.
        /// </summary>
        private void AddCheckbox(RenderTreeBuilder builder, bool disabled,
            bool value, Action<bool> setter, Expression<Func<bool>> expression, Action onChange = null)
        {
            builder.OpenComponent<MxCheckbox<bool>>(0);
            builder.AddComponentParameter(1, "Style", "min-width: 24px; width: 24px;");
            if (onChange != null)
            {
                builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, onChange));
            }
            builder.AddComponentParameter(3, "Disabled", disabled);
            AddBinding(builder, 4, value, setter, expression);
            builder.CloseComponent();
        }

        /// <summary>
        /// AddSelect and AddAutocomplete differ only in the flag they pass to AddPicker. Items are
        /// always bound by a nullable int value.
        /// </summary>
        private void AddSelect<TItem>(RenderTreeBuilder builder, IList<TItem> items,
            Func<TItem, string> itemText, Func<TItem, int?> itemValue, bool disabled,
            int? value, Action<int?> setter, Expression<Func<int?>> expression,
            Action onChange = null, RenderFragment childContent = null)
        {
            AddPicker(builder, false, items, itemText, itemValue, disabled, value, setter, expression, onChange, childContent);
        }

        private void AddAutocomplete<TItem>(RenderTreeBuilder builder, IList<TItem> items,
            Func<TItem, string> itemText, Func<TItem, int?> itemValue, bool disabled,
            int? value, Action<int?> setter, Expression<Func<int?>> expression,
            Action onChange = null, RenderFragment childContent = null)
        {
            AddPicker(builder, true, items, itemText, itemValue, disabled, value, setter, expression, onChange, childContent);
        }

        /// <summary>
        /// Shared body for both picker kinds. It opens MxAutocomplete or MxSelect with TItem items
        /// and int? values, and sets layout, text and value selectors, an optional change handler,
        /// the disabled flag, the binding and optional child content.
        /// </summary>
        private void AddPicker<TItem>(RenderTreeBuilder builder, bool autocomplete, IList<TItem> items,
            Func<TItem, string> itemText, Func<TItem, int?> itemValue, bool disabled,
            int? value, Action<int?> setter, Expression<Func<int?>> expression,
            Action onChange, RenderFragment childContent)
        {
            // The two component types open at different sequence numbers, 0 for autocomplete and 1
            // for select, while the parameters after them share numbers 2 onward.
            if (autocomplete)
            {
                builder.OpenComponent<MxAutocomplete<TItem, int?, int?>>(0);
            }
            else
            {
                builder.OpenComponent<MxSelect<TItem, int?, int?>>(1);
            }
            builder.AddComponentParameter(2, "Items", items);
            builder.AddComponentParameter(3, "Outlined", true);
            builder.AddComponentParameter(4, "Style", "max-width:200px;min-width:150px;");
            builder.AddComponentParameter(5, "Label", "");
            builder.AddComponentParameter(6, "ItemText", itemText);
            builder.AddComponentParameter(7, "ItemValue", itemValue);
            if (onChange != null)
            {
                builder.AddComponentParameter(8, "OnChange", EventCallback.Factory.Create<int?>(this, onChange));
            }
            builder.AddComponentParameter(9, "Disabled", disabled);
            // The binding takes sequences 10 to 12, so ChildContent uses 13 to avoid colliding
            // with them.
            AddBinding(builder, 10, value, setter, expression);
            if (childContent != null)
            {
                builder.AddAttribute(13, "ChildContent", childContent);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds the three parameters behind a two-way bind: the current value, a ValueChanged
        /// callback that runs the setter with this component as receiver, and the ValueExpression
        /// naming the bound property. Callers must keep sequence through sequence + 2 free.
        /// </summary>
        private void AddBinding<TValue>(RenderTreeBuilder builder, int sequence,
            TValue value, Action<TValue> setter, Expression<Func<TValue>> expression)
        {
            builder.AddComponentParameter(sequence, "Value", value);
            builder.AddComponentParameter(sequence + 1, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setter));
            builder.AddComponentParameter(sequence + 2, "ValueExpression", expression);
        }

        /// <summary>
        /// Returns a closure that MxInput receives as NumberProps. For example, NumberRange(1,
        /// 65535) sets Min 1, Step 1 and Max 65535 on the property object it is given.
        /// </summary>
        private static Action<TextFieldNumberProperty> NumberRange(int min, int max) => prop =>
        {
            prop.Min = min;
            prop.Step = 1;
            prop.Max = max;
        };
    }
}
