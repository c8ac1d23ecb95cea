/*
 * Holds a parameter value, two key ids, a decode-type string and a group-call flag. The ints start
 * at 0 and the flag starts false.
 */
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    public class NR40_FiveSystemPara
    {
        public int Parameter { get; set; }

        public int KeyId { get; set; }
        
        public int LooseKeyId { get; set; }

        /// <summary>
        /// 前端显示使用
        /// </summary>
        public string DecodType { get; set; }
        
        public bool GroupCallCode { get; set; }
        

       
    }
}
