/*
 * Carries an element's box as doubles: position and size, plus padding and margin on each side.
 */
namespace ZentaRo.Model.Common
{
    public class DOMRect
    {
        public double left { get; set; }
        public double top { get; set; }
        public double right { get; set; }
        public double bottom { get; set; }
        public double width { get; set; }
        public double height { get; set; }

        /// <summary>
        /// Padding and margin are extra fields beyond a browser DOMRect's own properties.
        /// </summary>
        public double paddingleft { get; set; }
        public double paddingtop { get; set; }
        public double paddingright { get; set; }
        public double paddingbottom { get; set; }
        public double marginleft { get; set; }
        public double margintop { get; set; }
        public double marginright { get; set; }
        public double marginbottom { get; set; }
    }
}
