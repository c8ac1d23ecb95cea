/*
 * Holds one band's receive and transmit upper and lower limits as longs.
 */
namespace ZentaRo.Model.Spec
{
    // 单个频段的收发上下限
    public class RA89_BandRange
    {
        public long RxUpper { get; set; }
        public long RxLower { get; set; }
        public long TxUpper { get; set; }
        public long TxLower { get; set; }
    }
}
