namespace Mxl.Web.Components
{
    /// <summary>
    /// What MxTreeview's PrependContent gets for a node: the item and whether it is open.
    /// </summary>
    public record MxTreeviewItem<TItem>(TItem Item, bool Open);
}
