/*
 * Registers a routed page at /Monitor/AprsParams that adds nothing beyond ProComponentBase.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.Monitor.Common.Aprs;

[Route("/Monitor/AprsParams")]
public class AprsParams : ProComponentBase
{

}
