namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Both codes default to 0, which is ID for the receiving party and Contact Name for the
    /// format.
    /// </summary>
    public class H1_TalkAlias
    {
        /// <summary>
        /// 接收通话方
        /// 0--ID
        /// 1--Alias
        /// </summary>
        public int? RxAlias { get; set; } = 0;

        /// <summary>
        /// 通话对象格式
        /// 0--Contact Name
        /// 1--Minitor
        /// </summary>
        public int? AliasFomat { get; set; } = 0;
        /// <summary>
        /// 接收方振铃
        /// </summary>
        public bool TalkAlias { get; set; }

    }
}
