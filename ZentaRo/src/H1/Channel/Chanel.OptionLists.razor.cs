/*
 * Holds the option lists behind the channel editor's drop-downs, each a set of ComBoboxType
 * Name/Id pairs built by field initializers, together with injected services, paging counters and
 * small helpers. SubstringByBytes shortens text to fit a byte budget under the encoding from
 * GetGB2312Encoding, keeping whole characters only. The TranslateComboName methods,
 * TranslateExportName and IsImportContactType run names through T. ApplyChannelContactList ties a
 * channel's contact-type Id to one of two shared contact lists. The Id values in
 * TXContactNameTypeList (0 and 1) match the test in ApplyChannelContactList, and its Id 1 name
 * matches the text IsImportContactType compares against.
 */
using Masa.Blazor;
using System;
using System.Collections.Generic;
using BlazorDatasheet.Core.Commands;
using ZentaRo.Model.VM;
using Microsoft.AspNetCore.Components;
using ZentaRo.Utils;
using BlazorDatasheet.Core.FormulaParser;
using BlazorDatasheet.Formula.Core.Interpreter.References;

using System.Numerics;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Services;
using BlazorComponent;
using static System.Reflection.Metadata.BlobBuilder;
using System.Text;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;
using Mxl.Web.Global;

namespace ZentaRo.Pages.H1.Channel
{
    public partial class Chanel: ProComponentBase
    {
        /// <summary>
        /// 按字节截取字符串
        /// </summary>
        /// <param name="value">原始字符串</param>
        /// <param name="byteLength">要截取的字节长度</param>
        /// <returns>截取后的字符串</returns>
        public string SubstringByBytes(string value, int byteLength)
        {
            // A null or empty input, or a zero or negative byte budget, yields an empty string
            // rather than throwing.
            if (string.IsNullOrEmpty(value) || byteLength <= 0)
            {
                // The empty result here is a fresh empty string, not the input, so a null argument
                // never comes back as null.
                return string.Empty;
            }

            // 获取 GB2312 编码
            Encoding gb2312 = GetGB2312Encoding();

            // 将字符串转换为字节数组
            byte[] bytes = gb2312.GetBytes(value);

            // 如果字节数组长度小于或等于目标长度，直接返回原字符串
            if (bytes.Length <= byteLength)
            {
                // When the whole encoded string already fits, the original instance is returned
                // unchanged and the per-character loop is skipped.
                return value;
            }

            // 逐字符统计字节数，直到达到目标长度
            int totalBytes = 0;
            // charCount counts only the characters whose cumulative byte total still fits, so it
            // is the length passed to Substring.
            int charCount = 0;
            // Example: with one byte per ASCII character and two per Chinese character, "ab中文"
            // with byteLength 3 gives running totals 1, 2, then 4; the third step passes 3, so
            // charCount stays 2 and "ab" is returned.
            for (int i = 0; i < value.Length; i++)
            {
                // Each UTF-16 char is encoded on its own, so the running total grows by that
                // character's byte count under the same encoding used for the whole-string check.
                totalBytes += gb2312.GetByteCount(value[i].ToString()); // 对于 GB2312 编码，字符可能占用 1 或 2 个字节
                // The check runs before charCount is incremented, so a two-byte character that
                // would cross the limit is dropped whole and the result never exceeds byteLength
                // bytes.
                if (totalBytes > byteLength)
                {
                    // Stopping at the first overflow keeps the result a prefix; later shorter
                    // characters that might still fit are not considered.
                    break;
                }
                charCount++;
            }

            // 截取字符串并返回
            return value.Substring(0, charCount);
        }

        /// <summary>
        /// Blazor assigns these [Inject] properties after construction and before lifecycle methods
        /// run, so they are null inside the constructor.
        /// </summary>
        [Inject]
        private IJSRuntime JS { get; set; }
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject]
        private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }


        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }





        /// <summary>
        /// Paging values: _page, pageLength and RealpageLength all start at 1, while PageListLen is
        /// a plain field fixed at 8.
        /// </summary>
        private int _page { get; set; } = 1;
        private int PageListLen = 8;
        private int pageLength { get; set; } = 1;
        private int RealpageLength { get; set; } = 1;

        /// <summary>
        /// 信道分类
        /// </summary>
        public List<LinkageComBoboxType> ChTypeList = new List<LinkageComBoboxType>();
        /// <summary>
        /// 发射联系人类型
        /// </summary>
        public List<ComBoboxType> TXContactNameTypeList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="本地联系人",Id=0},
            new ComBoboxType(){Name="导入联系人",Id=1},

        };

        /// <summary>
        /// 通话功率
        /// </summary>
        public List<ComBoboxType> PowerList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="低",Id=0},
            new ComBoboxType(){Name="中" ,Id=1},
            new ComBoboxType(){Name="高",Id=2}
        };
        /// <summary>
        /// 带宽
        /// </summary>
        public List<ComBoboxType> BandWidthList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="12.5KHz" ,Id=0},
            new ComBoboxType(){Name="25KHz",Id=1}
        };
        /// <summary>
        /// 发射联系人
        /// </summary>
        public List<ComBoboxType> TXContactNameList = new List<ComBoboxType>();
        /// <summary>
        /// 发射联系人搜索结果
        /// </summary>
        public List<ComBoboxType> TXContactNames = new List<ComBoboxType>();
        /// <summary>
        /// 本机ID
        /// </summary>
        public List<ComBoboxType> RadioIDList = new List<ComBoboxType> {
            new ComBoboxType(){Name="无",Id=0}
        };

        /// <summary>
        /// 可选信令
        /// </summary>
        public List<ComBoboxType> OptionSignalList = new List<ComBoboxType> {
             new ComBoboxType(){Name="无",Id=0},
             new ComBoboxType(){Name="双音多频",Id=1}
        };
        /// <summary>
        /// 信道忙锁定
        /// </summary>
        public List<ComBoboxType> BusyLockDig = new List<ComBoboxType> {
             new ComBoboxType(){Name="允许发射",Id=0},
             new ComBoboxType(){Name="信道空闲",Id=1},
             new ComBoboxType(){Name="色码空闲",Id=2},
             new ComBoboxType(){Name="RXOnly",Id=3}
        };
        /// <summary>
        /// Uses the same Ids 0 to 3 as BusyLockDig and differs only in the name of the Id 2 entry,
        /// so one stored Id shows a different label depending on which list is bound.
        /// </summary>
        public List<ComBoboxType> BusyLockAna = new List<ComBoboxType> {
             new ComBoboxType(){Name="允许发射",Id=0},
             new ComBoboxType(){Name="信道空闲",Id=1},
             new ComBoboxType(){Name="亚音不匹配",Id=2},
             new ComBoboxType(){Name="RXOnly",Id=3}
        };

        /// <summary>
        /// 扫描列表
        /// </summary>
        public List<ComBoboxType> ScanList = new List<ComBoboxType> {
             new ComBoboxType(){Name="None",Id=0}
        };

        /// <summary>
        /// 发射超时
        /// </summary>
        public List<ComBoboxType> TxTimeoutTimeList = new List<ComBoboxType> { new ComBoboxType { Name = "无限制", Id = 0 } };
        /// <summary>
        /// 发射身份确认
        /// </summary>
        public List<ComBoboxType> PTTIDList = new List<ComBoboxType>() {
             new ComBoboxType(){Name="Close",Id=0},
             new ComBoboxType(){Name="BOT",Id=1},
             new ComBoboxType(){Name="EOT",Id=2},
             new ComBoboxType(){Name="16204",Id=3}
        };

        /// <summary>
        /// 接收信令系统
        /// </summary>
        public List<ComBoboxType> RXSignalingSystemList = new List<ComBoboxType>();
        /// <summary>
        /// 发射信令系统
        /// </summary>
        public List<ComBoboxType> TXSignalingSystemList = new List<ComBoboxType> {
             new ComBoboxType(){Name="None",Id=0}
        };

        /// <summary>
        /// 接收静噪模式
        /// </summary>
        public List<ComBoboxType> RxSqlModeList = new List<ComBoboxType>() {
             new ComBoboxType(){Name="AlarmToneMode_CarrierWave",Id=0},
             new ComBoboxType(){Name="11870",Id=1},
             new ComBoboxType(){Name="11871",Id=2},
             new ComBoboxType(){Name="11872",Id=3}
        };
        /// <summary>
        /// 监测静噪模式
        /// </summary>
        public List<ComBoboxType> MoniSqlModeList = new List<ComBoboxType>() {
             new ComBoboxType(){Name="AlarmToneMode_CarrierWave",Id=0},
             new ComBoboxType(){Name="11869",Id=1}
        };
        /// <summary>
        /// 信道切换静噪模式
        /// </summary>
        public List<ComBoboxType> ChChangeSqlModeList = new List<ComBoboxType>() {
             new ComBoboxType(){Name="RxSquelchMode",Id=0},
             new ComBoboxType(){Name="MonitorSquelchMode",Id=1}
        };
        /// <summary>
        /// 静噪灵敏度
        /// </summary>
        public List<ComBoboxType> SqlLevelList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="11873",Id=0},
            new ComBoboxType(){Name="11874",Id=1},
            new ComBoboxType(){Name="11875",Id=2}
        };
        /// <summary>
        /// 模拟报警系统
        /// </summary>
        public List<ComBoboxType> AnaAlarmSysList = new List<ComBoboxType>
        {
            new ComBoboxType(){Name="None",Id=0}
        };
        /// <summary>
        /// 接收静噪复位模式
        /// </summary>
        public List<ComBoboxType> RstModeList = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name="11876",Id=0},
            new ComBoboxType(){Name="11877",Id=1},
            new ComBoboxType(){Name="11878",Id=2},
            new ComBoboxType(){Name="11879",Id=3}
        };
        /// <summary>
        /// 紧急呼叫系统
        /// </summary>
        public List<ComBoboxType> EmergencySystemList = new List<ComBoboxType> {
             new ComBoboxType(){Name="None",Id=0}
        };
        /// <summary>
        /// DMR颜色色码
        /// </summary>
        public List<ComBoboxType> ColorCodeList = new List<ComBoboxType>();
        /// <summary>
        /// 时隙操作
        /// </summary>
        public List<ComBoboxType> SlotOperationList = new List<ComBoboxType>() {
            new ComBoboxType(){Name="时隙 1",Id=0},
            new ComBoboxType(){Name="时隙 2",Id=1}
        };

        /// <summary>
        /// DMR通信模式
        /// </summary>
        public List<ComBoboxType> DMR_ModeList = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name="单工",Id=0},
            new ComBoboxType(){Name="中继",Id=1},
            new ComBoboxType(){Name="双时隙",Id=2}
        };


        /// <summary>
        /// DMR接收组呼列表
        /// </summary>
        public List<ComBoboxType> RxGroupList = new List<ComBoboxType>
        {
            new ComBoboxType(){Name="None",Id=0}
        };
        /// <summary>
        /// 数字加密类型
        /// </summary>
        public List<ComBoboxType> EncryptTypeList = new List<ComBoboxType>
        {
            new ComBoboxType(){Name="基本",Id=0},
            new ComBoboxType(){Name="AES",Id=1},
            new ComBoboxType(){Name="ARC4",Id=2},
        };

        /// <summary>
        /// 加密密钥
        /// </summary>
        public List<ComBoboxType> EncryptKeyList = new List<ComBoboxType>
        {
            new ComBoboxType(){Name="None",Id=0}
        };




        /// <summary>
        /// These two lists are handed out by reference in ApplyChannelContactList, so every channel
        /// pointing at one of them sees any change made to it.
        /// </summary>
        private List<ComBoboxType> LocalContactList = new List<ComBoboxType>();
        private List<ComBoboxType> ImportContactList = new List<ComBoboxType>();


        /// <summary>
        /// Clears the dialog flag and calls StateHasChanged so the component re-renders and the
        /// change shows even when the call does not come from a UI event.
        /// </summary>
        private void OnCancel()
        {
            dialog = false;
            StateHasChanged();
        }



        /// <summary>
        /// The constructor body is empty; the option lists above are already built by their field
        /// initializers, which run before it.
        /// </summary>
        public Chanel()
        {

        }

        /// <summary>
        /// Overwrites Name in place with T(Name); the entry loses its previous text, so applying
        /// this twice to the same item feeds the already-converted name back into T.
        /// </summary>
        private void TranslateComboName1(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        /// <summary>
        /// Same in-place rewrite as TranslateComboName1; each numbered variant has an identical
        /// body.
        /// </summary>
        private void TranslateComboName2(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName3(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName4(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName5(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName6(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName7(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName8(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName9(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName10(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName11(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName12(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName13(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName14(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName15(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName16(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName17(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName18(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName19(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName20(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName21(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        private void TranslateComboName22(ComBoboxType l)
        {
            l.Name = T(l.Name);
        }

        /// <summary>
        /// Clears IsEdit and picks the contact list by type: 1 selects ImportContactList, and any
        /// other value, including 0 or an unexpected number, falls back to LocalContactList.
        /// </summary>
        private void ApplyChannelContactList(H1_Channel l)
        {
            l.IsEdit = false;
            // The list is assigned by reference, not copied, so the channel shares the page's list
            // instance.
            l.TXContactNameList = l.TXContactNameType == 1 ? ImportContactList : LocalContactList;
        }

        /// <summary>
        /// Unlike the TranslateComboName methods, this leaves Name untouched and writes T(Name)
        /// into ExportName, so it can be run repeatedly with the same result.
        /// </summary>
        private void TranslateExportName(CSVModel l)
        {
            l.ExportName = T(l.Name);
        }

        /// <summary>
        /// Detects the import type by display text rather than by TXContactNameType, comparing
        /// against T applied to the same text used for Id 1 in TXContactNameTypeList.
        /// </summary>
        private bool IsImportContactType(H1_Channel l)
        {
            // string.Equals here is ordinal and case-sensitive, and a null TXContactNameTypeName
            // throws NullReferenceException rather than returning false.
            return l.TXContactNameTypeName.Equals(T("导入联系人"));
        }
    }
}
