/*
 * Holds one alias entry with a display index, a separate real index and an edit flag.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_RadioAlias
    {
        public int? Index { get; set; }
        public int? RealIndex { get; set; }
        public string? Alias { get; set; }
        public bool IsEdit { get; set; }
    }
}
