// Namespaces of MASA Blazor (here Mxl.Blazor.*) that pages import but use nothing from: declared
// so the imports resolve. Nothing else lives here.
namespace Mxl.Blazor.Component { internal static class Placeholder { } }
namespace Mxl.Blazor.Components.Button { internal static class Placeholder { } }
namespace Mxl.Blazor.Controls { internal static class Placeholder { } }
namespace Mxl.Blazor.Core.Common { internal static class Placeholder { } }
namespace Mxl.Blazor.Docker.Components { internal static class Placeholder { } }
namespace Mxl.Blazor.DynamicTable { internal static class Placeholder { } }
namespace Mxl.Blazor.Enums { internal static class Placeholder { } }
namespace Mxl.Blazor.Global.Extensions { internal static class Placeholder { } }
namespace Mxl.Blazor.Localization { internal static class Placeholder { } }
namespace Mxl.Blazor.Miscellaneous { internal static class Placeholder { } }
namespace Mxl.Blazor.ThemeModels { internal static class Placeholder { } }
namespace Mxl.Blazor.Utils { internal static class Placeholder { } }
