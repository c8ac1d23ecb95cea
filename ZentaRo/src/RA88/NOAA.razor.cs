using System.Collections;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.RA88
{
    /// <summary>
    /// The RA88 weather channels (RA88_NOAAData), listed as the SYVENEX NOAA page lists its own,
    /// each frequency in an input so that an added channel gets one.
    /// </summary>
    [Route("/RA88/NOAA")]
    public partial class NOAA
    {
        protected override Hashtable Table => RA88Cps.RA88_Table;

        protected override string Key => "RA88_NOAAData";

        /// <summary>
        /// The weather channels RA88Cps reads and writes: its 73-byte block holds a count, 12
        /// numbers and 12 records of 5 bytes.
        /// </summary>
        private const int Max = 12;
    }
}
