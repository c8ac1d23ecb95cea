/*
 * Builds the HA1UV device settings page in code rather than markup, and binds each control to a
 * property of Model. BuildRenderTree writes a container of twenty-one rows. Small local helpers
 * turn each setting into a right-aligned label and a field: a password box, an autocomplete list
 * or a checkbox. Each field writes back through a setter lambda, and the callback's receiver is
 * the component itself, so the page re-renders after every change. The final row's button calls
 * SaveConfig. The password visibility flags, option lists, Rules, PwdVer and the zone change
 * handlers are shared with the other part of this partial class.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using System.Linq.Expressions;

namespace ZentaRo.Pages.HA1UV
{
    [Route("/HA1UV/Settings")]
    public partial class Settings : ProComponentBase
    {
        /// <summary>
        /// The whole tree is built on every render, so each field's Type, icon and Value reflect
        /// the component's state at that moment. Helpers wrap their output in regions so they can
        /// number frames from zero each time they are called.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Flex-end pushes the label text to the right edge of its column, next to the field it
            // names.
            const string LabelStyle = "justify-content: flex-end;";
            // Same right alignment as LabelStyle, plus nowrap so the long password labels stay on
            // one line.
            const string PasswordLabelStyle = "justify-content: flex-end;white-space:nowrap";
            // Equal min and max widths fix every text field and autocomplete at 150px, so the
            // columns line up from row to row.
            const string FieldStyle = "max-width:150px;min-width:150px;";
            // Overflow visible stops the subheader from clipping a checkbox or button that is
            // taller than the subheader line.
            const string CheckboxStyle = "overflow:visible";

            // Used where an item's Name is shown after passing through T. plainName, below, shows
            // Name unchanged; it is used for CallTone, FreStep and both Vox lists.
            Func<ComBoboxType, string> translatedName = r => T(r.Name);
            Func<ComBoboxType, string> plainName = r => r.Name;
            // Every autocomplete in this file binds the item's nullable Id as its value, so Model
            // holds ids rather than items.
            Func<ComBoboxType, int?> comboId = r => r.Id;

            builder.OpenComponent<MxContainer>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
            {
                // Each row is a separate region number within the container's child content. Each
                // setting inside a row is region 0 or 1, so the same helper can be called twice
                // per row without clashing sequence numbers.
                Row(content, 0, row =>
                {
                    // show1 is both read and flipped here. The toggle changes the field, and the
                    // re-render that follows rebuilds the box with the other Type and icon.
                    PasswordSetting(row, 0, "Pwd_FreqReadAndWrite", show1, () => show1 = !show1,
                        Model.Password_ReadFrequency, v => Model.Password_ReadFrequency = v, () => Model.Password_ReadFrequency);
                    PasswordSetting(row, 1, "Pwd_PowerOn", show3, () => show3 = !show3,
                        Model.Password_StartFrequency, v => Model.Password_StartFrequency = v, () => Model.Password_StartFrequency);
                });

                Row(content, 1, row =>
                {
                    // Each select row passes a value, a setter and a getter expression for the
                    // same Model property. Together these do what two-way binding does in markup.
                    SelectSetting(row, 0, "MIC", MICList, translatedName, comboId,
                        Model.MIC, v => Model.MIC = v, () => Model.MIC);
                    SelectSetting(row, 1, "StunMode", StunModeList, translatedName, comboId,
                        Model.StunMode, v => Model.StunMode = v, () => Model.StunMode);
                });

                Row(content, 2, row =>
                {
                    SelectSetting(row, 0, "CallTone", CallToneList, plainName, comboId,
                        Model.CallTone, v => Model.CallTone = v, () => Model.CallTone);
                    SelectSetting(row, 1, "FreStep", FreStepList, plainName, comboId,
                        Model.FreStep, v => Model.FreStep = v, () => Model.FreStep);
                });

                Row(content, 3, row =>
                {
                    SelectSetting(row, 0, "BatteryMode", BatteryModeList, translatedName, comboId,
                        Model.BatteryMode, v => Model.BatteryMode = v, () => Model.BatteryMode);
                    SelectSetting(row, 1, "BatteryDelayTime", BatteryDelayTimeList, translatedName, comboId,
                        Model.BatteryDelayTime, v => Model.BatteryDelayTime = v, () => Model.BatteryDelayTime);
                });

                Row(content, 4, row =>
                {
                    SelectSetting(row, 0, "BacklightBrightness", BacklightBrightnessList, translatedName, comboId,
                        Model.BacklightBrightness, v => Model.BacklightBrightness = v, () => Model.BacklightBrightness);
                    SelectSetting(row, 1, "BacklightTime", BacklightTimeList, translatedName, comboId,
                        Model.BacklightTime, v => Model.BacklightTime = v, () => Model.BacklightTime);
                });

                Row(content, 5, row =>
                {
                    SelectSetting(row, 0, "Threshold_Vox", Threshold_VoxList, plainName, comboId,
                        Model.Vox_Threshold, v => Model.Vox_Threshold = v, () => Model.Vox_Threshold);
                    SelectSetting(row, 1, "DelayTime_Vox", DelayTime_VoxList, plainName, comboId,
                        Model.Vox_DelayTime, v => Model.Vox_DelayTime = v, () => Model.Vox_DelayTime);
                });

                Row(content, 6, row =>
                {
                    SelectSetting(row, 0, "MenuExitDelayTime", MenuExitDelayTimeList, translatedName, comboId,
                        Model.MenuExitDelayTime, v => Model.MenuExitDelayTime = v, () => Model.MenuExitDelayTime);
                    SelectSetting(row, 1, "NOAAChannel", NOAAList, translatedName, comboId,
                        Model.NOAAChannel, v => Model.NOAAChannel = v, () => Model.NOAAChannel);
                });

                Row(content, 7, row =>
                {
                    SelectSetting(row, 0, "ChannelDisplay", ChannelDisplayList, translatedName, comboId,
                        Model.ChannelDisplay, v => Model.ChannelDisplay = v, () => Model.ChannelDisplay);
                    SelectSetting(row, 1, "BandSelection", BandSelectionList, translatedName, comboId,
                        Model.BandSelection, v => Model.BandSelection = v, () => Model.BandSelection);
                });

                Row(content, 8, row =>
                {
                    // Both bands share ChannelTypeList, and rows 9 and 10 share lists the same
                    // way. Only the selected value differs between A and B.
                    SelectSetting(row, 0, "BandA_ChannelType", ChannelTypeList, translatedName, comboId,
                        Model.BandA_ChannelType, v => Model.BandA_ChannelType = v, () => Model.BandA_ChannelType);
                    SelectSetting(row, 1, "BandB_ChannelType", ChannelTypeList, translatedName, comboId,
                        Model.BandB_ChannelType, v => Model.BandB_ChannelType = v, () => Model.BandB_ChannelType);
                });

                Row(content, 9, row =>
                {
                    SelectSetting(row, 0, "BandA_PowerOn", PowerOnList, translatedName, comboId,
                        Model.BandA_PowerOn, v => Model.BandA_PowerOn = v, () => Model.BandA_PowerOn);
                    SelectSetting(row, 1, "BandB_PowerOn", PowerOnList, translatedName, comboId,
                        Model.BandB_PowerOn, v => Model.BandB_PowerOn = v, () => Model.BandB_PowerOn);
                });

                Row(content, 10, row =>
                {
                    // The zone selectors are the only fields given an onChange handler, so picking
                    // a zone runs SpecifyZoneAOnChange or SpecifyZoneBOnChange as well as the
                    // model setter.
                    SelectSetting(row, 0, "BandA_SpecifyZone", SpecifyZoneList, r => T(r.Name), r => r.Id,
                        Model.BandA_SpecifyZone, v => Model.BandA_SpecifyZone = v, () => Model.BandA_SpecifyZone,
                        SpecifyZoneAOnChange);
                    SelectSetting(row, 1, "BandB_SpecifyZone", SpecifyZoneList, r => T(r.Name), r => r.Id,
                        Model.BandB_SpecifyZone, v => Model.BandB_SpecifyZone = v, () => Model.BandB_SpecifyZone,
                        SpecifyZoneBOnChange);
                });

                Row(content, 11, row =>
                {
                    // Band A and band B each read their own channel list, SpecifyChannelAList and
                    // SpecifyChannelBList, unlike the shared lists in the rows above.
                    SelectSetting(row, 0, "BandA_SpecifyChannel", SpecifyChannelAList, translatedName, comboId,
                        Model.BandA_SpecifyChannel, v => Model.BandA_SpecifyChannel = v, () => Model.BandA_SpecifyChannel);
                    SelectSetting(row, 1, "BandB_SpecifyChannel", SpecifyChannelBList, translatedName, comboId,
                        Model.BandB_SpecifyChannel, v => Model.BandB_SpecifyChannel = v, () => Model.BandB_SpecifyChannel);
                });

                Row(content, 12, row =>
                {
                    // The TK short and long presses and the SK1/SK2 short presses all offer
                    // SkList1. The SK1 and SK2 long presses offer SkList2.
                    SelectSetting(row, 0, "ShortPress_TK", SkList1, translatedName, comboId,
                        Model.ShortPress_TK, v => Model.ShortPress_TK = v, () => Model.ShortPress_TK);
                    SelectSetting(row, 1, "LongPress_TK", SkList1, translatedName, comboId,
                        Model.LongPress_TK, v => Model.LongPress_TK = v, () => Model.LongPress_TK);
                });

                Row(content, 13, row =>
                {
                    SelectSetting(row, 0, "ShortPress_SK1", SkList1, translatedName, comboId,
                        Model.ShortPress_SK1, v => Model.ShortPress_SK1 = v, () => Model.ShortPress_SK1);
                    SelectSetting(row, 1, "LongPress_SK1", SkList2, translatedName, comboId,
                        Model.LongPress_SK1, v => Model.LongPress_SK1 = v, () => Model.LongPress_SK1);
                });

                Row(content, 14, row =>
                {
                    SelectSetting(row, 0, "ShortPress_SK2", SkList1, translatedName, comboId,
                        Model.ShortPress_SK2, v => Model.ShortPress_SK2 = v, () => Model.ShortPress_SK2);
                    SelectSetting(row, 1, "LongPress_SK2", SkList2, translatedName, comboId,
                        Model.LongPress_SK2, v => Model.LongPress_SK2 = v, () => Model.LongPress_SK2);
                });

                Row(content, 15, row =>
                {
                    // Only one setting sits in this row, which leaves its right half empty. Row 19
                    // is laid out the same way.
                    SelectSetting(row, 0, "KeyLockMode", KeyLockModeList, translatedName, comboId,
                        Model.KeyLockMode, v => Model.KeyLockMode = v, () => Model.KeyLockMode);
                });

                Row(content, 16, row =>
                {
                    // Checkboxes are bound with the same value, setter and expression trio as the
                    // selects. Here TValue is inferred from the Model property's type.
                    CheckboxSetting(row, 0, "IsTouchTone",
                        Model.IsTouchTone, v => Model.IsTouchTone = v, () => Model.IsTouchTone);
                    CheckboxSetting(row, 1, "IsVoicePrompts",
                        Model.IsVoicePrompts, v => Model.IsVoicePrompts = v, () => Model.IsVoicePrompts);
                });

                Row(content, 17, row =>
                {
                    CheckboxSetting(row, 0, "IsRogerBeep",
                        Model.IsRogerBeep, v => Model.IsRogerBeep = v, () => Model.IsRogerBeep);
                    CheckboxSetting(row, 1, "IsTransmissionEndTone",
                        Model.IsTransmissionEndTone, v => Model.IsTransmissionEndTone = v, () => Model.IsTransmissionEndTone);
                });

                Row(content, 18, row =>
                {
                    CheckboxSetting(row, 0, "IsChannelKnobLock",
                        Model.IsChannelKnobLock, v => Model.IsChannelKnobLock = v, () => Model.IsChannelKnobLock);
                    CheckboxSetting(row, 1, "IsSideKeyLock",
                        Model.IsSideKeyLock, v => Model.IsSideKeyLock = v, () => Model.IsSideKeyLock);
                });

                Row(content, 19, row =>
                {
                    CheckboxSetting(row, 0, "IsPanelLock",
                        Model.IsPanelLock, v => Model.IsPanelLock = v, () => Model.IsPanelLock);
                });

                Row(content, 20, row =>
                {
                    // An empty Md 6 column fills the left half, so the Save button sits under the
                    // right-hand settings.
                    row.OpenComponent<MxCol>(0);
                    row.AddComponentParameter(1, "Md", (StringNumber)6);
                    row.CloseComponent();

                    row.OpenComponent<MxCol>(2);
                    row.AddComponentParameter(3, "Md", (StringNumber)6);
                    // The button sits inside a subheader with CheckboxStyle, so it lines up
                    // vertically with the checkboxes above it.
                    row.AddAttribute(4, "ChildContent", (RenderFragment)(cell => Subheader(cell, CheckboxStyle, button =>
                    {
                        button.OpenComponent<MxButton>(0);
                        button.AddComponentParameter(1, "Color", "primary");
                        // The lambda wraps SaveConfig so it matches the parameterless callback
                        // form. With the component as receiver, the page re-renders after it runs.
                        button.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { SaveConfig(); }));
                        button.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, T("Save"))));
                        button.CloseComponent();
                    })));
                    row.CloseComponent();
                });
            }));
            builder.CloseComponent();

            // Opens a region so every row can number its MxRow frames from 0, whatever the
            // caller's own sequence numbers are. Baseline alignment keeps label text and field
            // text on one line.
            void Row(RenderTreeBuilder b, int region, RenderFragment rowContent)
            {
                b.OpenRegion(region);
                b.OpenComponent<MxRow>(0);
                b.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                b.AddAttribute(2, "ChildContent", rowContent);
                b.CloseComponent();
                b.CloseRegion();
            }

            // Md 3 and Sm 6 give each label or field a quarter of the row on medium screens and a
            // half on small ones. So a two-setting row shows four columns on medium screens and
            // wraps to two per line on small ones.
            void Column(RenderTreeBuilder b, int region, RenderFragment cellContent)
            {
                b.OpenRegion(region);
                b.OpenComponent<MxCol>(0);
                b.AddComponentParameter(1, "Md", (StringNumber)3);
                b.AddComponentParameter(2, "Sm", (StringNumber)6);
                b.AddAttribute(3, "ChildContent", cellContent);
                b.CloseComponent();
                b.CloseRegion();
            }

            // Uses no region. Each call builds the only subheader inside the child content it is
            // given.
            void Subheader(RenderTreeBuilder b, string style, RenderFragment subheaderContent)
            {
                b.OpenComponent<MxSubheader>(0);
                b.AddComponentParameter(1, "Style", style);
                b.AddAttribute(2, "ChildContent", subheaderContent);
                b.CloseComponent();
            }

            // Wraps the text from T(key) in a subheader inside a column, so every label takes the
            // same width as its field.
            void Label(RenderTreeBuilder b, int region, string key, string style) =>
                Column(b, region, cell => Subheader(cell, style, text => text.AddContent(0, T(key))));

            // visible selects both the input Type and the eye icon. toggle runs when the appended
            // icon is clicked. Every password field passes input through PwdVer and checks it
            // against the shared Rules.
            void PasswordSetting(RenderTreeBuilder b, int region, string key, bool visible, Action toggle,
                string value, Action<string> setValue, Expression<Func<string>> valueExpression)
            {
                b.OpenRegion(region);
                Label(b, 0, key, PasswordLabelStyle);
                Column(b, 1, cell =>
                {
                    cell.OpenComponent<MxTextField<string>>(0);
                    cell.AddComponentParameter(1, "Type", visible ? "text" : "password");
                    // The label is blank because the key's text is already shown by the separate
                    // label column to the left.
                    cell.AddComponentParameter(2, "Label", "");
                    cell.AddComponentParameter(3, "Rules", Rules);
                    cell.AddComponentParameter(4, "Dense", true);
                    cell.AddComponentParameter(5, "SingleLine", true);
                    cell.AddComponentParameter(6, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, toggle));
                    cell.AddComponentParameter(7, "OnInput", EventCallback.Factory.Create<string>(this, PwdVer));
                    cell.AddComponentParameter(8, "AppendIcon", visible ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                    cell.AddComponentParameter(9, "Outlined", true);
                    cell.AddComponentParameter(10, "Style", FieldStyle);
                    // value is captured when the tree is built. New input reaches Model only
                    // through setValue, and the field shows it after the next render.
                    cell.AddComponentParameter(11, "Value", value);
                    cell.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                    cell.AddComponentParameter(13, "ValueExpression", valueExpression);
                    cell.CloseComponent();
                });
                b.CloseRegion();
            }

            // TItem is the list's item type. itemText and itemValue pull the shown text and the
            // bound int? out of each item. onChange is optional and defaults to null.
            void SelectSetting<TItem>(RenderTreeBuilder b, int region, string key, IList<TItem> items,
                Func<TItem, string> itemText, Func<TItem, int?> itemValue,
                int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression, Action? onChange = null)
            {
                b.OpenRegion(region);
                Label(b, 0, key, LabelStyle);
                Column(b, 1, cell =>
                {
                    cell.OpenComponent<MxAutocomplete<TItem, int?, int?>>(0);
                    cell.AddComponentParameter(1, "Items", items);
                    // Sequence number 2 is skipped when there is no handler. Gaps in sequence
                    // numbers are allowed, so the remaining frames keep stable numbers.
                    if (onChange is not null)
                        cell.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<int?>(this, onChange));
                    // Unlike the password field, the autocomplete also shows the text from T(key)
                    // as its own outlined label, so the name appears both in the label column and
                    // in the field.
                    cell.AddComponentParameter(3, "Label", T(key));
                    cell.AddComponentParameter(4, "ItemText", itemText);
                    cell.AddComponentParameter(5, "Outlined", true);
                    cell.AddComponentParameter(6, "Style", FieldStyle);
                    cell.AddComponentParameter(7, "ItemValue", itemValue);
                    cell.AddComponentParameter(8, "Value", value);
                    cell.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                    cell.AddComponentParameter(10, "ValueExpression", valueExpression);
                    cell.CloseComponent();
                });
                b.CloseRegion();
            }

            // TValue is whatever type the bound Model property has. The checkbox is wrapped in a
            // subheader with CheckboxStyle so it sits on the same baseline as the labels.
            void CheckboxSetting<TValue>(RenderTreeBuilder b, int region, string key,
                TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
            {
                b.OpenRegion(region);
                Label(b, 0, key, LabelStyle);
                Column(b, 1, cell => Subheader(cell, CheckboxStyle, box =>
                {
                    box.OpenComponent<MxCheckbox<TValue>>(0);
                    box.AddComponentParameter(1, "Value", value);
                    box.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
                    box.AddComponentParameter(3, "ValueExpression", valueExpression);
                    box.CloseComponent();
                }));
                b.CloseRegion();
            }
        }
    }
}
