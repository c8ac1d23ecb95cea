/*
 * Backs a Blazor page for editing the APRS settings of an H1 radio. On initialization it takes the
 * page model and the radio's transmit frequency ranges from the shared H1 table in CpsHelper, and
 * it builds the dropdown lists, each keyed by list index. Input handlers then clean edits on the
 * model in place. Free text is reduced to a set of printable ASCII characters and cut to 60 GB2312
 * bytes. Callsign and path codes keep only uppercase letters and digits, at most 6 bytes. Channel
 * frequencies are reduced to a number, which a separate check pulls into the transmit ranges.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Text;
using System.Text.RegularExpressions;
using H1Data = ZentaRo.Model.Spec.NR40.Data;

namespace ZentaRo.Pages.H1.Common.Aprs
{
    [Route("/H1/AprsSimulate")]
    public partial class AprsSimulate : ProComponentBase
    {
        /// <summary>
        /// Replaced in OnInitializedAsync by the object stored under "H1_AprsSimulate" in the
        /// shared H1 table when one is there; otherwise this fresh default stays.
        /// </summary>
        public H1_AprsSimulate Model = new H1_AprsSimulate();
        private List<ComBoboxType> SsidList = new List<ComBoboxType>();
        private List<ComBoboxType> SymbolList = new List<ComBoboxType>();
        private List<ComBoboxType> VoiceAlert_ToneSQLList = new List<ComBoboxType>();
        private List<ComBoboxType> VoiceAlert_DCSList = new List<ComBoboxType>();
        private List<ComBoboxType> VoiceAlert_DCS_IList = new List<ComBoboxType>();
        /// <summary>
        /// PTT report choices: Off (0), transmit start (1), transmit end (2); the Id is the value
        /// the model stores.
        /// </summary>
        private List<ComBoboxType> AnaPttReportTypeList = new List<ComBoboxType>() {
            new ComBoboxType{Name="关闭",Id=0},
            new ComBoboxType{Name="发射开始",Id=1},
            new ComBoboxType{Name="发射结束",Id=2},
        };
        /// <summary>
        /// Position comment choices; the Id, 0 to 14, is the stored value, and the names are shown
        /// as they are.
        /// </summary>
        private List<ComBoboxType> PositionCommentList = new List<ComBoboxType>() {
            new ComBoboxType{Name="Off Duty",Id=0},
            new ComBoboxType{Name="En Route",Id=1},
            new ComBoboxType{Name="In Service",Id=2},
            new ComBoboxType{Name="Returning ",Id=3},
            new ComBoboxType{Name="Committed ",Id=4},
            new ComBoboxType{Name="Special   ",Id=5},
            new ComBoboxType{Name="Priority  ",Id=6},
            new ComBoboxType{Name="Custom 0  ",Id=7},
            new ComBoboxType{Name="Custom 1  ",Id=8},
            new ComBoboxType{Name="Custom 2  ",Id=9},
            new ComBoboxType{Name="Custom 3  ",Id=10},
            new ComBoboxType{Name="Custom 4  ",Id=11},
            new ComBoboxType{Name="Custom 5  ",Id=12},
            new ComBoboxType{Name="Custom 6  ",Id=13},
            new ComBoboxType{Name="EMERGENCY!",Id=14},
        };
        /// <summary>
        /// Voice alert modes: none (0), analog subtone (1), digital subtone (2), inverted digital
        /// subtone (3); Ids match the stored value.
        /// </summary>
        private List<ComBoboxType> VoiceAlertList = new List<ComBoboxType>() {
            new ComBoboxType{Name="无",Id=0},
            new ComBoboxType{Name="模拟亚音",Id=1},
            new ComBoboxType{Name="数码亚音",Id=2},
            new ComBoboxType{Name="数码亚音反码",Id=3},
        };

        [Inject] private UtilService UtilSer { get; set; } = null!;
        [Inject] private AvaloniaFileService FileService { get; set; } = null!;
        [Inject] private IPopupService PopupService { get; set; } = null!;
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
        [Inject] private NavigationManager NavMan { get; set; } = null!;
        [Inject] private ISessionStorageService SessionStorageSer { get; set; } = null!;
        [Inject] private ILocalStorageService LocalStorageSer { get; set; } = null!;

        private bool ImgDialog { get; set; }
        private string ImgSrc { get; set; }
        /// <summary>
        /// Only the transmit-capable ranges from the radio info; stays null when the table has no
        /// radio info, which ValidateChannelFreqNum checks for.
        /// </summary>
        public List<FreqRang> TXList { get; set; }
        protected override Task OnInitializedAsync()
        {
            H1_AprsSimulate? model = null;

            // Both the table and the key are checked, so a missing table or entry leaves the
            // default model in place instead of throwing.
            if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_AprsSimulate"))
            {
                model = CpsHelper.Spec.H1Cps.H1_Table["H1_AprsSimulate"] as H1_AprsSimulate;
            }
            if (model != null)
                this.Model = model;

            SsidList.Clear();
            // SSID options 0 to 15: Id 0 shows the translated "None", and every other Id shows as
            // "-Id", e.g. 7 becomes "-7".
            for (int i = 0; i <= 15; i++)
            {
                if (i == 0)
                    SsidList.Add(new ComBoboxType() { Id = i, Name = T("None") });
                else
                    SsidList.Add(new ComBoboxType() { Id = i, Name = $"-{i}" });
            }

            // Each data list becomes options whose Id is the item's position, so a stored
            // selection is an index into H1Data.ComboboxData, not the shown text.
            for (int i = 0; i < H1Data.ComboboxData.AnalogSubsoneList.Count; i++)
            {
                VoiceAlert_ToneSQLList.Add(new ComBoboxType()
                {
                    Id = i,
                    Name = H1Data.ComboboxData.AnalogSubsoneList[i]
                });
            }
            for (int i = 0; i < H1Data.ComboboxData.DecNSubsoneList.Count; i++)
            {
                VoiceAlert_DCSList.Add(new ComBoboxType()
                {
                    Id = i,
                    Name = H1Data.ComboboxData.DecNSubsoneList[i]
                });
            }
            for (int i = 0; i < H1Data.ComboboxData.DecISubsoneList.Count; i++)
            {
                VoiceAlert_DCS_IList.Add(new ComBoboxType()
                {
                    Id = i,
                    Name = H1Data.ComboboxData.DecISubsoneList[i]
                });
            }
            for (int i = 0; i < H1Data.ComboboxData.APRSSymbolList.Count; i++)
            {
                SymbolList.Add(new ComBoboxType()
                {
                    Id = i,
                    Name = H1Data.ComboboxData.APRSSymbolList[i]
                });
            }

            H1_RedioInfo? info = null;
            if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_RedioInfo"))
            {
                info = CpsHelper.Spec.H1Cps.H1_Table["H1_RedioInfo"] as H1_RedioInfo;
            }
            if (info != null)
            {
                //根据规格数据初始化频率选项                     
                TXList = info.FreqRangList.FindAll(l => l.IsTX == true);
            }
            return base.OnInitializedAsync();
        }

        private string MySymbolOnItemText(ComBoboxType item)
        {

            // Builds HTML for a dropdown item: the icon file number is Id + 1 padded to two
            // digits, so Id 0 gives symbol_01.png and Id 9 gives symbol_10.png, followed by the
            // name.
            return $"<img src='img/spec/H1/symbol/symbol_{(item.Id.GetValueOrDefault() + 1).ToString("D2")}.png' alt='Icon' height='15' width='15'> " + item.Name;
        }

        private void OnShowImg()
        {
            // Uses the same naming as MySymbolOnItemText; a null symbol counts as 0 and shows
            // symbol_01.png.
            ImgSrc = $"img/spec/H1/symbol/symbol_{(this.Model.MySymbol.GetValueOrDefault() + 1).ToString("D2")}.png";
            ImgDialog = true;
            StateHasChanged();
        }

        private void BeaconStatusTextOnInput()
        {
            // The text is filtered first, so only ASCII from the allowed set remains. GB2312
            // stores each such character in one byte, so the 60-byte cap works out to 60
            // characters.
            this.Model.BeaconStatusText = StatusTextVer(this.Model.BeaconStatusText);
            if (GetGB2312Encoding().GetByteCount(this.Model.BeaconStatusText) > 60)
            {
                this.Model.BeaconStatusText = SubstringByBytes(this.Model.BeaconStatusText, 60);
            }
        }

        private void CommentTextOnInput()
        {
            // Same filter and 60-byte cap as the beacon status text, applied to the comment text.
            this.Model.CommentText = StatusTextVer(this.Model.CommentText);
            if (GetGB2312Encoding().GetByteCount(this.Model.CommentText) > 60)
            {
                this.Model.CommentText = SubstringByBytes(this.Model.CommentText, 60);
            }
        }
        /// <summary>
        /// Cleans a callsign or path code and writes it to the model field chosen by type. Type 0
        /// is the callsign, 1 to 8 are the P1 to P4 pairs, and 9 to 24 are F1_1 to F2_8. Any other
        /// type leaves the model unchanged.
        /// </summary>
        private void CallsignCodeOnInput(string code, int type)
        {
            // An empty entry is stored as an empty string, so clearing the box clears the code in
            // the model.
            if (string.IsNullOrEmpty(code))
                code = string.Empty;

            // Uppercasing comes before the filter, so lowercase letters survive. For example
            // "ab12cd-9" becomes "AB12CD9", and the 6-byte cap then cuts it to "AB12CD".
            code = CodeVer(code.ToUpper());

            if (GetGB2312Encoding().GetByteCount(code) > 6)
            {
                code = SubstringByBytes(code, 6);
            }

            switch (type)
            {
                case 0:
                    this.Model.AprsCommon_CallsignCode = code;
                    break;
                case 1:
                    this.Model.DigitalPathCode_P1_1 = code;
                    break;
                case 2:
                    this.Model.DigitalPathCode_P1_2 = code;
                    break;
                case 3:
                    this.Model.DigitalPathCode_P2_1 = code;
                    break;
                case 4:
                    this.Model.DigitalPathCode_P2_2 = code;
                    break;
                case 5:
                    this.Model.DigitalPathCode_P3_1 = code;
                    break;
                case 6:
                    this.Model.DigitalPathCode_P3_2 = code;
                    break;
                case 7:
                    this.Model.DigitalPathCode_P4_1 = code;
                    break;
                case 8:
                    this.Model.DigitalPathCode_P4_2 = code;
                    break;
                case 9:
                    this.Model.DigitalPathCode_F1_1 = code;
                    break;
                case 10:
                    this.Model.DigitalPathCode_F1_2 = code;
                    break;
                case 11:
                    this.Model.DigitalPathCode_F1_3 = code;
                    break;
                case 12:
                    this.Model.DigitalPathCode_F1_4 = code;
                    break;
                case 13:
                    this.Model.DigitalPathCode_F1_5 = code;
                    break;
                case 14:
                    this.Model.DigitalPathCode_F1_6 = code;
                    break;
                case 15:
                    this.Model.DigitalPathCode_F1_7 = code;
                    break;
                case 16:
                    this.Model.DigitalPathCode_F1_8 = code;
                    break;
                case 17:
                    this.Model.DigitalPathCode_F2_1 = code;
                    break;
                case 18:
                    this.Model.DigitalPathCode_F2_2 = code;
                    break;
                case 19:
                    this.Model.DigitalPathCode_F2_3 = code;
                    break;
                case 20:
                    this.Model.DigitalPathCode_F2_4 = code;
                    break;
                case 21:
                    this.Model.DigitalPathCode_F2_5 = code;
                    break;
                case 22:
                    this.Model.DigitalPathCode_F2_6 = code;
                    break;
                case 23:
                    this.Model.DigitalPathCode_F2_7 = code;
                    break;
                case 24:
                    this.Model.DigitalPathCode_F2_8 = code;
                    break;
            }
        }

        /// <summary>
        /// If every character is in the allowed set, the text comes back unchanged, including its
        /// case. Otherwise only the allowed characters are kept and they are uppercased, so "ab-c"
        /// becomes "ABC". Hyphen, tilde, brackets and non-ASCII characters are dropped, and input
        /// with none left gives "".
        /// </summary>
        private string StatusTextVer(string code)
        {
            //以下是验证字符串是否全是 ASCII 码中可打印的字符的正则表达式：
            string regex1 = @"[A-Za-z0-9!@#$%^&*()_+={}\|;:'"",<.>/? ]";
            // Anchoring the class with ^ and +$ tests the whole string; an empty string fails this
            // test and falls through to the filter, which also returns "".
            string pattern1 = @"^" + regex1 + "+$";

            if (Regex.IsMatch(code, pattern1))
            {
                return code;
            }
            else
            {
                MatchCollection matchCollection = Regex.Matches(code, regex1);
                if (matchCollection.Any())
                {
                    return string.Join("", matchCollection.ToList().Select(l => l.ToString().ToUpper()));
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Keeps only A to Z and 0 to 9. Callers uppercase first, so lowercase letters are
        /// converted rather than removed; "" or input with no such characters gives "".
        /// </summary>
        private string CodeVer(string code)
        {
            //以下是验证字符串是否全是 大写字母和数字 的正则表达式：
            string regex1 = @"^[A-Z0-9]+$";
            if (Regex.IsMatch(code, regex1))
            {
                return code;
            }
            else
            {
                MatchCollection matchCollection = Regex.Matches(code, "[A-Z0-9]");
                if (matchCollection.Any())
                {
                    return string.Join("", matchCollection.ToList().Select(l => l.ToString()));
                }
                else
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// An empty box leaves both the text and the value as they are. Otherwise the text is
        /// cleaned by GetNumStr. If the cleaned text parses as a decimal, the value and the text
        /// are both updated, e.g. "438.5abc" gives 438.5. If it does not parse, e.g. "1.2.3", both
        /// are cleared.
        /// </summary>
        private void ChannelFreqOnIput(AnaChannelItem item)
        {
            if (!string.IsNullOrEmpty(item.ChannelFreqStr))
            {
                string freqStr = GetNumStr(item.ChannelFreqStr);
                if (!string.IsNullOrEmpty(freqStr) && decimal.TryParse(freqStr, out decimal value))
                {
                    item.ChannelFreq = value;
                    item.ChannelFreqStr = freqStr;
                }
                else
                {
                    item.ChannelFreq = null;
                    item.ChannelFreqStr = "";
                }
            }

        }
        public string GetNumStr(string str)
        {
            // Removes everything but digits and dots, so signs, spaces and letters disappear.
            string pattern = @"[^0-9.]";//除数字外的其它字符
            string res = Regex.Replace(str, pattern, "");


            //controls the input entered in the text box to within a specified number of decimal places
            string[] arr = res.Split(".");
            // More than 4 digits after the first dot cuts the text to the integer part, the dot
            // and 5 decimals. For example, "438.1234567" gives Substring(0, 3 + 6) = "438.12345",
            // which matches the F5 format used elsewhere.
            if (arr.Length > 1 && arr[1].Length > 4)
            {
                res = res.Substring(0, arr[0].Length + 6);
            }
            return res;

        }

        //寻找距离最小距离点
        private void ValidateChannelFreqNum(AnaChannelItem item)
        {
            double doubleValue = 0;
            // Runs only when transmit ranges exist and the text parses; otherwise the item is left
            // untouched.
            if (TXList != null && TXList.Count > 0 && double.TryParse(item.ChannelFreqStr, out doubleValue))
            {
                var min = TXList.Min(l => l.TXLoFreqRang);
                // A value below the lowest range start is raised to that start. For example, with
                // ranges 136–174 and 400–480, an entry of 100 becomes 136.00000.
                if (doubleValue < TXList.Min(l => l.TXLoFreqRangValue))
                {
                    decimal value = (decimal)TXList.Min(l => l.TXLoFreqRangValue);
                    item.ChannelFreq = value;
                    item.ChannelFreqStr = value.ToString("F5");
                }
                else if (doubleValue > TXList.Max(l => l.TXHiFreqRangValue))
                {
                    decimal value = (decimal)TXList.Max(l => l.TXHiFreqRangValue);
                    item.ChannelFreq = value;
                    item.ChannelFreqStr = value.ToString("F5");
                }
                else if (TXList.Any(l => l.TXHiFreqRangValue >= doubleValue && l.TXLoFreqRangValue <= doubleValue))
                {
                    item.ChannelFreq = (decimal)doubleValue;
                    item.ChannelFreqStr = doubleValue.ToString("F5");
                }
                else
                {
                    // The value now lies in a gap between ranges. value1 is the lowest start above
                    // it and value2 the highest end below it, e.g. 174 and 400 for an entry of
                    // 300. The distance comparison below then picks one of the two.
                    var value1 = TXList.FindAll(l => doubleValue < l.TXLoFreqRangValue)?.Min(l => l.TXLoFreqRangValue) ?? 0;
                    var value2 = TXList.FindAll(l => doubleValue > l.TXHiFreqRangValue)?.Max(l => l.TXHiFreqRangValue) ?? 0;

                    if ((value1 - doubleValue) > (doubleValue - value2))
                    {
                        item.ChannelFreq = (decimal)value1;
                        item.ChannelFreqStr = value1.ToString("F5");
                    }
                    else
                    {
                        item.ChannelFreq = (decimal)value2;
                        item.ChannelFreqStr = value2.ToString("F5");
                    }

                }
            }
        }

        /// <summary>
        /// Returns the text unchanged when its GB2312 form fits in byteLength bytes. Otherwise the
        /// loop leaves charCount at the number of leading bytes kept, and those bytes are decoded
        /// back to text. For example, a 70-byte input with byteLength 60 decodes bytes 0 to 59.
        /// Null, empty or non-positive lengths give "".
        /// </summary>
        public string SubstringByBytes(string value, int byteLength)
        {
            Encoding withBom = GetGB2312Encoding();
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
            {
                return string.Empty;
            }
            var bytes = withBom.GetBytes(value);
            if (bytes.Length <= byteLength)
            {
                return value;
            }
            int startIndex = 0;
            int charCount = 0;
            for (int len = 0; len < bytes.Length; len++)
            {
                startIndex += bytes[len] > 0xFF ? 2 : 1;
                if (startIndex > byteLength)
                {
                    break;
                }
                charCount++;
            }
            return withBom.GetString(bytes, 0, charCount);
        }
        public Encoding GetGB2312Encoding()
        {
            // .NET Core's built-in encodings do not include GB2312, so the code pages provider has
            // to be registered before the lookup. This registration runs on every call.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Shows the message as a snackbar that closes after 5000 ms.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }
}
