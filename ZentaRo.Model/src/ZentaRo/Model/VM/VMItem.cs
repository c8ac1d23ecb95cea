/*
 * Label and value string pair set by its constructor and changeable afterwards through setters.
 */
namespace ZentaRo.Model.VM
{
    public class VMItem
    {
        public VMItem(string label, string value)
        {
            Label = label;
            Value = value;
        }
        public string Label { get; set; }
        public string Value { get; set; }
    }
}
