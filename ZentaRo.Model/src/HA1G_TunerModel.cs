namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Factory tuning values. Each band (V1, V2, U1) has 15 power steps, narrow and wide modulation
    /// gains, and squelch open and close thresholds in AD units. The digits in each threshold name
    /// give the tuning point in Hz, for example NarrowOn_V1_136000000 is 136 MHz. V1 has nine
    /// points from 136 to 174 MHz, V2 has one at 223.5 MHz, and U1 has eight from 400 to 470 MHz.
    /// The closing V1_Frequency, V2_Frequency and U1_Frequency values are in MHz, unlike the Hz in
    /// the names. Every int defaults to 0, so an unfilled model carries zero thresholds and zero
    /// power.
    /// </summary>
    public class HA1G_TunerModel
    {
        /// <summary>
        /// 发射功率总计
        /// </summary>
        public  int Power_Emission { get; set; }
        /// <summary>
        /// VHF――发射功率
        /// </summary>
        public  int Power_V1_Power1 { get; set; }
        /// <summary>
        /// Power steps 2 to 15 of band V1 follow the same layout as step 1. Renaming a step breaks
        /// any mapping that matches by property name.
        /// </summary>
        public  int Power_V1_Power2 { get; set; }
        public  int Power_V1_Power3 { get; set; }
        public  int Power_V1_Power4 { get; set; }
        public  int Power_V1_Power5 { get; set; }
        public  int Power_V1_Power6 { get; set; }
        public  int Power_V1_Power7 { get; set; }
        public  int Power_V1_Power8 { get; set; }
        public  int Power_V1_Power9 { get; set; }
        public  int Power_V1_Power10 { get; set; }
        public  int Power_V1_Power11 { get; set; }
        public  int Power_V1_Power12 { get; set; }
        public  int Power_V1_Power13 { get; set; }
        public  int Power_V1_Power14 { get; set; }
        public  int Power_V1_Power15 { get; set; }

        /// <summary>
        /// V2频段――发射功率
        /// </summary>
        public  int Power_V2_Power1 { get; set; }
        /// <summary>
        /// Power steps 2 to 15 of band V2 follow the same layout as step 1.
        /// </summary>
        public  int Power_V2_Power2 { get; set; }
        public  int Power_V2_Power3 { get; set; }
        public  int Power_V2_Power4 { get; set; }
        public  int Power_V2_Power5 { get; set; }
        public  int Power_V2_Power6 { get; set; }
        public  int Power_V2_Power7 { get; set; }
        public  int Power_V2_Power8 { get; set; }
        public  int Power_V2_Power9 { get; set; }
        public  int Power_V2_Power10 { get; set; }
        public  int Power_V2_Power11 { get; set; }
        public  int Power_V2_Power12 { get; set; }
        public  int Power_V2_Power13 { get; set; }
        public  int Power_V2_Power14 { get; set; }
        public  int Power_V2_Power15 { get; set; }

        /// <summary>
        /// UHF——发射功率
        /// </summary>
        public  int Power_U1_Power1 { get; set; }
        /// <summary>
        /// Power steps 2 to 15 of band U1 follow the same layout as step 1.
        /// </summary>
        public  int Power_U1_Power2 { get; set; }
        public  int Power_U1_Power3 { get; set; }
        public  int Power_U1_Power4 { get; set; }
        public  int Power_U1_Power5 { get; set; }
        public  int Power_U1_Power6 { get; set; }
        public  int Power_U1_Power7 { get; set; }
        public  int Power_U1_Power8 { get; set; }
        public  int Power_U1_Power9 { get; set; }
        public  int Power_U1_Power10 { get; set; }
        public  int Power_U1_Power11 { get; set; }
        public  int Power_U1_Power12 { get; set; }
        public  int Power_U1_Power13 { get; set; }
        public  int Power_U1_Power14 { get; set; }
        public  int Power_U1_Power15 { get; set; }

        /// <summary>
        /// 带宽数值
        /// BW  1:N   0:W
        /// </summary>
        public  int Frequency_BandWidth { get; set; }

        /// <summary>
        /// VHF窄宽带
        /// </summary>
        public  int V1_Narrow_MIC { get; set; }
        /// <summary>
        /// Narrow-band TX, CTC and CDC values for V1. Each wide-band set below repeats these four
        /// fields per band.
        /// </summary>
        public  int V1_Narrow_tx { get; set; }
        public  int V1_Narrow_CTC { get; set; }
        public  int V1_Narrow_CDC { get; set; }
        /// <summary>
        /// VHF宽带
        /// </summary>
        public  int V1_Wide_MIC { get; set; }
        /// <summary>
        /// Wide-band TX, CTC and CDC values for V1.
        /// </summary>
        public  int V1_Wide_tx { get; set; }
        public  int V1_Wide_CTC { get; set; }
        public  int V1_Wide_CDC { get; set; }
        /// <summary>
        /// VHF窄宽带
        /// </summary>
        public  int V2_Narrow_MIC { get; set; }
        /// <summary>
        /// Narrow-band values for V2. The summary above says VHF, but the field prefix is V2.
        /// </summary>
        public  int V2_Narrow_tx { get; set; }
        public  int V2_Narrow_CTC { get; set; }
        public  int V2_Narrow_CDC { get; set; }
        /// <summary>
        /// VHF宽带
        /// </summary>
        public  int V2_Wide_MIC { get; set; }
        /// <summary>
        /// Wide-band values for V2.
        /// </summary>
        public  int V2_Wide_tx { get; set; }
        public  int V2_Wide_CTC { get; set; }
        public  int V2_Wide_CDC { get; set; }
        /// <summary>
        /// UHF窄宽带
        /// </summary>
        public  int U1_Narrow_MIC { get; set; }
        /// <summary>
        /// Narrow-band values for U1.
        /// </summary>
        public  int U1_Narrow_tx { get; set; }
        public  int U1_Narrow_CTC { get; set; }
        public  int U1_Narrow_CDC { get; set; }
        /// <summary>
        /// UHF宽带
        /// </summary>
        public  int U1_Wide_MIC { get; set; }
        /// <summary>
        /// Wide-band values for U1.
        /// </summary>
        public  int U1_Wide_tx { get; set; }
        public  int U1_Wide_CTC { get; set; }
        public  int U1_Wide_CDC { get; set; }

        /// <summary>
        /// VOX 阈值
        /// </summary>
        public  int VOX_Threshold { get; set; }

        /// <summary>
        /// 数值1
        /// </summary>
        public  int Tone_RxGain1 { get; set; }

        /// <summary>
        /// 数值2
        /// </summary>
        public  int Tone_RxGain2 { get; set; } 

        /// <summary>
        /// 数值3
        /// </summary>
        public  int Tone_DACGain { get; set; } 

        /// <summary>
        /// 数值4
        /// </summary>
        public  int Tone_ToneGain { get; set; }

        /// <summary>
        /// 数值5
        /// </summary>
        public  int Tone_Reg { get; set; }

        /// <summary>
        /// 电压
        /// </summary>
        public  int Voltage { get; set; }

        /// <summary>
        /// 亮度
        /// </summary>
        public  int Level { get; set; }

        /// <summary>
        /// V1频段第一组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_136000000 { get; set; }

        /// <summary>
        /// V1频段第一组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_136000000 { get; set; }

        /// <summary>
        /// V1频段第一组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V1_136000000 { get; set; }

        /// <summary>
        /// V1频段第一组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_136000000 { get; set; }
        /// <summary>
        /// V1频段第二组频率法窄频开启静必阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_141000000 { get; set; }
        /// <summary>
        /// V1频段第二组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_141000000 { get; set; }
        /// <summary>
        /// V1频段第二组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V1_141000000 { get; set; }
        /// <summary>
        /// V1频段第二组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_141000000 { get; set; }
        /// <summary>
        /// V1频段第三组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_146000000 { get; set; }
        /// <summary>
        /// V1频段第三组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_146000000 { get; set; }
        /// <summary>
        /// V1频段第三组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V1_146000000 { get; set; }
        /// <summary>
        /// V1频段第三组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_146000000 { get; set; }
        /// <summary>
        /// V1频段第四组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_151000000 { get; set; }
        /// <summary>
        /// V1频段第四组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_151000000 { get; set; }
        /// <summary>
        /// V1频段第四组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public int NarrowOff_V1_151000000 { get; set; }
        /// <summary>
        /// V1频段第四组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_151000000 { get; set; }
        /// <summary>
        /// V1频段第五组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_156000000 { get; set; }
        /// <summary>
        /// V1频段第五组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_156000000 { get; set; }
        /// <summary>
        /// V1频段第五组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V1_156000000 { get; set; }
        /// <summary>
        /// V1频段第五组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_156000000 { get; set; }
        /// <summary>
        /// V1频段第六组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_161000000 { get; set; }
        /// <summary>
        /// V1频段第六组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_161000000 { get; set; }
        /// <summary>
        /// V1频段第六组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V1_161000000 { get; set; }
        /// <summary>
        /// V1频段第六组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_161000000 { get; set; }
        /// <summary>
        /// V1频段第七组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_166000000 { get; set; }
        /// <summary>
        /// V1频段第七组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_166000000 { get; set; }
        /// <summary>
        /// V1频段第七组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V1_166000000 { get; set; }
        /// <summary>
        /// V1频段第七组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_166000000 { get; set; }
        /// <summary>
        /// V1频段第八组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_171000000 { get; set; }
        /// <summary>
        /// V1频段第八组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_171000000 { get; set; }
        /// <summary>
        /// V1频段第八组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V1_171000000 { get; set; }
        /// <summary>
        /// V1频段第八组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_171000000 { get; set; }
        /// <summary>
        /// V1频段第九组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V1_174000000 { get; set; }
        /// <summary>
        /// V1频段第九组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V1_174000000 { get; set; }
        /// <summary>
        /// V1频段第九组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V1_174000000 { get; set; }
        /// <summary>
        /// V1频段第九组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V1_174000000 { get; set; }
        /// <summary>
        /// V2频段第一组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_V2_223500000 { get; set; }
        /// <summary>
        /// V2频段第一组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_V2_223500000 { get; set; }
        /// <summary>
        /// V2频段第一组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_V2_223500000 { get; set; }
        /// <summary>
        /// V2频段第一组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_V2_223500000 { get; set; }
        /// <summary>
        /// U1频段第一组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_U1_400000000 { get; set; }
        /// <summary>
        /// U1频段第一组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_U1_400000000 { get; set; }
        /// <summary>
        /// U1频段第一组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_U1_400000000 { get; set; }
        /// <summary>
        /// U1频段第一组频率关带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_U1_400000000 { get; set; }
        /// <summary>
        /// U1频段第二组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_U1_410000000 { get; set; }
        /// <summary>
        /// U1频段第二组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_U1_410000000 { get; set; }
        /// <summary>
        /// U1频段第二组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_U1_410000000 { get; set; }
        /// <summary>
        /// U1频段第二组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_U1_410000000 { get; set; }
        /// <summary>
        /// U1频段第三组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_U1_420000000 { get; set; }
        /// <summary>
        /// U1频段第三组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_U1_420000000 { get; set; }
        /// <summary>
        /// U1频段第三组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_U1_420000000 { get; set; }
        /// <summary>
        /// U1频段第三组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_U1_420000000 { get; set; }
        /// <summary>
        /// U1频段第四组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_U1_430000000 { get; set; }
        /// <summary>
        /// U1频段第四组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_U1_430000000 { get; set; }
        /// <summary>
        /// U1频段第四组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_U1_430000000 { get; set; }
        /// <summary>
        /// U1频段第四组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_U1_430000000 { get; set; }
        /// <summary>
        /// U1频段第五组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_U1_440000000 { get; set; }
        /// <summary>
        /// U1频段第五组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_U1_440000000 { get; set; }
        /// <summary>
        /// U1频段第五组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_U1_440000000 { get; set; }
        /// <summary>
        /// U1频段第五组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_U1_440000000 { get; set; }
        /// <summary>
        /// U1频段第六组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_U1_450000000 { get; set; }
        /// <summary>
        /// U1频段第六组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_U1_450000000 { get; set; }
        /// <summary>
        /// U1频段第六组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_U1_450000000 { get; set; }
        /// <summary>
        /// U1频段第六组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_U1_450000000 { get; set; }
        /// <summary>
        /// U1频段第七组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_U1_460000000 { get; set; }
        /// <summary>
        /// U1频段第七组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_U1_460000000 { get; set; }
        /// <summary>
        /// U1频段第七组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_U1_460000000 { get; set; }
        /// <summary>
        /// U1频段第七组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_U1_460000000 { get; set; }
        /// <summary>
        /// U1频段第八组频率窄带开启静噪阈值 AD值
        /// </summary>
        public  int NarrowOn_U1_470000000 { get; set; }
        /// <summary>
        /// U1频段第八组频率宽带开启静噪阈值 AD值
        /// </summary>
        public  int WideOn_U1_470000000 { get; set; }
        /// <summary>
        /// U1频段第八组频率窄带关闭静噪阈值 AD值
        /// </summary>
        public  int NarrowOff_U1_470000000 { get; set; }
        /// <summary>
        /// U1频段第八组频率宽带关闭静噪阈值 AD值
        /// </summary>
        public  int WideOff_U1_470000000 { get; set; }

        /// <summary>
        /// 普频第一组频率
        /// </summary>
        public  decimal V1_Frequency { get; set; } = 144.5625M;

        /// <summary>
        /// V2第一组频率
        /// </summary>
        public  decimal V2_Frequency { get; set; } = 222.5625M;

        /// <summary>
        /// UHF第一组频率
        /// </summary>
        public  decimal U1_Frequency { get; set; } = 440.5625M;

    }
}
