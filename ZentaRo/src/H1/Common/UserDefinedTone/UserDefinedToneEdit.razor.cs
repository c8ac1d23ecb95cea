/*
 * Edit dialog for a user-defined tone: a parent opens it through OnShowDlg, and saving hands the
 * bound Model to OnDataChanged and then closes the dialog the same way cancelling does.
 */
using BlazorComponent;
using BlazorDatasheet.Formula.Core.Interpreter;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.FileProviders;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using Toolbelt.Blazor.Extensions.DependencyInjection;

namespace ZentaRo.Pages.H1.Common.UserDefinedTone
{
	public partial class UserDefinedToneEdit : ProComponentBase
	{
		[Parameter]
		public int PageType { get; set; }
		[Parameter]
		public ZentaRo.Model.Spec.H1.List.H1_UserDefinedTone Model { get; set; } = new();
		[Parameter]
		public EventCallback<ZentaRo.Model.Spec.H1.List.H1_UserDefinedTone> OnDataChanged { get; set; }
		/// <summary>
		/// Dialog visibility; only OnShowDlg sets it true, while OnSave and OnCancel reset it.
		/// </summary>
		private bool dialog { get; set; } = false;

		[Inject]
		private ZentaRo.Services.UtilService UtilSer { get; set; }
		[Inject]
		private ZentaRo.Services.AvaloniaFileService FileService { get; set; }
		[Inject]
		private Masa.Blazor.IPopupService PopupService { get; set; }
		[Inject]
		private IDispatchService<VMMsgData> DispatchService { get; set; }
		[Inject]
		private NavigationManager NavMan { get; set; }
		[Inject]
		private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }
		[Inject]
		private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

		public async void OnShowDlg()
		{
			dialog = true;
			// InvokeAsync runs the re-render on the component's dispatcher, which matters because
			// this public method can be called from outside a UI event.
			await InvokeAsync(StateHasChanged);
		}

		private void OnSave()
		{
			// The callback's task is not awaited, so the dialog closes without waiting for the
			// parent's handler to finish.
			OnDataChanged.InvokeAsync(Model);
			OnCancel();
		}

		async void OnCancel()
		{
			dialog = false;
			await InvokeAsync(StateHasChanged);
		}
	}
}
