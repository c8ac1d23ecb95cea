using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.C3
{

	[Route("/C3/Channel")]
	public partial class Channel : ProComponentBase
	{
	}
}
