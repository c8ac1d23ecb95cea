/*
 * Edits the NR40 radio's DMR settings through a Blazor page routed at /NR40/DMRSetting, drawn
 * entirely in C# rather than markup. On initialization it builds the option lists and takes its
 * model from the NR40Cps.NR40_Table lookup, falling back to a fresh NR40_DMRSetting.
 * BuildRenderTree lays out two cards, basic settings and digital monitoring, using small
 * RenderCard/Row/Col/Label/Select/NumberInput helpers that each open their own render region.
 * Every control binds straight to a Model property. The input and blur handlers then rewrite the
 * typed text into numbers: the machine ID is kept as text in MachineIDStr and only parsed into
 * MachineID on blur, with clamping.
 */
using BlazorComponent;
using CpsHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace ZentaRo.Pages.NR40.DMRService
{
    /// <summary>
    /// Route the page is served at; the component has no .razor markup, so this attribute is what
    /// registers it with the router.
    /// </summary>
    [Route("/NR40/DMRSetting")]
    public class DMRSetting : ProComponentBase
    {
        [Inject] private ZentaRo.Services.UtilService UtilSer { get; set; }
        [Inject] private ZentaRo.Services.AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// DMR设置模型
        /// </summary>
        public NR40_DMRSetting Model = new NR40_DMRSetting();

        /// <summary>
        /// Filled in OnInitializedAsync with twelve entries whose Name and Id are both 10, 20, …
        /// 120.
        /// </summary>
        private List<ComBoboxType> ListeningTimeList = new List<ComBoboxType>();//监听时间
        /// <summary>
        /// Replaced wholesale in OnInitializedAsync; the stored value is the option index, not
        /// milliseconds.
        /// </summary>
        private List<ComBoboxType> NumericUpDown1List = new List<ComBoboxType>();//预载波
        /// <summary>
        /// Names are passed through T() when shown in the select, so they act as translation keys;
        /// Id is the value written to the model.
        /// </summary>
        private List<ComBoboxType> DigitalMoniSwitchList = new List<ComBoboxType>//数字监听开关
      {
          new(){Name="Close",Id=0},
          new(){Name="单时隙",Id=1},
      };
        /// <summary>
        /// Display order and stored value differ here: the first option shown stores 1 and the
        /// second stores 0.
        /// </summary>
        private List<ComBoboxType> DigitalMoniColorCodeList = new List<ComBoboxType>//数字监听 色码控制
      {
          new(){Name="任意色码",Id=1},
          new(){Name="相同色码",Id=0},
      };
        private List<ComBoboxType> DigitalMoniIDList = new List<ComBoboxType>//数字监听 ID控制
      {
          new(){Name="任意ID",Id=0},
          new(){Name="相同ID",Id=1},
      };
        /// <summary>
        /// The time-slot hold control below is a bool switch bound to the model directly, not a
        /// select over this list.
        /// </summary>
        private List<ComBoboxType> DigitalMoniSoltHoldList = new List<ComBoboxType>//数字监听 时隙保持
      {
          new(){Name="开启",Id=0},
          new(){Name="关闭",Id=1},
      };

        /// <summary>
        /// Sequence numbers only need to be unique within each region, so cards, rows and columns
        /// can each restart at 0 because every helper wraps its output in OpenRegion/CloseRegion.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            //基本设置
            RenderCard(builder, 0, T("基本设置"), card =>
            {
                RenderRow(card, 0, row =>
                {
                    RenderLabel(row, 0, T("对讲机本机ID[数字]"));
                    RenderCol(row, 1, 3, col =>
                    {
                        // The ID is edited as a string so partial text can be typed; OnInput
                        // strips characters and truncates while typing, and OnBlur parses, clamps
                        // and writes MachineID.
                        col.OpenComponent<MxInput<string>>(0);
                        col.AddComponentParameter(1, "Label", "");
                        col.AddComponentParameter(2, "Type", "string");
                        col.AddComponentParameter(3, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, ValidateID));
                        col.AddComponentParameter(4, "OnInput", EventCallback.Factory.Create<string>(this, ValidateRadioId));
                        col.AddComponentParameter(5, "Dense", true);
                        col.AddComponentParameter(6, "SingleLine", true);
                        col.AddComponentParameter(7, "Outlined", true);
                        col.AddComponentParameter(8, "Style", "max-width:200px;min-width:150px;");
                        col.AddComponentParameter(9, "Value", Model.MachineIDStr);
                        col.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.MachineIDStr = value));
                        // ValueExpression gives the component a field identifier for the two-way
                        // binding and for any form validation.
                        col.AddComponentParameter(11, "ValueExpression", (Expression<Func<string>>)(() => Model.MachineIDStr));
                        col.CloseComponent();
                    });
                    RenderLabel(row, 2, T("发射预载波时间[毫秒]"));
                    // Selecting "180毫秒" stores Id 3 in NumericUpDown1, because each option's Id is
                    // its index and its label is index × 60.
                    RenderCol(row, 3, 3, col => RenderSelect(col, 0, NumericUpDown1List, Model.NumericUpDown1, value => Model.NumericUpDown1 = value, () => Model.NumericUpDown1));
                });
                RenderRow(card, 1, row =>
                {
                    RenderLabel(row, 0, T("组呼保持时间"));
                    // Both hold-time inputs share the same number box; OnInput and OnBlur rewrite
                    // the value and OnBlur also turns an empty box into 0.
                    RenderCol(row, 1, 3, col => RenderNumberInput(col, 0, Model.NumericUpDown2, value => Model.NumericUpDown2 = value, () => Model.NumericUpDown2, NumericUpDown2OnInput, NumericUpDown2OnBlur));
                    RenderLabel(row, 2, T("个呼保持时间"));
                    RenderCol(row, 3, 3, col => RenderNumberInput(col, 0, Model.NumericUpDown3, value => Model.NumericUpDown3 = value, () => Model.NumericUpDown3, NumericUpDown3OnInput, NumericUpDown3OnBlur));
                });
            });

            // Sequence 1 sits between the two cards (0 and 2) so the divider keeps a stable
            // position in the diff.
            builder.OpenComponent<MxDivider>(1);
            builder.CloseComponent();

            //数字监听
            RenderCard(builder, 2, T("数字监听"), card =>
            {
                RenderRow(card, 0, row =>
                {
                    RenderLabel(row, 0, T("数字监听开关"));
                    RenderCol(row, 1, 3, col => RenderSelect(col, 0, DigitalMoniSwitchList, Model.DigitalMoniSwitch, value => Model.DigitalMoniSwitch = value, () => Model.DigitalMoniSwitch));
                    RenderLabel(row, 2, T("数字监听色码"));
                    RenderCol(row, 3, 3, col => RenderSelect(col, 0, DigitalMoniColorCodeList, Model.DigitalMoniColorCode, value => Model.DigitalMoniColorCode = value, () => Model.DigitalMoniColorCode));
                });
                RenderRow(card, 1, row =>
                {
                    RenderLabel(row, 0, T("数字监听ID"));
                    RenderCol(row, 1, 3, col => RenderSelect(col, 0, DigitalMoniIDList, Model.DigitalMoniID, value => Model.DigitalMoniID = value, () => Model.DigitalMoniID));
                    RenderLabel(row, 2, T("时隙保持"));
                    RenderCol(row, 3, 1, col =>
                    {
                        // The switch writes DigitalMoniSoltHold as a bool directly; no conversion
                        // to the Id values of DigitalMoniSoltHoldList happens in this page.
                        col.OpenComponent<MxSwitch<bool>>(0);
                        col.AddComponentParameter(1, "Color", "blue darken-4");
                        col.AddComponentParameter(2, "HideDetails", (StringBoolean)true);
                        col.AddComponentParameter(3, "TrackColor", "#E5E6EB");
                        col.AddComponentParameter(4, "Value", Model.DigitalMoniSoltHold);
                        col.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.DigitalMoniSoltHold = value));
                        col.AddComponentParameter(6, "ValueExpression", (Expression<Func<bool>>)(() => Model.DigitalMoniSoltHold));
                        col.CloseComponent();
                    });
                });
            });
        }

        /// <summary>
        /// 卡片：标题 + 内容
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
        {
            // The region isolates the caller-supplied content's sequence numbers from those of the
            // caller's other siblings.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                // The title is rendered as plain text in the card's actions area, above the card
                // text holding the content.
                card.AddComponentParameter(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, title)));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(2);
                card.AddComponentParameter(3, "ChildContent", content);
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 行
        /// </summary>
        private void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
            builder.AddComponentParameter(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 列
        /// </summary>
        private void RenderCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            // Md sets the width on medium and larger screens, while Sm 12 makes each column take
            // the full row on small screens.
            builder.AddComponentParameter(1, "Md", (StringNumber)md);
            builder.AddComponentParameter(2, "Sm", (StringNumber)12);
            builder.AddComponentParameter(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 标签列
        /// </summary>
        private void RenderLabel(RenderTreeBuilder builder, int sequence, string text)
        {
            // Labels always take 3 of the 12 medium columns, so a label plus a width-3 field,
            // repeated twice, fills one row.
            RenderCol(builder, sequence, 3, col =>
            {
                col.OpenComponent<MxSubheader>(0);
                col.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                col.AddComponentParameter(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, text)));
                col.CloseComponent();
            });
        }

        /// <summary>
        /// 下拉框
        /// </summary>
        private void RenderSelect(RenderTreeBuilder builder, int sequence, List<ComBoboxType> items, int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", "max-width:200px;min-width:150px;");
            builder.AddComponentParameter(4, "Label", "");
            // Each option's Name is translated at render time, so the visible text follows the
            // current language while the stored value stays the integer Id.
            builder.AddComponentParameter(5, "ItemText", (Func<ComBoboxType, string>)(r => T(r.Name)));
            builder.AddComponentParameter(6, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// 数字输入框（0 - 30，步长0.5）
        /// </summary>
        private void RenderNumberInput(RenderTreeBuilder builder, int sequence, int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression, Action onInput, Action onBlur)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxInput<int?>>(0);
            builder.AddComponentParameter(1, "Label", "");
            builder.AddComponentParameter(2, "Type", "number");
            builder.AddComponentParameter(3, "OnInput", EventCallback.Factory.Create<int?>(this, onInput));
            builder.AddComponentParameter(4, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
            builder.AddComponentParameter(5, "Dense", true);
            builder.AddComponentParameter(6, "SingleLine", true);
            // Min, Max and Step become attributes of the browser's number input and only guide the
            // spinner; the OnInput/OnBlur handlers do not clamp to 30.
            builder.AddComponentParameter(7, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
            {
                int max = 30;
                prop.Min = 0.0m;
                prop.Step = 0.5m;
                prop.Max = max;
            }));
            builder.AddComponentParameter(8, "Outlined", true);
            builder.AddComponentParameter(9, "Style", "max-width:200px;min-width:150px;");
            builder.AddComponentParameter(10, "Value", value);
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddComponentParameter(12, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        protected override async Task OnInitializedAsync()
        {
            //获取监听时间
            ListeningTimeList.Clear();
            // Builds the 10 to 120 entries, for example i = 4 gives Name "40" and Id 40.
            for (int i = 1; i <= 12; i++)
            {
                ListeningTimeList.Add(new ComBoboxType()
                {
                    Name = $"{i * 10}",
                    Id = i * 10
                });
            }

            // The table is keyed by the type's name; the `as` cast yields null when no entry of
            // this type is found, which selects the fallback branch.
            var item = CpsHelper.Spec.NR40Cps.NR40_Table[typeof(NR40_DMRSetting).Name] as NR40_DMRSetting;
            if (item != null)
            {
                // Model becomes the object the lookup returned, so edits on this page change that
                // object rather than a copy made here.
                Model = item;
                // MachineIDStr mirrors MachineID for the text box; a null MachineID shows as an
                // empty box.
                Model.MachineIDStr = Model.MachineID?.ToString() ?? "";
            }
            else
            {
                Model = new NR40_DMRSetting();
            }

            NumericUpDown1List = new List<ComBoboxType>();
            // Eighteen options with Id 0 to 17, labelled 0 to 1020 ms in 60 ms steps; for example
            // i = 17 gives "1020毫秒".
            for (int i = 0; i <= 17; i++)
            {
                NumericUpDown1List.Add(new ComBoboxType()
                {
                    Name = $"{i * 60}{T("毫秒")}",
                    Id = i
                });
            }

            await base.OnInitializedAsync();
        }

        /// <summary>
        /// ID输入过滤
        /// </summary>
        private async void ValidateRadioId()
        {
            // Skipping empty text avoids passing null to Regex.Replace and leaves an empty box
            // alone until blur turns it into 0.
            if (string.IsNullOrEmpty(Model.MachineIDStr))
                return;

            // Drops everything but digits and dots, then keeps at most eight characters, so
            // "12ab345678901" becomes "12345678".
            Model.MachineIDStr = GerNumStr(Model.MachineIDStr);
            if (Model.MachineIDStr.Length > 8)
                Model.MachineIDStr = Model.MachineIDStr.Substring(0, 8);
        }

        /// <summary>
        /// id验证
        /// </summary>
        public async void ValidateID()
        {
            // Leaving the box empty is treated as an explicit 0 for both the text and the number.
            if (string.IsNullOrEmpty(Model.MachineIDStr))
            {
                Model.MachineID = 0;
                Model.MachineIDStr = "0";
                return;
            }

            Model.MachineIDStr = GerNumStr(Model.MachineIDStr);
            // If the cleaned text does not parse as an int, for example when it still holds a dot,
            // MachineID keeps its previous value while the text stays as typed.
            if (int.TryParse(Model.MachineIDStr, out int value))
            {
                // Values above 16776415 are clamped, so typing 99999999 leaves both the text and
                // MachineID at 16776415.
                if (value > 16776415)
                {
                    Model.MachineIDStr = "16776415";
                    Model.MachineID = 16776415;
                }
                else if (value < 0)
                {
                    Model.MachineIDStr = "0";
                    Model.MachineID = 0;
                }
                else
                {
                    Model.MachineID = value;
                }
            }

            // Re-renders so the rewritten text, such as the clamp or the "0" for an empty box,
            // appears in the input.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// 组呼保持时间
        /// </summary>
        public async void NumericUpDown2OnInput()
        {
            // A null value, such as an empty number box, is left alone while typing; blur is what
            // turns it into 0.
            if (Model.NumericUpDown2 == null)
                return;

            // The int is turned back into text, stripped to digits and dots, and parsed again, so
            // a negative number loses its sign: -7 becomes "7" and then 7.
            var str = GerNumStr(Model.NumericUpDown2.ToString());
            Model.NumericUpDown2 = string.IsNullOrEmpty(str) ? 0 : (int)decimal.Parse(str);
        }

        /// <summary>
        /// 组呼保持时间
        /// </summary>
        public async void NumericUpDown2OnBlur()
        {
            // On blur, an empty box becomes 0; otherwise the same sign-stripping rewrite as on
            // input is applied.
            if (Model.NumericUpDown2 == null)
                Model.NumericUpDown2 = 0;
            else
            {
                var str = GerNumStr(Model.NumericUpDown2.ToString());
                Model.NumericUpDown2 = string.IsNullOrEmpty(str) ? 0 : (int)decimal.Parse(str);
            }

            // Forces a re-render so the normalized number replaces what the user left in the box.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// 个呼保持时间
        /// </summary>
        public async void NumericUpDown3OnInput()
        {
            // Same handling as NumericUpDown2OnInput, applied to the individual-call hold time.
            if (Model.NumericUpDown3 == null)
                return;

            var str = GerNumStr(Model.NumericUpDown3.ToString());
            Model.NumericUpDown3 = string.IsNullOrEmpty(str) ? 0 : (int)decimal.Parse(str);
        }

        /// <summary>
        /// 个呼保持时间
        /// </summary>
        public async void NumericUpDown3OnBlur()
        {
            // Same handling as NumericUpDown2OnBlur: null becomes 0, otherwise the sign is
            // dropped, and the component re-renders.
            if (Model.NumericUpDown3 == null)
                Model.NumericUpDown3 = 0;
            else
            {
                var str = GerNumStr(Model.NumericUpDown3.ToString());
                Model.NumericUpDown3 = string.IsNullOrEmpty(str) ? 0 : (int)decimal.Parse(str);
            }

            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// 获取纯数字字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string GerNumStr(string str)
        {
            // Removes every character that is not a digit or '.', so "12a-3.5" becomes "123.5";
            // any number of dots is kept.
            return Regex.Replace(str, @"[^0-9.]", "");
        }
    }
}
