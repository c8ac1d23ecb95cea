using System.Collections;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.RA88
{
    /// <summary>
    /// The six knob positions of the RA88 (RA88_MicroData): the GMRS and the weather channel each
    /// position selects.
    /// </summary>
    [Route("/RA88/Micro")]
    public partial class Micro
    {
        protected override Hashtable Table => RA88Cps.RA88_Table;

        protected override string Key => "RA88_MicroData";

        /// <summary>The knob positions RA88Cps reads and writes.</summary>
        private const int Max = 6;
    }
}
