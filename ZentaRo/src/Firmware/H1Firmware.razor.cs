/*
 * Flashes a firmware file to a device over a serial link and shows the steps and progress on one
 * page. The markup is built in code: an info modal, then a card with a baud-rate select, a
 * file-path field with a picker button, an update-option select, a download button and a progress
 * bar. On init the port and spec are read from session storage and the serial ports are listed.
 * StartDownload checks its inputs, does a handshake and then runs the transfer on a worker thread,
 * which reports back through DownloadProgress. IsDownloading, ShowProgress and ProgressVal are
 * shared by the click handler and that callback.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.Firmware
{
	public class H1Firmware : ProComponentBase
	{
		/// <summary>
		/// Created on the first GetPortList call and kept for later calls.
		/// </summary>
		private SerialOperationStreamUtil serial;

		/// <summary>
		/// Bound two-way to the modal's Value, and set back to false by the modal's OK button.
		/// </summary>
		private bool dialog;

		private bool overlay;

		private string selectedFile;

		private string fileContent;

		/// <summary>
		/// Refilled by GetPortList with one VMItem per port name, using the name as both text and
		/// value.
		/// </summary>
		private IList<VMItem> comList = new List<VMItem>();

		/// <summary>
		/// The default "1" matches the value of the single entry OnInitializedAsync puts in
		/// UpdateOptions, so the select starts with that entry chosen.
		/// </summary>
		private string UserOption { get; set; } = "1";

		private string DebugInfo = string.Empty;

		/// <summary>
		/// Set to "red" on failed links or transfers and to "green" on success.
		/// </summary>
		private string alertColor = "deep-orange";

		private string ResultAlertColor { get; set; } = "green";

		private bool ShowProgress { get; set; }

		private double ProgressVal { get; set; }

		private string ErrorText { get; set; }

		private string AlertText { get; set; }

		private string ResultAlert { get; set; }

		private string FilePath { get; set; }

		private string Com { get; set; }

		/// <summary>
		/// Taken from session storage or SetCom's sibling SetSpec; it picks the intro text key and
		/// is passed to the handshake.
		/// </summary>
		private string Spec { get; set; }

		private bool Step1Disabled { get; set; }

		private CpsHelper.Abstract.ICps Cps { get; set; }

		/// <summary>
		/// Guards StartDownload against a second click while a transfer is running.
		/// </summary>
		public bool IsDownloading { get; set; }

		[Inject]
		private UtilService UtilSer { get; set; }

		[Inject]
		private AvaloniaFileService FileService { get; set; }
		[Inject]
		private IPopupService PopupService { get; set; }

		[Inject]
		private IDispatchService<VMMsgData> DispatchService { get; set; }

		[Inject]
		private NavigationManager NavMan { get; set; }

		[Inject]
		private ISessionStorageService SessionStorageSer { get; set; }

		[Inject]
		private ILocalStorageService LocalStorageSer { get; set; }

		private IList<SelectItem> UpdateOptions { get; set; }

		/// <summary>
		/// Only these two rates can be chosen; Id is the value written to baudRate.
		/// </summary>
		List<ComBoboxType> BaudRateList = new List<ComBoboxType>()
		{
			{ new ComBoboxType { Name = "115200", Id = 115200} },
			{ new ComBoboxType { Name = "38400", Id = 38400} },
		};

		/// <summary>
		/// Used by both the handshake and the firmware transfer.
		/// </summary>
		private int baudRate { get; set; } = 115200;

		/// <summary>
		/// Sequence numbers are fixed per position so the renderer can diff trees, and they restart
		/// at 0 inside each nested fragment because each fragment gets its own builder.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PModal>(0);
			builder.AddAttribute(1, "Title", T("Info"));
			builder.AddAttribute(2, "Width", (StringNumber)500);
			builder.AddAttribute(3, "Value", dialog);
			// Keeps dialog in step when the modal closes itself.
			builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { dialog = value; }));
			builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderDialogContent);
			builder.CloseComponent();

			builder.OpenComponent<MCard>(6);
			builder.AddAttribute(7, "Class", "mb-12");
			builder.AddAttribute(8, "Height", (StringNumber)200);
			builder.AddAttribute(9, "Color", " lighten-1");
			builder.AddAttribute(10, "Elevation", (StringNumber)0);
			builder.AddAttribute(11, "Style", "padding:5px 24px");
			builder.AddAttribute(12, "ChildContent", (RenderFragment)RenderUpdateCard);
			builder.CloseComponent();
		}

		private void RenderDialogContent(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MxCard>(0);
			builder.AddAttribute(1, "Elevation", (StringNumber)0);
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
			{
				card.OpenComponent<MxCardText>(0);
				// ErrorText is added as plain text, so any markup in it is escaped.
				card.AddAttribute(1, "ChildContent", (RenderFragment)(text => text.AddContent(0, ErrorText)));
				card.CloseComponent();

				card.OpenComponent<MxCardActions>(2);
				card.AddAttribute(3, "ChildContent", (RenderFragment)(actions =>
				{
					actions.OpenComponent<MxSpacer>(0);
					actions.CloseComponent();

					actions.OpenComponent<MxButton>(1);
					actions.AddAttribute(2, "Color", "primary");
					actions.AddAttribute(3, "Text", true);
					actions.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { dialog = false; }));
					actions.AddAttribute(5, "ChildContent", (RenderFragment)(button => button.AddContent(0, T("OK"))));
					actions.CloseComponent();
				}));
				card.CloseComponent();
			}));
			builder.CloseComponent();
		}

		private void RenderUpdateCard(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MCardText>(0);
			builder.AddAttribute(1, "Class", "my-4 text-left ");
			builder.AddAttribute(2, "Style", "padding:5px 24px;margin:0px 12px !important");
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
			{
				// The localized text is emitted as raw HTML. With a null Spec the concatenation
				// still works and gives the key "StartUpdateInfo-".
				text.AddContent(0, (MarkupString)T("StartUpdateInfo-" + Spec));
				text.OpenComponent<MxContainer>(1);
				text.AddAttribute(2, "ChildContent", (RenderFragment)RenderRows);
				text.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Emits four rows: baud rate, file path with picker, update option with download button,
		/// and the progress bar.
		/// </summary>
		private void RenderRows(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MxRow>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
			{
				row.OpenComponent<MxCol>(0);
				row.AddAttribute(1, "ChildContent", (RenderFragment)(col =>
				{
					col.OpenElement(0, "div");
					col.AddAttribute(1, "class", "d-flex flex-row");
					col.AddAttribute(2, "style", "margin-bottom:12px");
					// Items yield int? values while the bound value is a plain int, which is why
					// three type arguments are given.
					col.OpenComponent<MxSelect<ComBoboxType, int?, int>>(3);
					col.AddAttribute(4, "Items", BaudRateList);
					col.AddAttribute(5, "ItemText", (Func<ComBoboxType, string>)(u => u.Name));
					col.AddAttribute(6, "ItemValue", (Func<ComBoboxType, int?>)(u => u.Id));
					col.AddAttribute(7, "Label", T("BaudRate"));
					col.AddAttribute(8, "Dense", true);
					col.AddAttribute(9, "Value", baudRate);
					col.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { baudRate = value; }));
					// ValueExpression tells the input which field it is bound to, as two-way
					// binding in components expects.
					col.AddAttribute(11, "ValueExpression", (Expression<Func<int>>)(() => baudRate));
					col.CloseComponent();
					col.CloseElement();
				}));
				row.CloseComponent();

				row.OpenComponent<MxCol>(2);
				row.CloseComponent();
			}));
			builder.CloseComponent();

			builder.OpenComponent<MxRow>(2);
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(row =>
			{
				row.OpenComponent<MxCol>(0);
				row.AddAttribute(1, "ChildContent", (RenderFragment)(col =>
				{
					col.OpenComponent<MxInput<string>>(0);
					col.AddAttribute(1, "Label", T("binFilePath"));
					col.AddAttribute(2, "Dense", true);
					col.AddAttribute(3, "Value", FilePath);
					col.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { FilePath = value; }));
					col.AddAttribute(5, "ValueExpression", (Expression<Func<string>>)(() => FilePath));
					col.CloseComponent();
				}));
				row.CloseComponent();

				row.OpenComponent<MxCol>(2);
				row.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
				{
					col.OpenComponent<MxButton>(0);
					col.AddAttribute(1, "Color", "primary");
					// Opens the native picker; the chosen path lands in FilePath.
					col.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilePicker));
					col.AddAttribute(3, "ChildContent", (RenderFragment)(button => button.AddContent(0, T("SelectFile"))));
					col.CloseComponent();
				}));
				row.CloseComponent();
			}));
			builder.CloseComponent();

			builder.OpenComponent<MxRow>(4);
			builder.AddAttribute(5, "ChildContent", (RenderFragment)(row =>
			{
				row.OpenComponent<MxCol>(0);
				row.AddAttribute(1, "ChildContent", (RenderFragment)(col =>
				{
					col.OpenComponent<MxSelect<SelectItem, string, string>>(0);
					col.AddAttribute(1, "Items", UpdateOptions);
					col.AddAttribute(2, "ItemText", (Func<SelectItem, string>)(u => u.Label));
					col.AddAttribute(3, "ItemValue", (Func<SelectItem, string>)(u => u.Value));
					col.AddAttribute(4, "Dense", true);
					col.AddAttribute(5, "Value", UserOption);
					col.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { UserOption = value; }));
					col.AddAttribute(7, "ValueExpression", (Expression<Func<string>>)(() => UserOption));
					col.CloseComponent();
				}));
				row.CloseComponent();

				row.OpenComponent<MxCol>(2);
				row.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
				{
					col.OpenComponent<MxButton>(0);
					col.AddAttribute(1, "Color", "primary");
					// Starts the handshake and transfer; repeat clicks are ignored while
					// IsDownloading is set.
					col.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartDownload));
					col.AddAttribute(3, "ChildContent", (RenderFragment)(button => button.AddContent(0, T("Download"))));
					col.CloseComponent();
				}));
				row.CloseComponent();
			}));
			builder.CloseComponent();

			builder.OpenComponent<MxRow>(6);
			builder.AddAttribute(7, "ChildContent", (RenderFragment)(row =>
			{
				row.OpenComponent<MxCol>(0);
				row.AddAttribute(1, "ChildContent", (RenderFragment)(col =>
				{
					// The bar exists only while ShowProgress is true, so it appears when a linked
					// transfer starts and vanishes on success or failure.
					if (ShowProgress)
					{
						col.OpenComponent<MxProgress>(0);
						col.AddAttribute(1, "Class", "mb-0");
						col.AddAttribute(2, "Height", (StringNumber)12);
						// Disabling pointer events stops clicks from moving the value; it changes
						// only through DownloadProgress.
						col.AddAttribute(3, "Style", "pointer-events: none;");
						col.AddAttribute(4, "Value", ProgressVal);
						col.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<double>(this, value => { ProgressVal = value; }));
						// The label shows the current value with a percent sign, e.g. 42 renders
						// as "42%".
						col.AddAttribute(6, "ChildContent", (RenderFragment<double>)(value => progress =>
						{
							progress.OpenElement(0, "strong");
							progress.AddContent(1, $"{value}%");
							progress.CloseElement();
						}));
						col.CloseComponent();
					}
				}));
				row.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// UpdateOptions is filled before the first await, so the select already has its entry when
		/// the first render happens during that await. Com and Spec stay null if nothing was stored
		/// under those keys.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			baudRate = 115200;
			UpdateOptions = new List<SelectItem>();
			UpdateOptions.Add(new SelectItem(T("UpdateFirmware"), "1"));
			Com = await SessionStorageSer.GetItem<string>("Com");
			Spec = await SessionStorageSer.GetItem<string>("Spec");
			AlertText = T("UpdateH1FirmwareAlert");
			GetPortList();
		}

		/// <summary>
		/// InvokeAsync runs the rerender on the renderer's context, so this can be called from
		/// outside the component.
		/// </summary>
		public async Task SetCom(string com)
		{
			this.Com = com;
			await InvokeAsync(StateHasChanged);
		}

		public async Task SetSpec(string spec)
		{
			this.Spec = spec;
			await InvokeAsync(StateHasChanged);
		}

		/// <summary>
		/// Clears the list first, so calling it again replaces the ports rather than appending
		/// duplicates.
		/// </summary>
		public void GetPortList()
		{
			comList.Clear();
			if (serial == null)
			{
				serial = new SerialOperationStreamUtil();
			}
			string[] array = SerialOperationStreamUtil.SerialCheck();
			foreach (string text in array)
			{
				comList.Add(new VMItem(text, text));
			}
			string s1 = string.Format(T("N小时前"), 23);
		}

		private void RefreshPort()
		{
			GetPortList();
		}

		/// <summary>
		/// A null result from the picker leaves FilePath unchanged.
		/// </summary>
		private async Task OpenFilePicker()
		{
			selectedFile = await FileService.SelectDplFile();

			if (selectedFile != null)
			{
				try
				{
					FilePath = selectedFile;
				}
				catch (Exception)
				{

				}
			}
		}

		#region 下载固件

		private async Task StartDownload()
		{
			// Returns at once while a transfer is running; the flag is set before any await so a
			// second click sees it.
			if (IsDownloading)
			{
				return;
			}
			IsDownloading = true;
			try
			{
				// An early return here still runs the finally block, which clears IsDownloading.
				if (string.IsNullOrWhiteSpace(Com))
				{
					await ShowMsgInfo(T("SelectPort"), AlertTypes.Error);
					return;
				}

				if (string.IsNullOrWhiteSpace(FilePath))
				{
					await ShowMsgInfo(T("SelectFile"), AlertTypes.Error);
					return;
				}

				try
				{
					// Both stored passwords go through PasswordUtil.GetPwd, and its result is sent
					// with the handshake.
					var pwd = await SessionStorageSer.GetItem<string>("Pwd_FreqRead");
					var passwordWrite = await SessionStorageSer.GetItem<string>("Pwd_FreqWrite");
					var readPassword = PasswordUtil.GetPwd(pwd, passwordWrite, true);
					// The handshake runs on the calling thread and only reports success or
					// failure.
					bool isLink = CpsService.DownHandshake(Com, Spec, readPassword, baudRate);

					if (isLink)
					{
						// The bar is shown at 0 and rendered before the transfer starts, so it is
						// visible from the first progress report.
						ShowProgress = true;
						ProgressVal = 0;
						await InvokeAsync(StateHasChanged);

						// Task.Run keeps the blocking transfer off the UI thread; DownloadProgress
						// is called back from that worker.
						await Task.Run(() =>
						{
							CpsService.DownFirmware(Com, FilePath, DownloadProgress, baudRate);
						});
					}
					else
					{
						// After a failed handshake the port list is reread, in case the device's
						// port changed.
						GetPortList();
						await ShowMsgInfo(T("FirmwareStartLinkError"), AlertTypes.Error);
					}
				}
				catch (Exception)
				{
					ShowProgress = false;
					ProgressVal = 0;
					alertColor = "red";
					await InvokeAsync(StateHasChanged);
					await ShowMsgInfo(T("FirmwareStartLinkError"), AlertTypes.Error);
				}
			}
			finally
			{
				// Runs on every exit path, so the button works again after validation failures,
				// errors or the end of the transfer.
				if (IsDownloading)
				{
					IsDownloading = false;
				}
			}
		}
		/// <summary>
		/// Handles three kinds of value: 101 runs the success path, -1 runs the failure path, and
		/// any other value moves the bar forward. With 101, DownloadFinish first resets ProgressVal
		/// to 0; then 0 &lt; 101 sets it to 101, but the bar is already hidden.
		/// </summary>
		private async Task DownloadProgress(int prog)
		{
			if (prog == 101)
			{
				await DownloadFinish(true);
			}

			if (prog == -1)
			{
				ShowProgress = false;
				ProgressVal = 0;
				alertColor = "red";
				await InvokeAsync(StateHasChanged);
				await ShowMsgInfo(T("FirmwareStartLinkError"), AlertTypes.Error);
			}
			else if (ProgressVal < prog)
			{
				ProgressVal = prog;
				// This runs on the worker thread, so the rerender goes through InvokeAsync.
				await InvokeAsync(StateHasChanged);
			}
		}

		/// <summary>
		/// When status is false, nothing is shown and only the busy flag is cleared.
		/// </summary>
		private async Task DownloadFinish(bool status)
		{
			if (status)
			{
				ShowProgress = false;
				ProgressVal = 0;
				alertColor = "green";
				await InvokeAsync(StateHasChanged);
				await ShowMsgInfo(T("DownloadSuccessAlert"), AlertTypes.Success);
			}
			IsDownloading = false;
		}

		#endregion

		#region 其它
		/// <summary>
		/// Lets other components check whether a transfer is running.
		/// </summary>
		public bool GetIsDownloading()
		{

			return IsDownloading;
		}
		#endregion
		/// <summary>
		/// Queues a snackbar that stays up for 5000 ms.
		/// </summary>
		private Task ShowMsgInfo(string content, AlertTypes type)
		{
			return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
		}
	}
}
