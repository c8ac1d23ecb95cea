/*
 * One FM sheet held as public fields; Frequency starts at 400.
 */
namespace ZentaRo.Model.Spec
{
    public class HA1UV_FM
    {
        public int FMSheetIndex;    //FM表的索引
        public bool FMSheetStatus;  //FM状态
        public string FMSheetName = string.Empty;   //FM表的名称
        public decimal Frequency = 400;
    }
}
