// Stand-in for MASA Blazor's item wrapper of virtualized lists (here Mxl.Blazor.VirtualItem<T>),
// not served: the pages read its Item.
namespace Mxl.Blazor
{
    public class VirtualItem<T>
    {
        public T Item { get; set; }
    }
}
