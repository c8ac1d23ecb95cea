/*
 * Holds only a five-tone system alias, which defaults to an empty string rather than null.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_5ToneInfo
    {
        public string SystemAlias { get; set; } = string.Empty;
    }
}
