namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Sixteen values, one for each code digit 0 to F. They are held as decimal so entered values
    /// keep their exact decimal digits, and all start at 0.
    /// </summary>
    public class H1_FiveTone
    {
        /// <summary>
        /// 识别码数值0
        /// </summary>
        public decimal FiveToneZero { get; set; }
        /// <summary>
        /// 识别码数值1
        /// </summary>
        public decimal FiveToneOne { get; set; }
        /// <summary>
        /// 识别码数值2
        /// </summary>
        public decimal FiveToneTwo { get; set; }
        /// <summary>
        /// 识别码数值3
        /// </summary>
        public decimal FiveToneThree { get; set; }
        /// <summary>
        /// 识别码数值4
        /// </summary>
        public decimal FiveToneFour { get; set; }
        /// <summary>
        /// 识别码数值5
        /// </summary>
        public decimal FiveToneFive { get; set; }
        /// <summary>
        /// 识别码数值6
        /// </summary>
        public decimal FiveToneSix { get; set; }
        /// <summary>
        /// 识别码数值7
        /// </summary>
        public decimal FiveToneSeven { get; set; }
        /// <summary>
        /// 识别码数值8
        /// </summary>
        public decimal FiveToneEight { get; set; }
        /// <summary>
        /// 识别码数值9
        /// </summary>
        public decimal FiveToneNine { get; set; }
        /// <summary>
        /// 识别码数值A
        /// </summary>
        public decimal FiveToneA { get; set; }
        /// <summary>
        /// 识别码数值B
        /// </summary>
        public decimal FiveToneB { get; set; }
        /// <summary>
        /// 识别码数值C
        /// </summary>
        public decimal FiveToneC { get; set; }
        /// <summary>
        /// 识别码数值D
        /// </summary>
        public decimal FiveToneD { get; set; }
        /// <summary>
        /// 识别码数值E
        /// </summary>
        public decimal FiveToneE { get; set; }
        /// <summary>
        /// 识别码数值F
        /// </summary>
        public decimal FiveToneF { get; set; }
    }
}
