/*
 * Holds three independent boolean flags, all false on a new instance.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_FuncCtrl
    {
        public bool IsStunRxAndTx { get; set; }
        public bool IsStunRx { get; set; }
        public bool IsStunTx { get; set; }
    }
}
