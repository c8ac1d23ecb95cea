/*
 * Turns a picture or a raw binary file into a 160x128 power-on image and writes it to a device
 * over a serial port. An image file is scaled and packed into a 40960-byte buffer of big-endian
 * RGB565 pixels. A raw file is taken as that buffer and decoded back into a PNG preview. Either
 * path fills imageData, fileContent and FilePath, which the render tree and the save and write
 * actions then read. Writing checks the port and the loaded data, handshakes in Connect on a
 * background task, and asks for a password in a modal when the device reports a password error and
 * none was typed. Progress arrives through ShowReadProgress, and the dialogs follow the shared
 * properties progDlg, PwdDialog, ShowPg, Progress and ProgressTip.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq.Expressions;

namespace ZentaRo.Pages.H1.Tool;

/// <summary>
/// All three routes render this same component, so they share one behaviour and one set of state.
/// </summary>
[Route("/H1/PowerOnImage")]
[Route("/H1/BootImage")]
[Route("/HA1UV/PowerOnImage")]
public class PowerOnImage : ProComponentBase
{
    /// <summary>
    /// Base64 text of the current preview. SaveByteImage and WriteImage treat an empty value as
    /// nothing loaded. Both pickers assign it together with imageData.
    /// </summary>
    private string fileContent;
    /// <summary>
    /// Created on first use by GetPortList. The port names come from the static SerialCheck call,
    /// not from this instance.
    /// </summary>
    private SerialOperationStreamUtil serial;

    /// <summary>
    /// Data URI used as the MImage Src. It is null until a picker succeeds.
    /// </summary>
    private string FilePath { get; set; }
    // 存储整个文件的字节数组
    private byte[] imageData = new byte[40960]; // 固定长度为 40960 字节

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
    /// <summary>
    /// Path returned by the last picker call. A null return counts as a cancelled selection and
    /// leaves the loaded data as it was.
    /// </summary>
    private string selectedFile { get; set; }

    /// <summary>
    /// Builds the UI by hand with fixed sequence numbers, which Blazor's diff uses to match frames
    /// between renders. Each number must stay tied to its frame and must not be reused when frames
    /// are added or moved. Four blocks are emitted in order: the preview with its file buttons, the
    /// port row with Write, the progress dialog and the password modal.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Style", "padding:30px");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            rowBuilder.OpenComponent<MxCol>(3);
            rowBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenComponent<MImage>(5);
                colBuilder.AddComponentParameter(6, "Src", FilePath);
                colBuilder.AddComponentParameter(7, "AspectRatio", (StringNumber)1);
                colBuilder.AddComponentParameter(8, "Class", "grey lighten-2");
                colBuilder.CloseComponent();
            }));
            rowBuilder.CloseComponent();

            rowBuilder.OpenComponent<MxCol>(10);
            rowBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenComponent<MxRow>(12);
                colBuilder.AddComponentParameter(13, "Style", "padding:20px;0px");
                colBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(buttonRow =>
                {
                    buttonRow.OpenComponent<MxButton>(15);
                    buttonRow.AddComponentParameter(16, "Color", "primary");
                    // Handlers are bound through EventCallback, so the component re-renders after
                    // an async handler's task completes, not only at its first await.
                    buttonRow.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OpenFilePicker)));
                    buttonRow.AddComponentParameter(18, "Style", "width:150px");
                    buttonRow.AddAttribute(19, "ChildContent", (RenderFragment)(content => content.AddContent(20, T("打开图像"))));
                    buttonRow.CloseComponent();
                }));
                colBuilder.CloseComponent();

                colBuilder.OpenComponent<MxRow>(22);
                colBuilder.AddComponentParameter(23, "Style", "padding:20px;0px");
                colBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(buttonRow =>
                {
                    buttonRow.OpenComponent<MxButton>(25);
                    buttonRow.AddComponentParameter(26, "Color", "primary");
                    buttonRow.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OpenbinFilePicker)));
                    buttonRow.AddComponentParameter(28, "Style", "width:150px");
                    buttonRow.AddAttribute(29, "ChildContent", (RenderFragment)(content => content.AddContent(30, T("打开二进制"))));
                    buttonRow.CloseComponent();
                }));
                colBuilder.CloseComponent();

                colBuilder.OpenComponent<MxRow>(32);
                colBuilder.AddComponentParameter(33, "Style", "padding:20px;0px");
                colBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(buttonRow =>
                {
                    buttonRow.OpenComponent<MxButton>(35);
                    buttonRow.AddComponentParameter(36, "Color", "primary");
                    buttonRow.AddComponentParameter(37, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(SaveByteImage)));
                    buttonRow.AddComponentParameter(38, "Style", "width:150px");
                    buttonRow.AddAttribute(39, "ChildContent", (RenderFragment)(content => content.AddContent(40, T("保存二进制"))));
                    buttonRow.CloseComponent();
                }));
                colBuilder.CloseComponent();

                // Empty row that only adds padding below the buttons.
                colBuilder.OpenComponent<MxRow>(42);
                colBuilder.AddComponentParameter(43, "Style", "padding:20px;0px");
                colBuilder.CloseComponent();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MxRow>(45);
        builder.AddAttribute(46, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            rowBuilder.OpenComponent<MxCol>(47);
            rowBuilder.AddAttribute(48, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenElement(49, "div");
                colBuilder.AddAttribute(50, "class", "d-flex flex-row");
                colBuilder.AddAttribute(51, "style", "padding-left:30px");

                // Value, ValueChanged and ValueExpression together give the same two-way binding
                // to Com that @bind-Value would produce. Each VMItem uses the port name as both
                // its label and its value.
                colBuilder.OpenComponent<MxSelect<VMItem, string, string>>(52);
                colBuilder.AddComponentParameter(53, "Items", comList);
                colBuilder.AddComponentParameter(54, "ItemText", new Func<VMItem, string>(u => u.Label));
                colBuilder.AddComponentParameter(55, "ItemValue", new Func<VMItem, string>(u => u.Value));
                colBuilder.AddComponentParameter(56, "Label", T("Port"));
                colBuilder.AddComponentParameter(57, "Dense", true);
                colBuilder.AddComponentParameter(58, "Value", Com);
                colBuilder.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => Com = value)));
                colBuilder.AddComponentParameter(60, "ValueExpression", (Expression<Func<string>>)(() => Com));
                colBuilder.CloseComponent();

                colBuilder.OpenComponent<MButton>(62);
                colBuilder.AddComponentParameter(63, "Icon", true);
                colBuilder.AddComponentParameter(64, "Color", "green");
                // Refresh re-queries the ports. The list is changed in place, and the click's
                // EventCallback triggers the re-render that shows the new list.
                colBuilder.AddComponentParameter(65, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => RefreshPort())));
                colBuilder.AddAttribute(66, "ChildContent", (RenderFragment)(iconBuilder =>
                {
                    iconBuilder.OpenComponent<MxIcon>(67);
                    iconBuilder.AddAttribute(68, "ChildContent", (RenderFragment)(content => content.AddContent(69, "iconfont mx-refresh")));
                    iconBuilder.CloseComponent();
                }));
                colBuilder.CloseComponent();

                colBuilder.CloseElement();
            }));
            rowBuilder.CloseComponent();

            rowBuilder.OpenComponent<MxCol>(71);
            rowBuilder.AddAttribute(72, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenComponent<MxButton>(73);
                colBuilder.AddComponentParameter(74, "Color", "primary");
                colBuilder.AddComponentParameter(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(WriteImage)));
                colBuilder.AddComponentParameter(76, "Style", "width:150px;margin-left:10px");
                colBuilder.AddAttribute(77, "ChildContent", (RenderFragment)(content => content.AddContent(78, T("Write"))));
                colBuilder.CloseComponent();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // Persistent dialog, so a click outside does not close it. It is closed by setting progDlg
        // to false on the failure paths of Connect and in the Success and Fail cases of
        // ShowReadProgress.
        builder.OpenComponent<MxDialog>(80);
        builder.AddComponentParameter(81, "Persistent", true);
        builder.AddComponentParameter(82, "Width", (StringNumber)300);
        builder.AddComponentParameter(83, "Value", progDlg);
        builder.AddComponentParameter(84, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => progDlg = value)));
        builder.AddAttribute(85, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<MxCard>(86);
            dialogBuilder.AddComponentParameter(87, "Color", "primary");
            dialogBuilder.AddComponentParameter(88, "Dark", true);
            dialogBuilder.AddAttribute(89, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(90);
                cardBuilder.AddAttribute(91, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    // ProgressTip changes from the connecting text to the writing text once the
                    // handshake succeeds.
                    textBuilder.AddContent(92, ProgressTip);
                    textBuilder.OpenComponent<MxProgress>(94);
                    textBuilder.AddComponentParameter(95, "Color", "blue-grey");
                    textBuilder.AddComponentParameter(96, "Class", "mb-0");
                    textBuilder.AddComponentParameter(97, "Height", (StringNumber)20);
                    textBuilder.AddComponentParameter(98, "Style", "pointer-events: none;");
                    // Progress is a whole percentage from 0 to 100, set by ShowReadProgress. The
                    // child content prints it with a percent sign.
                    textBuilder.AddComponentParameter(99, "Value", Progress);
                    textBuilder.AddComponentParameter(100, "ValueChanged", EventCallback.Factory.Create<double>(this, new Action<double>(value => Progress = value)));
                    textBuilder.AddAttribute(101, "ChildContent", (RenderFragment<double>)(context => percentBuilder =>
                    {
                        percentBuilder.OpenElement(102, "strong");
                        percentBuilder.AddContent(103, $"{context}%");
                        percentBuilder.CloseElement();
                    }));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            dialogBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // Password modal, opened by Connect when the handshake reports a password error and
        // WritePwd is empty. OK retries the connection through EnterPwdHandle. Cancel only closes
        // the modal.
        builder.OpenComponent<MxModal>(105);
        builder.AddComponentParameter(106, "Width", (StringNumber)500);
        builder.AddComponentParameter(107, "Title", T("Write"));
        builder.AddComponentParameter(108, "SaveText", "OK");
        builder.AddComponentParameter(109, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Func<Task>(OnSavePwd)));
        builder.AddComponentParameter(110, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(OnCancelPwd)));
        builder.AddComponentParameter(111, "Value", PwdDialog);
        builder.AddComponentParameter(112, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => PwdDialog = value)));
        builder.AddAttribute(113, "ChildContent", (RenderFragment)(modalBuilder =>
        {
            modalBuilder.OpenComponent<MxCard>(114);
            modalBuilder.AddComponentParameter(115, "Elevation", (StringNumber)0);
            modalBuilder.AddAttribute(116, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(117);
                cardBuilder.AddAttribute(118, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<MxRow>(119);
                    textBuilder.AddComponentParameter(120, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    textBuilder.AddAttribute(121, "ChildContent", (RenderFragment)(pwdRow =>
                    {
                        pwdRow.OpenComponent<MxCol>(122);
                        pwdRow.AddComponentParameter(123, "Md", (StringNumber)6);
                        pwdRow.AddComponentParameter(124, "Sm", (StringNumber)4);
                        pwdRow.AddAttribute(125, "ChildContent", (RenderFragment)(labelCol =>
                        {
                            labelCol.OpenComponent<MxSubheader>(126);
                            labelCol.AddComponentParameter(127, "Style", "justify-content: flex-end;white-space:nowrap");
                            labelCol.AddAttribute(128, "ChildContent", (RenderFragment)(content => content.AddContent(129, T("Pwd_FreqWrite"))));
                            labelCol.CloseComponent();
                        }));
                        pwdRow.CloseComponent();

                        pwdRow.OpenComponent<MxCol>(131);
                        pwdRow.AddComponentParameter(132, "Md", (StringNumber)6);
                        pwdRow.AddComponentParameter(133, "Sm", (StringNumber)8);
                        pwdRow.AddAttribute(134, "ChildContent", (RenderFragment)(inputCol =>
                        {
                            inputCol.OpenComponent<MxSubheader>(135);
                            inputCol.AddComponentParameter(136, "Style", "overflow:visible");
                            inputCol.AddAttribute(137, "ChildContent", (RenderFragment)(fieldBuilder =>
                            {
                                fieldBuilder.OpenComponent<MxTextField<string>>(138);
                                // The append icon toggles IsShowPwd, which switches the field
                                // between masked and plain text and swaps the eye icon to match.
                                fieldBuilder.AddComponentParameter(139, "Type", IsShowPwd ? "text" : "password");
                                fieldBuilder.AddComponentParameter(140, "Label", "");
                                // These rules are built in OnInitializedAsync and show their
                                // messages under the field.
                                fieldBuilder.AddComponentParameter(141, "Rules", Rules);
                                fieldBuilder.AddComponentParameter(142, "Dense", true);
                                fieldBuilder.AddComponentParameter(143, "SingleLine", true);
                                fieldBuilder.AddComponentParameter(144, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => IsShowPwd = !IsShowPwd)));
                                fieldBuilder.AddComponentParameter(145, "AppendIcon", IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                                fieldBuilder.AddComponentParameter(146, "Outlined", true);
                                fieldBuilder.AddComponentParameter(147, "Style", "max-width:200px;min-width:200px;");
                                fieldBuilder.AddComponentParameter(148, "Value", WritePwd);
                                fieldBuilder.AddComponentParameter(149, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => WritePwd = value)));
                                fieldBuilder.AddComponentParameter(150, "ValueExpression", (Expression<Func<string>>)(() => WritePwd));
                                fieldBuilder.CloseComponent();
                            }));
                            inputCol.CloseComponent();
                        }));
                        pwdRow.CloseComponent();
                    }));
                    textBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            }));
            modalBuilder.CloseComponent();

            // Inline progress bar for a write started from the modal, where progDlg stays false.
            // EnterPwdHandle turns it on, and Connect turns it off on the password-prompt path.
            if (ShowPg)
            {
                modalBuilder.OpenComponent<MxProgress>(151);
                modalBuilder.AddComponentParameter(152, "Color", "blue");
                modalBuilder.AddComponentParameter(153, "Class", "mb-0");
                modalBuilder.AddComponentParameter(154, "Height", (StringNumber)20);
                modalBuilder.AddComponentParameter(155, "Style", "position:absolute;left:0px;top:155px;pointer-events: none;");
                modalBuilder.AddComponentParameter(156, "Value", Progress);
                modalBuilder.AddComponentParameter(157, "ValueChanged", EventCallback.Factory.Create<double>(this, new Action<double>(value => Progress = value)));
                modalBuilder.AddAttribute(158, "ChildContent", (RenderFragment<double>)(context => percentBuilder =>
                {
                    percentBuilder.OpenElement(159, "strong");
                    percentBuilder.AddContent(160, $"{context}%");
                    percentBuilder.CloseElement();
                }));
                modalBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Loads a picture, shows it as the preview and packs it into imageData. The source is
    /// re-encoded for the data URI, then scaled to 160x128, and each pixel is written as two RGB565
    /// bytes. Any failure while loading, decoding or scaling lands in the catch and shows the
    /// upload error snackbar.
    /// </summary>
    private async Task OpenFilePicker()
    {

        try
        {
            selectedFile = await FileService.SelectImageFile();
            if (selectedFile != null)
            {

                using var image = new Bitmap(selectedFile); // 加载选中的图像
                using var ms = new MemoryStream();
                // RawFormat keeps the source file's own encoding rather than converting it.
                image.Save(ms, image.RawFormat);
                byte[] imageBytes = ms.ToArray();
                fileContent = Convert.ToBase64String(imageBytes);
                FilePath = $"data:image/png;base64,{fileContent}";
                //将图片转换成40960个字节
                imageData = new byte[40960];
                // The image is stretched to 160x128 regardless of its aspect ratio. At two bytes
                // per pixel, 160*128 pixels is exactly 40960 bytes, so the new buffer is filled
                // completely.
                using var resizedImage = new Bitmap(image, 160, 128);

                for (int y = 0; y < resizedImage.Height; y++)
                {
                    for (int x = 0; x < resizedImage.Width; x++)
                    {
                        var color = ColorConvertToRGB565(resizedImage.GetPixel(x, y));
                        // Row-major offset at two bytes per pixel. Pixel x=3, y=2 lands at
                        // (2*160+3)*2 = 646. The last pixel (159,127) lands at 40958, so index+1
                        // is at most 40959.
                        int index = (y * resizedImage.Width + x) * 2;
                        // High byte first: pure red 0xF800 is stored as F8 then 00.
                        imageData[index] = (byte)(color >> 8);
                        imageData[index + 1] = (byte)(color & 0xFF);
                    }
                }

                // Requests a render through the component's dispatcher so the new preview appears.
                await InvokeAsync(StateHasChanged);
            }

        }
        catch (Exception ex)
        {
            // The exception detail is neither shown nor logged. The user only sees the localized
            // upload error.
            await ShowMsgInfo(T("UploadPowerOnImgErr"), AlertTypes.Error);
        }

    }
    /// <summary>
    /// Takes a raw file as the pixel buffer itself and builds a PNG preview by decoding it as
    /// 160x128 big-endian RGB565. A file shorter than 40960 bytes throws while being indexed and
    /// ends in the upload error snackbar. A longer file is accepted, and imageData keeps every byte
    /// of it. The buffer is replaced only after the preview is decoded, so a failed load keeps the
    /// previous image and fileContent.
    /// </summary>
    private async Task OpenbinFilePicker()
    {

        try
        {
            selectedFile = await FileService.SelectFile();

            if (selectedFile != null)
            {
                var binData = File.ReadAllBytes(selectedFile);

                var preview = new Bitmap(160, 128);
                for (int y = 0; y < preview.Height; y++)
                {
                    for (int x = 0; x < preview.Width; x++)
                    {
                        // 获取 RGB565 格式的像素值
                        int index = y * preview.Width * 2 + x * 2;
                        // Same layout that OpenFilePicker writes: offset (y*160 + x)*2, high byte
                        // first.
                        ushort rgb565 = (ushort)((binData[index] << 8) | binData[index + 1]);

                        // 将 RGB565 转换为 Color
                        byte r = (byte)((rgb565 >> 8) & 0xF8); // 取高 5 位
                        byte g = (byte)((rgb565 >> 3) & 0xFC); // 取中间 6 位
                        byte b = (byte)((rgb565 << 3) & 0xF8); // 取低 5 位
                        // Each channel is brought back to 8 bits by masking its top bits into
                        // place, then raised by a small constant. For 0xFFFF, r and b become 248+3
                        // = 251 and g becomes 252+1 = 253. For 0x0000 the colour is (3,1,3).
                        Color color = Color.FromArgb(r + 3, g + 1, b + 3);
                        // 设置当前像素的颜色
                        preview.SetPixel(x, y, color);
                    }
                }


                using var ms = new MemoryStream();
                // The preview is encoded as PNG for the data URI.
                preview.Save(ms, ImageFormat.Png);
                imageData = binData;
                byte[] imageBytes = ms.ToArray();
                fileContent = Convert.ToBase64String(imageBytes);
                // Adds the data URI header unless the text already carries one.
                if (!string.IsNullOrEmpty(fileContent) && !fileContent.StartsWith("data:image/png;base64,", StringComparison.OrdinalIgnoreCase))
                {
                    FilePath = $"data:image/png;base64,{fileContent}";
                }
                else
                {
                    FilePath = fileContent;
                }

                await InvokeAsync(StateHasChanged);
            }

        }
        catch (Exception ex)
        {
            await ShowMsgInfo(T("UploadPowerOnImgErr"), AlertTypes.Error);
        }

    }

    /// <summary>
    /// Passes imageData to the file service's save call once fileContent shows that a file was
    /// loaded. Unlike the pickers, a failure here is only logged and no snackbar appears.
    /// </summary>
    private async Task SaveByteImage()
    {
        try
        {
            if (string.IsNullOrWhiteSpace(fileContent))
            {
                await ShowMsgInfo(T("SavePowerOnImgErr"), AlertTypes.Error);
                return;
            }

            await FileService.SaveBinFileByByte("", imageData);
        }
        catch (Exception ex)
        {
            LogsUtil.Error("PowerOnImage_SaveByteImage   Err:" + ex.Message);
        }
    }
    /// <summary>
    /// Visibility of the progress dialog. WriteImage sets it true before connecting.
    /// </summary>
    public bool progDlg { get; set; }

    /// <summary>
    /// Percentage shared by both progress bars. It is reset to 0 before each connection attempt and
    /// on a Fail report.
    /// </summary>
    private double Progress { get; set; }
    private string ProgressTip { get; set; }
    /// <summary>
    /// Visibility of the password modal. Connect opens it, and OnCancelPwd and EnterPwdHandle close
    /// it.
    /// </summary>
    private bool PwdDialog { get; set; }
    public bool IsShowPwd { get; set; }
    /// <summary>
    /// Password typed in the modal, read by Connect on every handshake. An empty value is what
    /// makes a password error open the modal. A rejected non-empty value is cleared.
    /// </summary>
    public string WritePwd { get; set; }
    public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }
    /// <summary>
    /// Filled in place by GetPortList. The selector receives this same list instance on every
    /// render.
    /// </summary>
    private IList<VMItem> comList = new List<VMItem>();
    /// <summary>
    /// Runs when Write is clicked. It needs a chosen port and loaded data. It reads the device spec
    /// and the password flag from session storage, then shows the progress dialog and runs Connect.
    /// Without a spec, it dispatches a NoConnect message instead.
    /// </summary>
    private async Task WriteImage()
    {

        if (string.IsNullOrWhiteSpace(Com))
        {
            await ShowMsgInfo(T("SelectPort"), AlertTypes.Error);
            return;
        }
        if (string.IsNullOrWhiteSpace(fileContent))
        {
            await ShowMsgInfo(T("SavePowerOnImgNull"), AlertTypes.Error);
            return;
        }

        var spec = await SessionStorageSer.GetItem<string>("Spec");
        var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
        // Com has already been checked as non-blank, so only an empty spec reaches the else
        // branch.
        if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec))
        {
            ProgressTip = T("IsConnecting");
            Progress = 0;
            progDlg = true;
            // CpsService.HandShake inside Connect is a synchronous call, so Task.Run keeps it off
            // the render context. That is also why every UI update in Connect goes through
            // InvokeAsync. Awaiting the task keeps WriteImage pending until Connect returns.
            await Task.Run(async () =>
            {
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
                await Connect(Com, spec, isNeedPwd);
            }
            );
        }
        else
        {
            DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.NoConnect) });
        }
    }

    /// <summary>
    /// Handshakes and takes one of four outcomes. Success starts the write. A password error with
    /// an empty WritePwd closes the progress UI and opens the modal. A password error after a
    /// password was typed clears it and reports a wrong password. Anything else, including a null
    /// result, reports a connection failure.
    /// </summary>
    private async Task Connect(string com, string spec, bool isNeedPwd)
    {
        //输入密码
        var enterPwd = PasswordUtil.GetPwd("", WritePwd, false);

        // The typed password is first passed through PasswordUtil.GetPwd. An empty WritePwd is
        // still sent, and a password error in reply is how the page learns that one is required.
        var result = CpsService.HandShake(com, spec, enterPwd);
        if (result is not null && result.Success)
        {
            ProgressTip = T("Writing");
            await InvokeAsync(() => { StateHasChanged(); });
            // The result of the transfer is reported only through the ShowReadProgress callback,
            // so the dialog stays open until that callback sees Success or Fail.
            await CpsService.WritePowerOnImage(com, spec, 95, imageData, ShowReadProgress);
        }
        else if (result is not null && !result.Success && result.Msg.Equals("Handle_IsErrorPwd") && string.IsNullOrEmpty(WritePwd))
        {
            //如果返回的结果为密码不匹配，说明需要密码，则进行弹框输入密码
            progDlg = false;
            // ShowPg is cleared so the modal opens without its inline bar until EnterPwdHandle
            // sets it again.
            ShowPg = false;
            PwdDialog = true;
            await InvokeAsync(() => { StateHasChanged(); });
        }
        else if (result is not null && !result.Success && result.Msg.Equals("Handle_IsErrorPwd"))
        {
            //进来这里，是已经输入了密码，密码连接错误，就提示密码错误
            WritePwd = "";
            // Clearing WritePwd means the next password error takes the modal path again instead
            // of this one.
            await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
            await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
        }
        else
        {
            await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
            await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
        }
    }
    protected override async Task OnInitializedAsync()
    {
        // First rule: digits and whitespace only, so an empty string passes and null fails. Second
        // rule: at most 8 characters, and null fails because the lifted comparison yields false.
        // For example "12 34" passes both, and "123456789" fails only the second.
        Rules = new List<Func<string, StringBoolean>>
        {
            value => {
                if (value != null && System.Text.RegularExpressions.Regex.IsMatch(value, @"^(?:[0-9\s]*)$") )
                return true;

                return T("InputIsNumber");
            },
            value => (value?.Length <= 8) ? true : T("Pwd_IsLessThan8"),

        };
        // Restores the last port from session storage, then fills the selector's list.
        Com = await SessionStorageSer.GetItem<string>("Com");
        GetPortList();
    }
    private async Task OnSavePwd()
    {
        await EnterPwdHandle();
    }

    /// <summary>
    /// Only closes the modal. The typed WritePwd is kept for the next Write.
    /// </summary>
    private void OnCancelPwd()
    {
        PwdDialog = false;
        StateHasChanged();
    }
    /// <summary>
    /// Retries the connection with the password just typed and shows the modal's own progress bar
    /// instead of the dialog. It awaits the whole Connect run before closing the modal, so
    /// PwdDialog ends up false even when Connect reopened it because the password was empty.
    /// </summary>
    private async Task EnterPwdHandle()
    {
        ShowPg = true;
        Progress = 0;
        ProgressTip = T("IsConnecting");
        await InvokeAsync(StateHasChanged);

        var spec = await SessionStorageSer.GetItem<string>("Spec");
        var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
        if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec))
        {
            ProgressTip = T("IsConnecting");
            Progress = 0;
            await Task.Run(async () =>
            {
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
                await Connect(Com, spec, isNeedPwd);
            }
            );
        }
        else if (string.IsNullOrEmpty(Com))
        {
            // With no port the failure is reported directly. A missing spec falls through to the
            // NoConnect dispatch below.
            await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
        }
        else
        {
            DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.NoConnect) });
        }
        PwdDialog = false;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Rebuilds the port list in place from SerialCheck. It does not request a render itself, so it
    /// relies on the render that follows initialization or the refresh click.
    /// </summary>
    public void GetPortList()
    {
        comList.Clear();
        if (serial == null)
        {
            serial = new SerialOperationStreamUtil();
        }
        foreach (string i in SerialOperationStreamUtil.SerialCheck())
        {
            comList.Add(new VMItem(i, i));
        }
    }

    private void RefreshPort()
    {
        GetPortList();
    }
    /// <summary>
    /// Progress callback passed to WritePowerOnImage. Any status other than the three handled here
    /// is ignored. Success closes the dialog, shows a snackbar and dispatches HandSuccess. Fail
    /// resets Progress and closes the dialog.
    /// </summary>
    private async Task ShowReadProgress(string status, int p, int t)
    {
        switch (status)
        {
            case "Success":
                await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
                await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.HandSuccess) });

                break;
            case "Fail":
                Progress = 0;
                await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
                await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                break;
            case "Progress":

                if (p > 0)
                {
                    // p = 37 and t = 128 give 28.90625, which Round turns into 29. Ceiling after
                    // Round leaves the value unchanged, and a p of 0 skips the update entirely.
                    Progress = Math.Ceiling(Math.Round((double)p / t * 100)); // 将 Progress 转换为百分比
                    await InvokeAsync(() => StateHasChanged());
                }

                break;
        }
    }

    /// <summary>
    /// Every message on this page goes through this single snackbar call.
    /// </summary>
    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        return PopupService.EnqueueSnackbarAsync(content, type);
    }
    /// <summary>
    /// Packs 8-bit channels into 5-6-5 bits by keeping each channel's top bits. R's top 5 go to
    /// bits 15-11, G's top 6 to bits 10-5 and B's top 5 to bits 4-0, and alpha is dropped. Example:
    /// R=200, G=100, B=50 gives 0xC800 | 0x320 | 0x6 = 0xCB26.
    /// </summary>
    public static ushort ColorConvertToRGB565(Color color)
    {
        ushort r = (ushort)(color.R << 8 & 0xF800); // 5 bits
        ushort g = (ushort)(color.G << 3 & 0x7E0); // 6 bits
        ushort b = (ushort)(color.B >> 3); // 5 bits

        return (ushort)(r | g | b);
    }
    /// <summary>
    /// Controls the modal's inline progress bar. EnterPwdHandle sets it, and Connect clears it on
    /// the password-prompt path.
    /// </summary>
    private bool ShowPg { get; set; }
    /// <summary>
    /// Selected port name, two-way bound to the selector and restored at startup. WriteImage will
    /// not start while it is blank.
    /// </summary>
    public string Com { get; set; }//通讯端口
}
