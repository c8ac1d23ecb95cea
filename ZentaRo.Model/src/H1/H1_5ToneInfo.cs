/*
 * Holds a single text alias that starts as an empty string rather than null.
 */
namespace ZentaRo.Model.Spec.H1
{
    public class H1_5ToneInfo
    {
        public string SystemAlias { get; set; }=string.Empty;
    }
}
