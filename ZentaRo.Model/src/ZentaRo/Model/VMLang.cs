/*
 * Language entry holding a code string and a name, both null until set.
 */
namespace ZentaRo.Model
{
    public class VMLang
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
