// Namespaces of BlazorDatasheet that pages import but use nothing from: declared so the imports
// resolve (a parent such as BlazorDatasheet.Core.Events exists through its children). Nothing
// else lives here.
namespace BlazorDatasheet.Core.Events.Layout { internal static class Placeholder { } }
namespace BlazorDatasheet.Core.Events.Workbook { internal static class Placeholder { } }
namespace BlazorDatasheet.Core.Commands.RowCol { internal static class Placeholder { } }
namespace BlazorDatasheet.Core.Commands.DSCell { internal static class Placeholder { } }
namespace BlazorDatasheet.Core.Interfaces.Sheet { internal static class Placeholder { } }
namespace BlazorDatasheet.Core.FormulaParser { internal static class Placeholder { } }
namespace BlazorDatasheet.Core.Formatting { internal static class Placeholder { } }
namespace BlazorDatasheet.Core.Util { internal static class Placeholder { } }
namespace BlazorDatasheet.DataStructures.Util { internal static class Placeholder { } }
namespace BlazorDatasheet.DataStructures.TypeHelpers { internal static class Placeholder { } }
namespace BlazorDatasheet.DataStructures.References { internal static class Placeholder { } }
namespace BlazorDatasheet.Formula.Core.Interpreter.References { internal static class Placeholder { } }
namespace BlazorDatasheet.Render { internal static class Placeholder { } }
namespace BlazorDatasheet.Model { internal static class Placeholder { } }
namespace BlazorDatasheet.Menu { internal static class Placeholder { } }
