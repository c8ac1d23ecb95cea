/*
 * Holds three integer settings: a knob index and two channel numbers.
 */
using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec
{
    //Micro Key & Weather Key
    public class RA88_Micro
    {
        public int KnobIndex { get; set; }
        public int GMRSChannel { get; set; }
        public int WeatherChannel { get; set; }
    }
}
