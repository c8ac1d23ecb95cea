namespace ZentaRo.Model.Spec.H1.Menu
{
    /// <summary>
    /// A single menu entry, either a feature group or an item, plus the location of its switch in
    /// the configuration bytes.
    /// </summary>
    public class H1_Menu
    {
        /// <summary>
        /// Must be unique within a tree, because children name their parent by this value.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Starts true, so a newly built tree has every entry enabled.
        /// </summary>
        public bool Selected { get; set; } = true;
        /// <summary>
        /// 0 for a top-level group, 1 for its items, 2 for sub-items.
        /// </summary>
        public int LeafLevel { get; set; }
        /// <summary>
        /// Holds the parent's Id; it is null on top-level entries.
        /// </summary>
        public string ParentName { get; set; }
        public int ByteOffsetIndex { get; set; }
        /// <summary>
        /// Left at 0 unless set. Top-level entries here use 0 to 7.
        /// </summary>
        public int BitNum { get; set; }
        public bool Disabled { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so a leaf can be walked without a null check.
        /// </summary>
        public List<H1_Menu> Children { get; set; } = new List<H1_Menu>();

        /// <summary>
        /// Every entry of the tree, parents before their children. A null list gives none.
        /// </summary>
        public static IEnumerable<H1_Menu> AllNodes(List<H1_Menu> list) =>
            list == null ? Enumerable.Empty<H1_Menu>() : list.SelectMany(l => new[] { l }.Concat(AllNodes(l.Children)));
    }
}
