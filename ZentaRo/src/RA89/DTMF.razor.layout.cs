/*
 * Draws the DTMF page by hand through RenderTreeBuilder inside a card, and the DtmfMode route
 * value picks either the 16-row code table or the general settings form. The table reads and
 * writes through DtmfRow objects from Row(). Rows not in edit mode show plain text, the row being
 * edited shows a type select plus a code input, and row clicks go to OnClickRow. The settings form
 * is built from small helpers that wrap each label or field in a column and each group of columns
 * in a row. These helpers bind fields through getter and setter delegates, either to Model or to
 * the normalizing properties. Each helper opens its own region, so its sequence numbers can start
 * again at 0.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Mxl.Web.Components;
using ZentaRo.Components;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.RA89
{
    public partial class DTMF
    {
        private const string FieldStyle = "max-width:250px;min-width:150px;";
        private const string LabelStyle = "justify-content: flex-end;";

        /// <summary>
        /// Shared by every settings row, so labels and fields line up on their text baseline.
        /// </summary>
        private static readonly StringEnum<AlignTypes> RowAlign = AlignTypes.Baseline;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", Number(0));
            builder.AddComponentParameter(2, "Class", "ra89-dtmf");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddComponentParameter(1, "Style", "min-height:90%");
                card.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
                {
                    // Any value other than "2", including null on the plain /RA89/DTMF route,
                    // shows the code table; "2" shows the settings form instead.
                    if (DtmfMode != "2")
                    {
                        BuildCodeTable(content);
                    }
                    if (DtmfMode == "2")
                    {
                        BuildSettings(content);
                    }
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildCodeTable(RenderTreeBuilder builder)
        {
            // Region 0 here and region 1 in BuildSettings keep the sequence numbers of the two
            // layouts apart within the same parent.
            builder.OpenRegion(0);
            builder.OpenComponent<MsTable>(0);
            builder.AddComponentParameter(1, "FixedHeader", true);
            builder.AddComponentParameter(2, "Class", "cpstable1");
            builder.AddComponentParameter(3, "Style", "width:100%;");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(table =>
            {
                // Header cells use fixed widths for the index and type columns; the code column
                // takes the remaining width.
                table.OpenElement(0, "thead");
                table.OpenElement(1, "tr");
                table.OpenElement(2, "th");
                table.AddAttribute(3, "class", "text-center");
                table.AddAttribute(4, "style", "width:70px;");
                table.AddContent(5, T("Index"));
                table.CloseElement();
                table.OpenElement(6, "th");
                table.AddAttribute(7, "class", "text-center");
                table.AddAttribute(8, "style", "width:180px;");
                table.AddContent(9, T("信令类型"));
                table.CloseElement();
                table.OpenElement(10, "th");
                table.AddAttribute(11, "class", "text-center");
                table.AddContent(12, T("16101"));
                table.CloseElement();
                table.CloseElement();
                table.CloseElement();

                table.OpenElement(13, "tbody");
                // Always renders GroupCount rows and fetches each through Row, so a missing row is
                // created rather than indexed out of range.
                for (int i = 0; i < GroupCount; i++)
                {
                    // Per-iteration copy, used for the key and for the 1-based number shown.
                    int index = i;
                    DtmfRow row = Row(index);
                    table.OpenElement(14, "tr");
                    table.AddAttribute(15, "style", "height:48px;");
                    // The lambda captures this iteration's row, so each tr click targets its own
                    // DtmfRow.
                    table.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickRow(row)));
                    // Keying by index lets the diff match rows across renders when a row switches
                    // between text cells and edit cells.
                    table.SetKey(index);

                    table.OpenElement(17, "td");
                    table.AddAttribute(18, "class", "text-center");
                    table.AddAttribute(19, "style", "padding:0 3px;");
                    // Shown 1-based: group index 0 displays as 1.
                    table.AddContent(20, index + 1);
                    table.CloseElement();

                    table.OpenElement(21, "td");
                    table.AddAttribute(22, "class", "h1selecttd text-center");
                    // Only the row in edit mode gets controls; the others show TypeText, which is
                    // empty for disabled rows.
                    if (!row.IsEdit)
                    {
                        table.AddContent(23, row.TypeText);
                    }
                    else
                    {
                        table.OpenComponent<VirtualizeSelect<CTCSS_DCSComBoboxType, string, string>>(24);
                        table.AddComponentParameter(25, "Options", DialTypeSelectOptions);
                        // Select items show the culture-specific half of each label through
                        // DisplayName.
                        table.AddComponentParameter(26, "ItemName", new Func<CTCSS_DCSComBoboxType, string>(r => RA89UiOptions.DisplayName(r.Name, UiCultureName)));
                        table.AddComponentParameter(27, "ItemValue", new Func<CTCSS_DCSComBoboxType, string>(r => r.Value));
                        table.AddComponentParameter(28, "style", "max-width:150px;min-width:110px;margin:0 auto;height:auto;");
                        table.AddComponentParameter(29, "Disabled", (bool?)false);
                        // Empty string for a disabled row, so no item is preselected until a type
                        // is chosen.
                        table.AddComponentParameter(30, "Value", row.TypeSelectValue);
                        // Choosing a type writes Model.Type at once. On a disabled row it also
                        // enables the row with the default code.
                        table.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<string>(this, value => row.TypeSelectValue = value));
                        table.CloseComponent();
                    }
                    table.CloseElement();

                    table.OpenElement(32, "td");
                    table.AddAttribute(33, "class", "text-center");
                    table.AddAttribute(34, "style", "padding:0 3px;");
                    if (!row.IsEdit)
                    {
                        // The read-only cell shows the pending buffer if there is one, otherwise
                        // the stored code for enabled rows.
                        table.AddContent(35, row.CodeValue);
                    }
                    else
                    {
                        table.OpenComponent<MxInput<string>>(36);
                        // Leaving the input commits the buffered code to the model and sets Enable
                        // from its length.
                        table.AddComponentParameter(37, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, row.CodeOnBlur));
                        table.AddComponentParameter(38, "Label", "");
                        table.AddComponentParameter(39, "Dense", true);
                        table.AddComponentParameter(40, "SingleLine", true);
                        table.AddComponentParameter(41, "Outlined", true);
                        table.AddComponentParameter(42, "Style", "max-width:330px;min-width:220px;margin:0 auto;");
                        // A disabled row's code can't be typed until a type has been selected for
                        // that row.
                        table.AddComponentParameter(43, "Disabled", !row.IsRowEnabled);
                        table.AddComponentParameter(44, "Value", row.CodeValue);
                        // Typing only fills the row's buffer, normalized to DTMF characters and at
                        // most 24 characters.
                        table.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => row.CodeValue = value));
                        // ValueExpression names the bound property, as Blazor's two-way binding
                        // pattern expects next to Value and ValueChanged.
                        table.AddComponentParameter(46, "ValueExpression", (Expression<Func<string>>)(() => row.CodeValue));
                        table.CloseComponent();
                    }
                    table.CloseElement();
                    table.CloseElement();
                }
                table.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildSettings(RenderTreeBuilder builder)
        {
            // Every settings line is a RenderRow with sequence 0–8 and up to four columns, each Md
            // 3 and Sm 6.
            builder.OpenRegion(1);

            RenderRow(builder, 0, row =>
            {
                RenderLabel(row, 0, "OwnId");
                // Own ID writes go through OwnIdValue, so at most eight digits are stored.
                RenderTextInput(row, 1, () => OwnIdValue, value => OwnIdValue = value, () => OwnIdValue);
                RenderLabel(row, 2, "IsShowANIEnable");
                RenderCheckbox(row, 3, () => Model.AniEnable, value => Model.AniEnable = value, () => Model.AniEnable);
            });

            RenderRow(builder, 1, row =>
            {
                RenderLabel(row, 0, "DTMFSpeed[ms]");
                // Select values are the 0-based item Ids, e.g. a SendTime of 2 picks the third
                // send-time entry.
                RenderSelect(row, 1, SendTimeOptions, () => Model.SendTime, value => Model.SendTime = value, () => Model.SendTime);
                RenderLabel(row, 2, "DTMFSideTone");
                RenderCheckbox(row, 3, () => Model.SideToneEnable, value => Model.SideToneEnable = value, () => Model.SideToneEnable);
            });

            RenderRow(builder, 2, row =>
            {
                RenderLabel(row, 0, "Delimiter");
                RenderSelect(row, 1, SeparatorOptions, () => Model.Separator, value => Model.Separator = value, () => Model.Separator);
                RenderLabel(row, 2, "GroupCode");
                RenderSelect(row, 3, GroupCallOptions, () => Model.GroupCall, value => Model.GroupCall = value, () => Model.GroupCall);
            });

            RenderRow(builder, 3, row =>
            {
                RenderLabel(row, 0, "FirstDigitDelayTime[ms]");
                RenderSelect(row, 1, FirstDigitOptions, () => Model.FirstDigitTime, value => Model.FirstDigitTime = value, () => Model.FirstDigitTime);
                RenderLabel(row, 2, "AutoResetTime");
                RenderSelect(row, 3, AutoResetOptions, () => Model.AutoResetTime, value => Model.AutoResetTime = value, () => Model.AutoResetTime);
            });

            RenderRow(builder, 4, row =>
            {
                RenderLabel(row, 0, "选定信道");
                // The channel field is written out here instead of using RenderTextInput, because
                // it needs number mode, limits and a blur handler.
                RenderCol(row, 1, 3, 6, col =>
                {
                    col.OpenComponent<MxInput<string>>(0);
                    // Blur parses the buffered text into DtmfSelectChValue; until then the typed
                    // text is only held in _selectChText.
                    col.AddComponentParameter(1, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, SelectChOnBlur));
                    col.AddComponentParameter(2, "Label", "");
                    col.AddComponentParameter(3, "Type", "number");
                    col.AddComponentParameter(4, "Dense", true);
                    col.AddComponentParameter(5, "SingleLine", true);
                    col.AddComponentParameter(6, "Outlined", true);
                    // Min and max steer only the number control. Typed text out of range is still
                    // caught by SelectChOnBlur, which falls back to 1.
                    col.AddComponentParameter(7, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                    {
                        prop.Min = 1;
                        prop.Max = GroupCount;
                    }));
                    col.AddComponentParameter(8, "Style", FieldStyle);
                    // Shows pending typed text if there is any, otherwise the channel decoded from
                    // DTMFSelectCh.
                    col.AddComponentParameter(9, "Value", SelectChText);
                    col.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectChText = value));
                    col.AddComponentParameter(11, "ValueExpression", (Expression<Func<string>>)(() => SelectChText));
                    col.CloseComponent();
                });
            });

            RenderRow(builder, 5, row =>
            {
                // A full-width label with a top border acts as the divider for the PTT-ID section.
                RenderLabel(row, 0, "PTTID", 12, 12, "border-top:1px solid rgba(0,0,0,0.12);margin-top:8px;");
            });

            RenderRow(builder, 6, row =>
            {
                RenderLabel(row, 0, "PTTIDType");
                RenderSelect(row, 1, PttIdTypeOptions, () => Model.PttIdType, value => Model.PttIdType = value, () => Model.PttIdType);
                RenderLabel(row, 2, "PTT-IDBOTCode");
                // Begin and end codes are filtered to DTMF characters and at most 24 characters;
                // the stun and kill codes below are capped at 15.
                RenderTextInput(row, 3, () => PttIdBeginValue, value => PttIdBeginValue = value, () => PttIdBeginValue);
            });

            RenderRow(builder, 7, row =>
            {
                RenderLabel(row, 0, "PTT-IDEOTCode");
                RenderTextInput(row, 1, () => PttIdEndValue, value => PttIdEndValue = value, () => PttIdEndValue);
                RenderLabel(row, 2, "DeadBeatDisable(RX)");
                RenderTextInput(row, 3, () => StunCodeValue, value => StunCodeValue = value, () => StunCodeValue);
            });

            RenderRow(builder, 8, row =>
            {
                RenderLabel(row, 0, "DeadBeatDisable(RXandTX)");
                RenderTextInput(row, 1, () => KillCodeValue, value => KillCodeValue = value, () => KillCodeValue);
                // Two empty columns keep this last row's grid the same shape as the rows above.
                RenderCol(row, 2, 3, 6, null);
                RenderCol(row, 3, 3, 6, null);
            });

            builder.CloseRegion();
        }

        /// <summary>
        /// Goes through StringNumber's conversion from int, so numeric parameters can be passed as
        /// plain ints.
        /// </summary>
        private static StringNumber Number(int value) => value;

        private static void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            // Wrapping the component in a region lets the caller's content start its sequence
            // numbers from 0 again.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", RowAlign);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void RenderCol(RenderTreeBuilder builder, int sequence, int md, int sm, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", Number(md));
            builder.AddComponentParameter(2, "Sm", Number(sm));
            // Null content leaves an empty column, which serves as a spacer.
            if (content != null)
            {
                builder.AddAttribute(3, "ChildContent", content);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The defaults give a 3/6 column with its content pushed to the end; the key is shown
        /// through T.
        /// </summary>
        private void RenderLabel(RenderTreeBuilder builder, int sequence, string key, int md = 3, int sm = 6, string style = LabelStyle)
        {
            RenderCol(builder, sequence, md, sm, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", style);
                col.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, T(key))));
                col.CloseComponent();
            });
        }

        private void RenderTextInput(RenderTreeBuilder builder, int sequence, Func<string> getter, Action<string> setter, Expression<Func<string>> expression)
        {
            RenderCol(builder, sequence, 3, 6, col =>
            {
                col.OpenComponent<MxInput<string>>(0);
                col.AddComponentParameter(1, "Label", "");
                col.AddComponentParameter(2, "Dense", true);
                col.AddComponentParameter(3, "SingleLine", true);
                col.AddComponentParameter(4, "Outlined", true);
                col.AddComponentParameter(5, "Style", FieldStyle);
                // getter is called while the tree is built, so each render shows the current model
                // value.
                col.AddComponentParameter(6, "Value", getter());
                // setter runs on each change, so a normalizing property can alter the text before
                // it is stored and shown on the next render.
                col.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, setter));
                col.AddComponentParameter(8, "ValueExpression", expression);
                col.CloseComponent();
            });
        }

        private void RenderSelect(RenderTreeBuilder builder, int sequence, List<ComBoboxType> items, Func<int> getter, Action<int> setter, Expression<Func<int>> expression)
        {
            RenderCol(builder, sequence, 3, 6, col =>
            {
                // Items expose nullable int Ids, while the bound value is a plain int.
                col.OpenComponent<MxSelect<ComBoboxType, int?, int>>(0);
                col.AddComponentParameter(1, "Items", items);
                col.AddComponentParameter(2, "Label", "");
                col.AddComponentParameter(3, "Outlined", true);
                col.AddComponentParameter(4, "ItemText", new Func<ComBoboxType, string>(r => RA89UiOptions.DisplayName(r.Name, UiCultureName)));
                // The item value is the entry's Id, which is its 0-based position in the option
                // list.
                col.AddComponentParameter(5, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(6, "Style", FieldStyle);
                col.AddComponentParameter(7, "Value", getter());
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, setter));
                col.AddComponentParameter(9, "ValueExpression", expression);
                col.CloseComponent();
            });
        }

        private void RenderCheckbox(RenderTreeBuilder builder, int sequence, Func<bool> getter, Action<bool> setter, Expression<Func<bool>> expression)
        {
            RenderCol(builder, sequence, 3, 6, col =>
            {
                // The checkbox writes straight to the bool model field through setter.
                col.OpenComponent<MxCheckbox<bool>>(0);
                col.AddComponentParameter(1, "Class", "mycheckbox");
                col.AddComponentParameter(2, "Value", getter());
                col.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, setter));
                col.AddComponentParameter(4, "ValueExpression", expression);
                col.CloseComponent();
            });
        }
    }
}
