namespace ZentaRo.Model.Spec.NR40.List
{
    /// <summary>
    /// This is a simple class for dtmf dial code
    /// </summary>
    public class NR40_DTMFDialCode
    {
        /// <summary>
        /// Length is stored apart from Code, so it can differ from Code.Length. Readers should not
        /// assume the two match.
        /// </summary>
        public byte[] Code { get; set; }
        public byte Length { get; set; }

        /// <summary>
        /// Further raw bytes kept alongside the code.
        /// </summary>
        public byte[] Reversed { get; set; }
    }
}
