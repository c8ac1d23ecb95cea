/*
 * Builds the option lists that the DTMF page's selects bind to, and takes every list from the
 * nested RA89UiOptions tables. Each plain list is a static reference to the same List instance
 * held there, so both names see one list. Only the dial-type list is projected into a new item
 * shape, because the code-table select works on string values.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Components;
using BlazorComponent;
using Microsoft.AspNetCore.Components.Web;

#pragma warning disable 1591

namespace ZentaRo.Pages.RA89
{
    public partial class DTMF : Mxl.Web.Global.ProComponentBase
    {
        /// <summary>
        /// Each dial type becomes an item whose Value is its Id as invariant text, e.g. Id 1 gives
        /// "1". DtmfRow.TypeSelectValue parses that string back and range-checks it against
        /// DialType.Count.
        /// </summary>
        private static readonly System.Collections.Generic.List<ZentaRo.Model.VM.CTCSS_DCSComBoboxType> DialTypeSelectOptions = RA89UiOptions.DialType.Select(item => new ZentaRo.Model.VM.CTCSS_DCSComBoboxType
        {
            Id = item.Id,
            Name = item.Name,
            Value = item.Id?.ToString(System.Globalization.CultureInfo.InvariantCulture)
        }).ToList();

        private static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> SendTimeOptions = RA89UiOptions.DtmfSendTime;
        private static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> SeparatorOptions = RA89UiOptions.Separator;
        private static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> GroupCallOptions = RA89UiOptions.GroupCall;
        private static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> DecodeResponseOptions = RA89UiOptions.DecodeResponse;
        private static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> FirstDigitOptions = RA89UiOptions.FirstDigitTime;
        private static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> AutoResetOptions = RA89UiOptions.AutoResetTime;
        private static readonly System.Collections.Generic.List<ZentaRo.Model.VM.ComBoboxType> PttIdTypeOptions = RA89UiOptions.PttIdType;

    }
}
#pragma warning restore 1591
