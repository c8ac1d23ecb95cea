using Mxl.Web.Global;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.NR40.Channel
{
    /// <summary>
    /// The steps ShowDlg runs on the channel copy before the dialog opens. The channel keeps each
    /// setting twice, as a stored number and as the text shown for it, so each step writes the text
    /// for its settings from the dialog's lists.
    /// </summary>
    public partial class ChannelEdit : ProComponentBase
    {
        /// <summary>
        /// Tone type of the decode tone, from its text: 0 off, 1 a CTCSS tone (not starting with
        /// "D"), 2 a "D…N" code, 3 any other "D" code. The type picks the list of tones offered.
        /// </summary>
        private void SetDecSubToneType()
        {
            Model.DecSubToneType = GetSubToneType(Model.DecSubTone, Model.DecSubToneStr);
            Model.DecSubToneTypeName = GetName(DecSubToneTypeList, Model.DecSubToneType, Model.DecSubToneTypeName);
        }

        private void SetEncSubToneType()
        {
            Model.EncSubToneType = GetSubToneType(Model.EncSubTone, Model.EncSubToneStr);
        }

        private static int GetSubToneType(int? tone, string toneStr)
        {
            if (tone == 0 || string.IsNullOrEmpty(toneStr))
            {
                return 0;
            }
            return !toneStr.StartsWith("D") ? 1 : toneStr.EndsWith("N") ? 2 : 3;
        }

        private void SetColorCode()
        {
            Model.ColorCodeName = GetName(ColorCodeList, Model.ColorCode, Model.ColorCodeName);
        }

        private void SetReStartTime()
        {
            Model.RstModeName = GetName(RstModeList, Model.RstMode, Model.RstModeName);
            Model.RstTimeName = Model.RstTime?.ToString();
        }

        private void SetAnaAlarmSys()
        {
            Model.AnaAlarmSysName = GetName(AnaAlarmSysList, Model.AnaAlarmSys, Model.AnaAlarmSysName);
            Model.EmergencySystemName = GetName(EmergencySystemList, Model.EmergencySystem, Model.EmergencySystemName);
        }

        /// <summary>
        /// Message confirmation (DMS) and ranging (GPS) are on/off settings.
        /// </summary>
        private void SetDMS_GPS()
        {
            Model.MessageAffirmName = Model.MessageAffirm ? T("开启") : T("关闭");
            Model.RangingName = Model.Ranging ? T("开启") : T("关闭");
        }

        private void SetSqlMode()
        {
            Model.RxSqlModeName = GetName(RxSqlModeList, Model.RxSqlMode, Model.RxSqlModeName);
            Model.MoniSqlModeName = GetName(MoniSqlModeList, Model.MoniSqlMode, Model.MoniSqlModeName);
            Model.ChChangeSqlModeName = GetName(ChChangeSqlModeList, Model.ChChangeSqlMode, Model.ChChangeSqlModeName);
            Model.SqlLevelName = GetName(SqlLevelList, Model.SqlLevel, Model.SqlLevelName);
        }

        /// <summary>
        /// The ID a digital channel calls with, and the DMR mode it works in.
        /// </summary>
        private void SetDMRSelectIDType()
        {
            Model.RadioIDName = GetName(RadioIDList, Model.RadioID, Model.RadioIDName);
            Model.DMR_ModeName = GetName(DMRModeList, Model.DMR_Mode, Model.DMR_ModeName);
        }

        /// <summary>
        /// Text of the entry whose Id is the stored value; a value the list does not hold keeps the
        /// text the channel has.
        /// </summary>
        private static string GetName(List<ComBoboxType> list, int? id, string name)
        {
            return list?.Find(l => l.Id.Equals(id))?.Name ?? name;
        }
    }
}
