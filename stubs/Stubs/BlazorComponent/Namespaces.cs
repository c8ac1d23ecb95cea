// Namespaces of MASA Blazor's base package (BlazorComponent.*) that pages import but use nothing
// from: declared so the imports resolve. Nothing else lives here.
namespace BlazorComponent.Web
{
    internal static class Placeholder
    {
    }
}

namespace BlazorComponent.Extensions
{
    internal static class Placeholder
    {
    }
}
