/*
 * Renders a frequency-scan settings card and keeps its inputs in step with a shared settings
 * object. Startup fills Model from the H1Cps table and collects the receive frequency ranges. The
 * scan-mode dropdown and four frequency text boxes bind straight to Model. While the user types,
 * each box is filtered down to digits and dots with at most five decimals. On blur, ValidateNum
 * moves the value into the receive ranges and writes both the formatted string and the decimal
 * value back to Model.
 */
using BlazorComponent;
using BlazorDatasheet.Model;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.H1.Common.Others
{
    [Route("/H1/CommSetOther3")]
    public class CommSetOther3 : ProComponentBase
    {
        #region service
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
        #endregion

        #region 属性
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }


        #endregion
        /// <summary>
        /// Replaced in OnInitializedAsync by the instance held in H1_Table when one exists, so
        /// every edit made here changes that shared object, not a copy.
        /// </summary>
        public H1_CommSetOther Model = new H1_CommSetOther();

        private List<ComBoboxType> IsOpenList = new List<ComBoboxType>()
        {
            new ComBoboxType(){ Name="关闭",Id=0 },
            new ComBoboxType(){ Name="开启",Id=1 },
        };

        /// <summary>
        /// Ids 0 to 2 are the values stored in Model.ScanningMode; names go through T when shown.
        /// </summary>
        private List<ComBoboxType> ScanningModeList = new List<ComBoboxType>()
        {
            new ComBoboxType(){ Name="载波",Id=0 },
            new ComBoboxType(){ Name="时间",Id=1 },
            new ComBoboxType(){ Name="搜索",Id=2 },
        };

        /// <summary>
        /// Ranges from the radio info whose IsRX is true. It stays null when no radio info is
        /// loaded, and ValidateNum then accepts any number.
        /// </summary>
        public List<FreqRang> RXList { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, T("频率扫描"))));
                card.CloseComponent();

                card.OpenComponent<MxCardText>(5);
                card.AddAttribute(6, "ChildContent", (RenderFragment)(text =>
                {
                    // Each row gets its own region sequence (7 to 11), so AddSettingRow can reuse
                    // the same inner sequence numbers on every call.
                    AddSettingRow(text, 7, "扫描方式", BuildScanningModeSelect);

                    // The getter, setter and expression all point at the same Model property, so
                    // the input shows and writes one field.
                    AddSettingRow(text, 8, "信道A扫描开始频率", FreqInput(
                        () => this.Model.ScanFreqBandA_BeginStr,
                        value => { this.Model.ScanFreqBandA_BeginStr = value; },
                        () => this.Model.ScanFreqBandA_BeginStr,
                        ScanFreqBandA_BeginOnIput,
                        ScanFreqBandA_BeginOnBlur));

                    AddSettingRow(text, 9, "信道A扫描结束频率", FreqInput(
                        () => this.Model.ScanFreqBandA_EndStr,
                        value => { this.Model.ScanFreqBandA_EndStr = value; },
                        () => this.Model.ScanFreqBandA_EndStr,
                        ScanFreqBandA_EndOnIput,
                        ScanFreqBandA_EndOnBlur));

                    AddSettingRow(text, 10, "信道B扫描开始频率", FreqInput(
                        () => this.Model.ScanFreqBandB_BeginStr,
                        value => { this.Model.ScanFreqBandB_BeginStr = value; },
                        () => this.Model.ScanFreqBandB_BeginStr,
                        ScanFreqBandB_BeginOnIput,
                        ScanFreqBandB_BeginOnBlur));

                    AddSettingRow(text, 11, "信道B扫描结束频率", FreqInput(
                        () => this.Model.ScanFreqBandB_EndStr,
                        value => { this.Model.ScanFreqBandB_EndStr = value; },
                        () => this.Model.ScanFreqBandB_EndStr,
                        ScanFreqBandB_EndOnIput,
                        ScanFreqBandB_EndOnBlur));
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        //一行设置：空列、标题、输入控件、空列
        private void AddSettingRow(RenderTreeBuilder builder, int sequence, string label, RenderFragment control)
        {
            // A region gives its contents a separate sequence-number space, which keeps the
            // hard-coded numbers below stable when the helper is called several times.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                // On medium screens the four columns span 2+3+4+3 = 12 grid units, which centres
                // the label and control. Sm 12 stacks each column at full width on small screens.
                row.OpenComponent<MxCol>(3);
                row.AddComponentParameter(4, "Md", (StringNumber)2);
                row.AddComponentParameter(5, "Sm", (StringNumber)12);
                row.CloseComponent();

                row.OpenComponent<MxCol>(6);
                row.AddComponentParameter(7, "Md", (StringNumber)3);
                row.AddComponentParameter(8, "Sm", (StringNumber)12);
                row.AddAttribute(9, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxSubheader>(10);
                    col.AddComponentParameter(11, "Style", "justify-content: flex-end;white-space:nowrap");
                    col.AddAttribute(12, "ChildContent", (RenderFragment)(sub => sub.AddContent(13, T(label))));
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(14);
                row.AddComponentParameter(15, "Md", (StringNumber)4);
                row.AddComponentParameter(16, "Sm", (StringNumber)12);
                // The control fragment is rendered only when this column builds its content, so
                // its value getters read Model at that time.
                row.AddAttribute(17, "ChildContent", control);
                row.CloseComponent();

                row.OpenComponent<MxCol>(18);
                row.AddComponentParameter(19, "Md", (StringNumber)3);
                row.AddComponentParameter(20, "Sm", (StringNumber)12);
                row.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        //扫描方式下拉框
        private void BuildScanningModeSelect(RenderTreeBuilder builder)
        {
            // The select uses nullable int values, so Model.ScanningMode can be null, and then no
            // item is selected.
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)ScanningModeList);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            builder.AddComponentParameter(7, "Value", this.Model.ScanningMode);
            // Value, ValueChanged and ValueExpression together give two-way binding. Any change is
            // written straight into the shared Model.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { this.Model.ScanningMode = value; }));
            builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<int?>>)(() => this.Model.ScanningMode));
            builder.CloseComponent();
        }

        //频率输入框
        private RenderFragment FreqInput(Func<string> getValue, Action<string> setValue, Expression<Func<string>> valueExpression, Action onInput, Action onBlur)
        {
            // The returned fragment runs on every render, and getValue() is called then, so the
            // input always shows the model's current string.
            return builder =>
            {
                builder.OpenComponent<MxInput<string>>(0);
                builder.AddComponentParameter(1, "Label", "");
                // OnInput and OnBlur take parameterless actions. The handlers read the string held
                // in Model, not the event arguments.
                builder.AddComponentParameter(2, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
                builder.AddComponentParameter(3, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, onBlur));
                builder.AddComponentParameter(4, "Type", "decimal");
                builder.AddComponentParameter(5, "Dense", true);
                builder.AddComponentParameter(6, "SingleLine", true);
                builder.AddComponentParameter(7, "Outlined", true);
                builder.AddComponentParameter(8, "Value", getValue());
                builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                builder.AddComponentParameter(10, "ValueExpression", valueExpression);
                builder.CloseComponent();
            };
        }

        protected override Task OnInitializedAsync()
        {

            // If the table is missing, has no H1_CommSetOther entry, or the entry has another
            // type, `as` yields null and the default empty Model is kept.
            var _model = (CpsHelper.Spec.H1Cps.H1_Table != null
                    && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_CommSetOther)))
                        ? CpsHelper.Spec.H1Cps.H1_Table[nameof(H1_CommSetOther)] as H1_CommSetOther : null;

            if (_model != null)
            {
                Model = _model;
            }

            var radioInfo = (CpsHelper.Spec.H1Cps.H1_Table != null
                    && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_RedioInfo)))
                        ? CpsHelper.Spec.H1Cps.H1_Table[nameof(H1_RedioInfo)] as H1_RedioInfo : null;

            if (radioInfo != null)
            {
                //接收列表
                RXList = radioInfo.FreqRangList.FindAll(l => l.IsRX.GetValueOrDefault( ));
            }

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// The four OnIput handlers each clean the text of one field in place. The numeric field is
        /// left alone until blur.
        /// </summary>
        private void ScanFreqBandA_BeginOnIput()
        {
            this.Model.ScanFreqBandA_BeginStr = GetNumStr(this.Model.ScanFreqBandA_BeginStr);
        }

        private void ScanFreqBandA_EndOnIput()
        {
            this.Model.ScanFreqBandA_EndStr = GetNumStr(this.Model.ScanFreqBandA_EndStr);
        }

        private void ScanFreqBandB_BeginOnIput()
        {
            this.Model.ScanFreqBandB_BeginStr = GetNumStr(this.Model.ScanFreqBandB_BeginStr);
        }

        private void ScanFreqBandB_EndOnIput()
        {
            this.Model.ScanFreqBandB_EndStr = GetNumStr(this.Model.ScanFreqBandB_EndStr);
        }


        //A频段扫描开始频率
        private void ScanFreqBandA_BeginOnBlur()
        {
            decimal _freq = default(decimal);
            // ValidateNum always sets _freq, so the earlier default only satisfies the
            // declaration.
            this.Model.ScanFreqBandA_BeginStr=ValidateNum(this.Model.ScanFreqBandA_BeginStr,out _freq);
            // The string and the decimal are written together, so the two fields agree after each
            // blur.
            this.Model.ScanFreqBandA_Begin = _freq;

        }

        //A频段扫描结束频率
        private void ScanFreqBandA_EndOnBlur()
        {
            decimal _freq = default(decimal);
            this.Model.ScanFreqBandA_EndStr = ValidateNum(this.Model.ScanFreqBandA_EndStr, out _freq);
            this.Model.ScanFreqBandA_End = _freq;

        }

        //B频段扫描开始频率
        private void ScanFreqBandB_BeginOnBlur()
        {
            decimal _freq = default(decimal);
            this.Model.ScanFreqBandB_BeginStr = ValidateNum(this.Model.ScanFreqBandB_BeginStr, out _freq);
            this.Model.ScanFreqBandB_Begin = _freq;

        }

        //B频段扫描结束频率
        private void ScanFreqBandB_EndOnBlur()
        {
            decimal _freq = default(decimal);

            this.Model.ScanFreqBandB_EndStr = ValidateNum(this.Model.ScanFreqBandB_EndStr, out _freq);
            this.Model.ScanFreqBandB_End = _freq;

        }

        public string GetNumStr(string str)
        {
            // Drops every character except digits and dots. For example, "abc433.1234567" becomes
            // "433.1234567".
            var _tmp = System.Text.RegularExpressions.Regex.Replace(str, @"[^0-9.]", "");

            var _arr = _tmp.Split(".");

            // Only the text between the first and second dot is checked for length.
            if (_arr.Length > 1)
            {
                if (_arr[1].Length > 5)
                {
                    // Keeps the integer part, the dot and five decimals. For "433.1234567", arr[0]
                    // has length 3, so Substring(0, 9) gives "433.12345".
                    _tmp = _tmp.Substring(0, _arr[0].Length + 6);
                }
            }
            return _tmp;
        }

        //验证频段
        private string ValidateNum(string str,out decimal freq)
        {
            double _val = 0;
            // freq stays 0 when parsing fails, so the caller stores 0.
            freq = 0M;

            if (double.TryParse(str, out _val))
            {
                // With no receive ranges, the parsed value is taken unchanged and only formatted
                // to five decimals.
                if (RXList == null)
                {
                    freq = (decimal)_val;
                    return _val.ToString("F5");
                }

                // A value below the lowest receive range is clamped to that range's low edge. For
                // example, 100 with a lowest edge of 136 gives "136.00000".
                if (_val < RXList.Min(l => l.RXLoFreqRangValue))
                {
                    freq = (decimal)RXList.Min(l => l.RXLoFreqRangValue);
                    return freq.ToString("F5");
                }

            
                // A value above every range is clamped to the highest high edge.
                if(_val> RXList.Max(l=>l.RXHiFreqRangValue))
                {
                    freq = (decimal)RXList.Max(l => l.RXHiFreqRangValue);
                    return freq.ToString("F5");
                }

             

                // A value inside any range, edges included, is kept as typed.
                if (RXList.Any(l=>l.RXHiFreqRangValue>=_val&&l.RXLoFreqRangValue<=_val))
                {
                    freq = (decimal)_val;
                    return freq.ToString("F5");
                }

                // When this point is reached, the value lies in a gap between ranges. At least one
                // range starts above it and one ends below it, so both lists are non-empty.
                // _lastLo is the nearest range start above the value.
                var _downList = RXList.FindAll(l =>  _val < l.RXLoFreqRangValue);
                var _lastLo = _downList?.Min(l => l.RXLoFreqRangValue)??0;

                // _lastHi is the nearest range end below the value.
                var _upList = RXList.FindAll(l =>  _val > l.RXHiFreqRangValue);
                var _lastHi = _upList?.Max(l => l.RXHiFreqRangValue) ?? 0;


                // The value snaps to the closer edge, and a tie goes to the lower edge. For
                // example, with ranges 136–174 and 400–470, a value of 200 is 26 from 174 and 200
                // from 400, so it becomes "174.00000".
                if (_lastLo -_val < _val- _lastHi)
                {
                    freq = (decimal)_lastLo;
                    return freq.ToString("F5");
                }
                else
                {
                    freq = (decimal)_lastHi;
                    return freq.ToString("F5");
                }
            }
            else
            {
                // Text that does not parse comes back as "0.00000", and freq stays 0.
                return _val.ToString("F5");
            }

          
        }
    }
}
