/*
 * Label and value string pair; the constructor sets both, and setters allow later changes.
 */
namespace ZentaRo.Model
{
    public class SelectItem
    {
        public SelectItem(string label, string value)
        {
            Label = label;
            Value = value;
        }
        public string Label { get; set; }
        public string Value { get; set; }
    }
}
