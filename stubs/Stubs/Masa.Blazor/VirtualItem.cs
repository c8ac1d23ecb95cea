// Stand-in for MASA Blazor's item wrapper of virtualized lists (Masa.Blazor.VirtualItem<T>),
// not served: the pages read its Item.
namespace Masa.Blazor
{
    public class VirtualItem<T>
    {
        public T Item { get; set; }
    }
}
