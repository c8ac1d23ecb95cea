using System.Collections;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.RA88
{
    /// <summary>
    /// The RA88 weather channels (RA88_NOAAData), shown as the SYVENEX NOAA page shows its own.
    /// </summary>
    [Route("/RA88/NOAA")]
    public partial class NOAA
    {
        protected override Hashtable Table => RA88Cps.RA88_Table;

        protected override string Key => "RA88_NOAAData";
    }
}
