/*
 * Holds a single port name string, null until it is assigned.
 */
namespace ZentaRo.Model
{
    public class PortModel
    {
        public string Name { get; set; }
    }
}
