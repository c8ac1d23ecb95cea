/*
 * Carries an optional start and end frequency for the RT22; both are null until set.
 */
namespace ZentaRo.Model.Spec
{
    public class RT22_Para
    {
        public decimal? FrequencyStart { get; set; }                     //锁定收发频率起始频率
        public decimal? FrequencyEnd { get; set; }                       //锁定收发频率结束频率
    }
}
