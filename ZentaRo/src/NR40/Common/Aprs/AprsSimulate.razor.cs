/*
 * Backs the APRS settings page for the NR40. On initialisation it adopts the NR40_AprsSimulate
 * object held in the shared spec table as Model, so the page edits that shared instance in place,
 * and it fills the combobox item lists from ComboboxData. The input handlers clean each text field
 * in two steps: a regex filter keeps only allowed characters, then the text is cut to a GB2312
 * byte limit. Callsign and path codes are sent to one of 25 model properties, chosen by an integer
 * selector. Symbol image paths map a zero-based symbol id to a two-digit, one-based file number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.NR40;
using ZentaRo.Model.Spec.NR40.Data;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.NR40.Common.Aprs
{
    [Route("/NR40/AprsSimulate")]
    public partial class AprsSimulate : ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }

        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] IPopupService PopupService { get; set; }
        [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] NavigationManager NavMan { get; set; }

        [Inject] ISessionStorageService SessionStorageSer { get; set; }
        [Inject] ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// Stays a fresh default instance unless OnInitializedAsync finds a matching entry in the
        /// spec table. In that case the table's object replaces it, and every later edit writes
        /// into that object.
        /// </summary>
        public NR40_AprsSimulate Model = new();
        /// <summary>
        /// Holds 16 entries built in OnInitializedAsync. Id 0 has a blank label and each other Id n
        /// shows as "-n".
        /// </summary>
        List<ComBoboxType> SsidList = new();
        List<ComBoboxType> SymbolList = new();
        List<ComBoboxType> VoiceAlert_ToneSQLList = new();//音频告警取值
        List<ComBoboxType> VoiceAlert_DCSList = new();
        List<ComBoboxType> VoiceAlert_DCS_IList = new();
        /// <summary>
        /// The Id of the chosen entry is the value stored in the model, so the order of the entries
        /// and their ids must stay in step.
        /// </summary>
        List<ComBoboxType> AnaPttReportTypeList = new()
        {
            new ComBoboxType { Name = "关闭", Id = 0 },
            new ComBoboxType { Name = "发射开始", Id = 1 },
            new ComBoboxType { Name = "发射结束", Id = 2 },
        };

        /// <summary>
        /// Ids run 0 to 14 in list order. Labels are shown exactly as written, including any
        /// trailing spaces.
        /// </summary>
        List<ComBoboxType> PositionCommentList = new()
        {
            new ComBoboxType { Name = "Off Duty", Id = 0 },
            new ComBoboxType { Name = "En Route", Id = 1 },
            new ComBoboxType { Name = "In Service", Id = 2 },
            new ComBoboxType { Name = "Returning ", Id = 3 },
            new ComBoboxType { Name = "Committed ", Id = 4 },
            new ComBoboxType { Name = "Special   ", Id = 5 },
            new ComBoboxType { Name = "Priority  ", Id = 6 },
            new ComBoboxType { Name = "Custom 0  ", Id = 7 },
            new ComBoboxType { Name = "Custom 1  ", Id = 8 },
            new ComBoboxType { Name = "Custom 2  ", Id = 9 },
            new ComBoboxType { Name = "Custom 3  ", Id = 10 },
            new ComBoboxType { Name = "Custom 4  ", Id = 11 },
            new ComBoboxType { Name = "Custom 5  ", Id = 12 },
            new ComBoboxType { Name = "Custom 6  ", Id = 13 },
            new ComBoboxType { Name = "EMERGENCY!", Id = 14 },
        };

        List<ComBoboxType> VoiceAlertList = new()
        {
            new ComBoboxType { Name = "无", Id = 0 },
            new ComBoboxType { Name = "模拟亚音", Id = 1 },
            new ComBoboxType { Name = "数码亚音", Id = 2 },
            new ComBoboxType { Name = "数码亚音反码", Id = 3 },
        };
        /// <summary>
        /// OnShowImg sets ImgSrc and then opens the dialog, so the dialog always shows the most
        /// recently requested symbol.
        /// </summary>
        bool ImgDialog { get; set; }
        string ImgSrc { get; set; }
        protected override Task OnInitializedAsync()
        {
            // The "as" cast gives null when the entry holds some other type, and Model then keeps
            // its default instance.
            var data = CpsHelper.Spec.NR40Cps.NR40_Table[nameof(NR40_AprsSimulate)] as NR40_AprsSimulate;
            if (data != null)
            {
                Model = data;
            }
          
            // Runs from 0 through 15 inclusive. For example, i = 3 gives Id 3 with the label "-3".
            for(int i=0;i<=15;i++)
            {
                if (i == 0)
                    SsidList.Add(new ComBoboxType() { Id = i, Name = " " });         
                else
                    SsidList.Add(new ComBoboxType() { Id = i, Name = (0 - i).ToString() });
            }
            // Each Id is the item's position in its source list, so the value stored for a tone or
            // symbol is that index.
            for (int i = 0; i < ComboboxData.AnalogSubsoneList.Count; i++)
            {
                VoiceAlert_ToneSQLList.Add(new ComBoboxType() { Id = i, Name = ComboboxData.AnalogSubsoneList[i] });
            }

            for (int i = 0; i < ComboboxData.DecNSubsoneList.Count; i++)
            {
                VoiceAlert_DCSList.Add(new ComBoboxType() { Id = i, Name = ComboboxData.DecNSubsoneList[i] });
            }

            for (int i = 0; i < ComboboxData.DecISubsoneList.Count; i++)
            {
                VoiceAlert_DCS_IList.Add(new ComBoboxType() { Id = i, Name = ComboboxData.DecISubsoneList[i] });
            }

            for (int i = 0; i < ComboboxData.APRSSymbolList.Count; i++)
            {
                SymbolList.Add(new ComBoboxType() { Id = i, Name = ComboboxData.APRSSymbolList[i] });
            }

            return base.OnInitializedAsync();
        }
        /// <summary>
        /// Builds the HTML shown for each symbol item. The image number is Id + 1 padded to two
        /// digits, so Id 0 gives symbol_01.png and Id 9 gives symbol_10.png. A null Id is treated
        /// as 0.
        /// </summary>
        private string MySymbolOnItemText(ComBoboxType item)
        {
            return $"<img src='img/spec/NR40/symbol/symbol_{(item.Id.GetValueOrDefault() + 1).ToString("D2")}.png' alt='Icon' height='15' width='15'> {item.Name}";
        }
        void OnShowImg()
        {
            // Uses the same Id + 1 mapping as MySymbolOnItemText. An unset MySymbol therefore
            // shows symbol_01.png.
            ImgSrc = $"img/spec/NR40/symbol/symbol_{(Model.MySymbol.GetValueOrDefault() + 1).ToString("D2")}.png";
            ImgDialog = true;
            StateHasChanged();
        }




        /// <summary>
        /// Filtering comes before the length check. Every character StatusTextVer returns is ASCII,
        /// so each costs one GB2312 byte, and the 60-byte cap keeps at most 60 characters.
        /// </summary>
        void BeaconStatusTextOnInput()
        {
            Model.BeaconStatusText = StatusTextVer(Model.BeaconStatusText);
            if (CommUtil.GetGB2312Encoding().GetByteCount(Model.BeaconStatusText) > 60)
            {
                Model.BeaconStatusText = CommUtil.SubstringByBytes(Model.BeaconStatusText, 60);
            }

        }

        /// <summary>
        /// Follows the same filter-then-cap steps as the beacon status text, with a limit of 64
        /// bytes instead of 60.
        /// </summary>
        void CommentTextOnInput()
        {
            Model.CommentText = StatusTextVer(Model.CommentText);
            if (CommUtil.GetGB2312Encoding().GetByteCount(Model.CommentText) > 64)
            {
                Model.CommentText = CommUtil.SubstringByBytes(Model.CommentText, 64);
            }

        }


        /// <summary>
        /// The type selector maps 0 to the callsign code, 1 to 8 to paths P1 to P4 (two slots
        /// each), 9 to 16 to F1_1 to F1_8, and 17 to 24 to F2_1 to F2_8. Any other value cleans the
        /// code and then drops it.
        /// </summary>
        void CallsignCodeOnInput(string code, int type)
        {
            // Empty input is stored as an empty string, so clearing a field clears the code in the
            // model.
            if (string.IsNullOrEmpty(code))
                code = string.Empty;
            // Only A–Z and 0–9 survive, and lowercase letters are removed rather than converted.
            // For example, "bg7abc" becomes "7". After filtering, each character is one byte, so
            // the 8-byte cap leaves at most 8 characters.
            code = CodeVer(code);
            if (CommUtil.GetGB2312Encoding().GetByteCount(code) > 8)
            {
                code = CommUtil.SubstringByBytes(code, 8);
            }
            switch (type)
            {
                case 0:
                    Model.AprsCommon_CallsignCode = code;
                    break;

                case 1:
                    Model.DigitalPathCode_P1_1 = code;
                    break;
                case 2:
                    Model.DigitalPathCode_P1_2 = code;
                    break;
                case 3:
                    Model.DigitalPathCode_P2_1 = code;
                    break;
                case 4:
                    Model.DigitalPathCode_P2_2 = code;
                    break;
                case 5:
                    Model.DigitalPathCode_P3_1 = code;
                    break;
                case 6:
                    Model.DigitalPathCode_P3_2 = code;
                    break;
                case 7:
                    Model.DigitalPathCode_P4_1 = code;
                    break;
                case 8:
                    Model.DigitalPathCode_P4_2 = code;
                    break;
                case 9:
                    Model.DigitalPathCode_F1_1 = code;
                    break;
                case 10:
                    Model.DigitalPathCode_F1_2 = code;
                    break;
                case 11:
                    Model.DigitalPathCode_F1_3 = code;
                    break;
                case 12:
                    Model.DigitalPathCode_F1_4 = code;
                    break;
                case 13:
                    Model.DigitalPathCode_F1_5 = code;
                    break;
                case 14:
                    Model.DigitalPathCode_F1_6 = code;
                    break;
                case 15:
                    Model.DigitalPathCode_F1_7 = code;
                    break;
                case 16:
                    Model.DigitalPathCode_F1_8 = code;
                    break;
                case 17:
                    Model.DigitalPathCode_F2_1 = code;
                    break;
                case 18:
                    Model.DigitalPathCode_F2_2 = code;
                    break;
                case 19:
                    Model.DigitalPathCode_F2_3 = code;
                    break;
                case 20:
                    Model.DigitalPathCode_F2_4 = code;
                    break;
                case 21:
                    Model.DigitalPathCode_F2_5 = code;
                    break;
                case 22:
                    Model.DigitalPathCode_F2_6 = code;
                    break;
                case 23:
                    Model.DigitalPathCode_F2_7 = code;
                    break;
                case 24:
                    Model.DigitalPathCode_F2_8 = code;
                    break;

                default:
                    break;
            }

            return;
        }

        /// <summary>
        /// If every character is in the allowed set, the text is returned unchanged, keeping any
        /// lowercase letters. Otherwise only the allowed characters are kept and uppercased: "abc中"
        /// becomes "ABC", while "abc" stays "abc". Empty input fails the "+" match and yields an
        /// empty string.
        /// </summary>
        string? StatusTextVer(string code)
        {
            // 使用正则表达式进行匹配
            string regex = "[A-Za-z0-9!@#$%^&*()_+={}\\|;:'\",<.>/? ]";
            string pattern = $"^{regex}+$";
            if (Regex.IsMatch(code, pattern))
            {
                return code;
            }
            else
            {
                // 使用正则表达式过滤出合法字符
                var matches = Regex.Matches(code, regex);
                if (matches.Any())
                {
                    // Each match is a single allowed character, so joining the matches rebuilds
                    // the text with the disallowed characters removed.
                    return string.Join("", matches.Select(l => l.ToString().ToUpper()).ToList());
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the input unchanged when it consists only of uppercase letters and digits.
        /// Otherwise it returns the concatenation of those characters, or an empty string when
        /// there are none.
        /// </summary>
        string? CodeVer(string code)
        {
            // 使用正则表达式进行匹配
            string regex = "^[A-Z0-9]+$";
            string pattern = $"^{regex}$";
            if (Regex.IsMatch(code, pattern))
            {
                return code;
            }
            else
            {
                // 使用正则表达式过滤出合法字符
                var matches = Regex.Matches(code, "[A-Z0-9]");
                if (matches.Any())
                {
                    return string.Join("", matches.Select(l => l.ToString()).ToList());
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            // Queues a snackbar message of the given alert type that is shown for 5000
            // milliseconds.
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

    }
}
