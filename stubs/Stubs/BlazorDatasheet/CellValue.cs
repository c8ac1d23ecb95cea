// Stand-in for BlazorDatasheet's cell value (BlazorDatasheet.Formula.Core.CellValue), not served:
// what an edit hands to the page's callbacks; Data is the new value (string, decimal, int, bool,
// DateTime) or null for an emptied cell.
namespace BlazorDatasheet.Formula.Core
{
    public class CellValue
    {
        public CellValue(object data)
        {
            Data = data;
        }

        public object Data { get; }

        public override string ToString() => Data?.ToString() ?? "";
    }
}
