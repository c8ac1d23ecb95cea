using System;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 报警信息表
    /// </summary>
    public class HA1G_Emer
    {
        /// <summary>
        /// 报警信息表工作表的序号
        /// </summary>
        public int? AlarmSheetIndex { get; set; } = 0;

        /// <summary>
        /// 报警信息表工作表名称
        /// </summary>
        public string EmerSheetName { get; set; } = string.Empty;

        /// <summary>
        /// 报警序号
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// 报警信息表中的项数
        /// </summary>
        public int? AlarmNum { get; set; }

        /// <summary>
        /// 报警状态
        /// </summary>
        public bool AlarmStatus { get; set; }

        /// <summary>
        /// 报警状态名称
        /// </summary>
        public string AlarmStatusName { get; set; }

        /// <summary>
        /// 发射类型
        /// </summary>
        public int? AlarmType { get; set; } = 1;

        /// <summary>
        /// 发射类型名称
        /// </summary>
        public string AlarmTypeName { get; set; }

        /// <summary>
        /// 报警响应方式
        /// </summary>
        public int? AlarmMode { get; set; } = 0;

        /// <summary>
        /// 报警响应方式名称
        /// </summary>
        public string AlarmModeName { get; set; }

        /// <summary>
        /// 返回频道
        /// </summary>
        public int? AlarmRevertCh { get; set; } = 65535;

        /// <summary>
        /// 返回频道名称
        /// </summary>
        public string AlarmRevertChName { get; set; }

        /// <summary>
        /// 报警铃声模式
        /// </summary>
        public int? AlarmToneMode { get; set; } = 1;

        /// <summary>
        /// 报警铃声模式名称
        /// </summary>
        public string AlarmToneModeName { get; set; }

        /// <summary>
        /// 本地报警
        /// </summary>
        public bool LocalAlarmTone { get; set; } = true;

        /// <summary>
        /// 本地报警名称
        /// </summary>
        public string LocalAlarmToneName { get; set; }

        /// <summary>
        /// 背景信息指示TX
        /// </summary>
        public int? BackgroundTx { get; set; }

        /// <summary>
        /// 背景信息指示TX名称
        /// </summary>
        public string BackgroundTxName { get; set; }

        /// <summary>
        /// 报警总时长
        /// </summary>
        public int? AlarmDuration { get; set; } = 0;

        /// <summary>
        /// 报警总时长名称
        /// </summary>
        public string AlarmDurationName { get; set; }

        /// <summary>
        /// 占空比
        /// </summary>
        public int? AlarmCycle { get; set; } = 0;

        /// <summary>
        /// 占空比名称
        /// </summary>
        public string AlarmCycleName { get; set; }

        /// <summary>
        /// MIC连通时长
        /// </summary>
        public int? AlarmMICTime { get; set; } = 5;

        /// <summary>
        /// MIC连通时长名称
        /// </summary>
        public string AlarmMICTimeName { get; set; }

        /// <summary>
        /// 报警间隔时间
        /// </summary>
        public int? AlarmInterval { get; set; } = 0;

        /// <summary>
        /// 报警间隔时间名称
        /// </summary>
        public string AlarmIntervalName { get; set; }

        /// <summary>
        /// 属性：机器码
        /// </summary>
        public byte[] AlarmId { get; set; }

        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
