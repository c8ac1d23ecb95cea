namespace ZentaRo.Model.Spec.C3
{
    /// <summary>
    /// Flat settings record with one public read/write property per value, so each field can map
    /// one-to-one by name onto a CsvHelper column or a form field. Every int defaults to zero; only
    /// U1_Frequency carries a non-zero default. Property names are part of that mapping, so
    /// renaming one changes which column or field it binds to. The frequency-tagged properties
    /// encode the point in their name in hertz, for example 136812500 for 136.8125 MHz, and come in
    /// groups of four per point: narrow and wide, each with an On and an Off value. Points step
    /// evenly within each band: 136.8125 to 173.8125 MHz in 9.25 MHz steps, 400.8125 to 469.8125
    /// MHz in 17.25 MHz steps. No range checks exist here, so any int or decimal is accepted and
    /// limits must be enforced by whoever reads or writes the radio.
    /// </summary>
    public class C3_TunerModel
    {

        /// <summary>
        /// 发射功率设置
        /// </summary>
        public int Power_Emission { get; set; }
        /// <summary>
        /// U1频段功率设置 Power1
        /// </summary>
        public int Power_U1_Power1 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power2
        /// </summary>
        public int Power_U1_Power2 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power3
        /// </summary>
        public int Power_U1_Power3 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power4
        /// </summary>
        public int Power_U1_Power4 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power5
        /// </summary>
        public int Power_U1_Power5 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power6
        /// </summary>
        public int Power_U1_Power6 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power7
        /// </summary>
        public int Power_U1_Power7 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power8
        /// </summary>
        public int Power_U1_Power8 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power9
        /// </summary>
        public int Power_U1_Power9 { get; set; }

        /// <summary>
        /// U1频段功率设置 Power10
        /// </summary>
        public int Power_U1_Power10 { get; set; }

        /// <summary>
        /// 频点设置 U1_Frequency
        /// </summary>
        public decimal U1_Frequency { get; set; } = 440.562500m;

        /// <summary>
        /// 带宽设置 BandWidth
        /// </summary>
        public int Frequency_BandWidth { get; set; }

        /// <summary>
        /// 窄带MIC U1_Narrow_MIC
        /// </summary>
        public int U1_Narrow_MIC { get; set; }

        /// <summary>
        /// 窄带TX
        /// </summary>
        public int U1_Narrow_tx { get; set; }

        /// <summary>
        ///窄带CTC
        /// </summary>
        public int U1_Narrow_CTC { get; set; }

        /// <summary>
        /// 窄带CDC
        /// </summary>
        public int U1_Narrow_CDC { get; set; }

        /// <summary>
        /// 宽带MIC
        /// </summary>
        public int U1_Wide_MIC { get; set; }

        /// <summary>
        /// 宽带 U1_Wide_tx
        /// </summary>
        public int U1_Wide_tx { get; set; }

        /// <summary>
        /// 宽带 U1_Wide_CTC
        /// </summary>
        public int U1_Wide_CTC { get; set; }

        /// <summary>
        /// 宽带 U1_Wide_CDC
        /// </summary>
        public int U1_Wide_CDC { get; set; }

        /// <summary>
        /// VOX阈值设置 VOX_Threshold
        /// </summary>
        public int VOX_Threshold { get; set; }

        /// <summary>
        /// 音频和音量 增益设置-高四位 Tone_RxGain1
        /// </summary>
        public int Tone_RxGain1 { get; set; }

        /// <summary>
        /// 音频和音量 增益设置-低四位 Tone_RxGain2
        /// </summary>
        public int Tone_RxGain2 { get; set; }

        /// <summary>
        /// Tone_DACGain, Tone_ToneGain and Tone_Reg carry no description; like the other ints they
        /// start at zero and take any value. Tone_RxGain1 and Tone_RxGain2 are documented as the
        /// high and low four bits of one gain setting, so together they would rebuild a byte as
        /// Tone_RxGain1 * 16 + Tone_RxGain2, for example 3 and 10 giving 58; that only holds while
        /// each stays within 0 to 15, which nothing here enforces.
        /// </summary>
        public int Tone_DACGain { get; set; }

        public int Tone_ToneGain { get; set; }

        public int Tone_Reg { get; set; }

        /// <summary>
        /// 电压等级
        /// </summary>
        public int Voltage { get; set; }
        /// <summary>
        /// 等级
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// V_X_136.8125MHz窄带上行
        /// </summary>
        public int NarrowOn_V1_136812500 { get; set; }

        /// <summary>
        /// V_X_136.8125MHz宽带上行
        /// </summary>
        public int WideOn_V1_136812500 { get; set; }

        /// <summary>
        /// V_X_136.8125MHz窄带下行
        /// </summary>
        public int NarrowOff_V1_136812500 { get; set; }

        /// <summary>
        /// V_X_136.8125MHz宽带下行
        /// </summary>
        public int WideOff_V1_136812500 { get; set; }
        /// <summary>
        /// V_X_146.0625MHz窄带上行
        /// </summary>
        public int NarrowOn_V1_146062500 { get; set; }

        /// <summary>
        /// V_X_146.0625MHz宽带上行
        /// </summary>
        public int WideOn_V1_146062500 { get; set; }

        /// <summary>
        /// V_X_146.0625MHz窄带下行
        /// </summary>
        public int NarrowOff_V1_146062500 { get; set; }

        /// <summary>
        /// V_X_146.0625MHz宽带下行
        /// </summary>
        public int WideOff_V1_146062500 { get; set; }
        /// <summary>
        /// V_X_155.3125MHz窄带上行
        /// </summary>
        public int NarrowOn_V1_155312500 { get; set; }

        /// <summary>
        /// V_X_155.3125MHz宽带上行
        /// </summary>
        public int WideOn_V1_155312500 { get; set; }

        /// <summary>
        /// V_X_155.3125MHz窄带下行
        /// </summary>
        public int NarrowOff_V1_155312500 { get; set; }

        /// <summary>
        /// V_X_155.3125MHz宽带下行
        /// </summary>
        public int WideOff_V1_155312500 { get; set; }
        /// <summary>
        /// V_X_164.5625MHz窄带上行
        /// </summary>
        public int NarrowOn_V1_164562500 { get; set; }

        /// <summary>
        /// V_X_164.5625MHz宽带上行
        /// </summary>
        public int WideOn_V1_164562500 { get; set; }

        /// <summary>
        /// V_X_164.5625MHz窄带下行
        /// </summary>
        public int NarrowOff_V1_164562500 { get; set; }

        /// <summary>
        /// V_X_164.5625MHz宽带下行
        /// </summary>
        public int WideOff_V1_164562500 { get; set; }
        /// <summary>
        /// V_X_173.8125MHz窄带上行
        /// </summary>
        public int NarrowOn_V1_173812500 { get; set; }

        /// <summary>
        /// V_X_173.8125MHz宽带上行
        /// </summary>
        public int WideOn_V1_173812500 { get; set; }

        /// <summary>
        /// V_X_173.8125MHz窄带下行
        /// </summary>
        public int NarrowOff_V1_173812500 { get; set; }

        /// <summary>
        /// V_X_173.8125MHz宽带下行
        /// </summary>
        public int WideOff_V1_173812500 { get; set; }

        /// <summary>
        /// U_X_400.8125MHz窄带上行
        /// </summary>
        public int NarrowOn_U1_400812500 { get; set; }

        /// <summary>
        /// U_X_400.8125MHz宽带上行
        /// </summary>
        public int WideOn_U1_400812500 { get; set; }

        /// <summary>
        /// U_X_400.8125MHz窄带下行
        /// </summary>
        public int NarrowOff_U1_400812500 { get; set; }

        /// <summary>
        /// U_X_400.8125MHz宽带下行
        /// </summary>
        public int WideOff_U1_400812500 { get; set; }
        /// <summary>
        /// U_X_418.0625MHz窄带上行
        /// </summary>
        public int NarrowOn_U1_418062500 { get; set; }

        /// <summary>
        /// U_X_418.0625MHz宽带上行
        /// </summary>
        public int WideOn_U1_418062500 { get; set; }

        /// <summary>
        /// U_X_418.0625MHz窄带下行
        /// </summary>
        public int NarrowOff_U1_418062500 { get; set; }

        /// <summary>
        /// U_X_418.0625MHz宽带下行
        /// </summary>
        public int WideOff_U1_418062500 { get; set; }
        /// <summary>
        /// U_X_435.3125MHz窄带上行
        /// </summary>
        public int NarrowOn_U1_435312500 { get; set; }

        /// <summary>
        /// U_X_435.3125MHz宽带上行
        /// </summary>
        public int WideOn_U1_435312500 { get; set; }

        /// <summary>
        /// U_X_435.3125MHz窄带下行
        /// </summary>
        public int NarrowOff_U1_435312500 { get; set; }

        /// <summary>
        /// U_X_435.3125MHz宽带下行
        /// </summary>
        public int WideOff_U1_435312500 { get; set; }
        /// <summary>
        /// U_X_452.5625MHz窄带上行
        /// </summary>
        public int NarrowOn_U1_452562500 { get; set; }

        /// <summary>
        /// U_X_452.5625MHz宽带上行
        /// </summary>
        public int WideOn_U1_452562500 { get; set; }

        /// <summary>
        /// U_X_452.5625MHz窄带下行
        /// </summary>
        public int NarrowOff_U1_452562500 { get; set; }

        /// <summary>
        /// U_X_452.5625MHz宽带下行
        /// </summary>
        public int WideOff_U1_452562500 { get; set; }
        /// <summary>
        /// U_X_469.8125MHz窄带上行
        /// </summary>
        public int NarrowOn_U1_469812500 { get; set; }

        /// <summary>
        /// U_X_469.8125MHz宽带上行
        /// </summary>
        public int WideOn_U1_469812500 { get; set; }

        /// <summary>
        /// U_X_469.8125MHz窄带下行
        /// </summary>
        public int NarrowOff_U1_469812500 { get; set; }

        /// <summary>
        /// U_X_469.8125MHz宽带下行
        /// </summary>
        public int WideOff_U1_469812500 { get; set; }

    }
}
