/*
 * A routed Blazor page that builds a 160x128 boot image and writes it to a device over a serial
 * port. The shared buffer imageData holds one big-endian RGB565 pixel per two bytes (40960 bytes
 * in all). It is filled either by loading a picture and scaling it down, or by loading a raw
 * binary of that exact size. Both load paths also set fileContent and a base64 PNG data URI in
 * FilePath for the preview, and the save and write actions require fileContent to be set. Writing
 * checks the port and the session "Spec" value, then runs Connect on a pool thread. Connect does a
 * handshake; on success it streams imageData, and the ShowReadProgress callback drives the
 * progress bar and the final result. A password error with no password entered opens a modal, and
 * its OK button runs the connection again through EnterPwdHandle.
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
using ZentaRo.Model.Common;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.NR40.Tool
{
    [Route("/NR40/BootImage")]
    public class BootImage : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }

        /// <summary>
        /// Provides the image and binary file pickers and the binary save used by the three top
        /// buttons.
        /// </summary>
        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        private IPopupService PopupService { get; set; }

        /// <summary>
        /// Used to send the Back message when no "Spec" is stored, and the Home message after a
        /// successful write.
        /// </summary>
        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        /// <summary>
        /// Session storage supplies the initial "Com" port and the "Spec" and "IsNeedPwd" values
        /// read before each connection.
        /// </summary>
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// 选中的文件名
        /// </summary>
        private string FilePath { get; set; } = null;

        //选中的图片路径
        private string selectedFile { get; set; } = null;

        /// <summary>
        /// Pixel (x,y) sits at byte (y*160+x)*2, high byte first. Both load paths replace this
        /// array; WriteImage sends it and SaveByteImage saves it.
        /// </summary>
        byte[] imageData = new byte[160 * 128 * 2];

        /// <summary>
        /// Bound to the persistent progress dialog. WriteImage sets it true; handshake failure and
        /// the Success or Fail write callbacks set it false.
        /// </summary>
        public bool progDlg { get; set; } = false;
        //进度条
        private double Progress { get; set; } = 0;
        /// <summary>
        /// Status text shown above the progress bar, such as the connecting or writing message.
        /// </summary>
        private string ProgressTip { get; set; }
        //密码填写窗口
        private bool PwdDialog { get; set; } = false;
        //是否显示密码
        public bool IsShowPwd { get; set; } = false;
        //写频密码
        public string WritePwd { get; set; }
        //是否正在写开机画面
        private bool ShowPg { get; set; } = false;
        /// <summary>
        /// Options for the port select. Each scanned port name is used as both label and value, and
        /// GetPortList rebuilds the list.
        /// </summary>
        private IList<VMItem> comList { get; set; } = new List<VMItem>();
        /// <summary>
        /// Selected port name. It is restored from session "Com" at start, and WriteImage refuses
        /// to run while it is blank.
        /// </summary>
        public string Com { get; set; }
        /// <summary>
        /// 校验
        /// </summary>
        public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        /// <summary>
        /// The markup is built by hand in this order: preview and file buttons, port select and
        /// write button, progress dialog, password modal. The sequence numbers are fixed literals
        /// so that Blazor's diff can match each element between renders, so keep them constant for
        /// each source position when editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Style", "padding:30px");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(3);
                row.AddAttribute(4, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MImage>(5);
                    // The preview shows whatever data URI the last successful load stored in
                    // FilePath.
                    col.AddComponentParameter(6, "Src", FilePath);
                    col.AddComponentParameter(7, "AspectRatio", (StringNumber)1);
                    col.AddComponentParameter(8, "Class", "grey lighten-2");
                    col.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(10);
                row.AddAttribute(11, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxRow>(12);
                    col.AddComponentParameter(13, "Style", "padding:20px;0px");
                    col.AddAttribute(14, "ChildContent", (RenderFragment)(btnRow =>
                    {
                        btnRow.OpenComponent<MxButton>(15);
                        btnRow.AddComponentParameter(16, "Color", "primary");
                        btnRow.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilePicker));
                        btnRow.AddComponentParameter(18, "Style", "width:150px");
                        btnRow.AddAttribute(19, "ChildContent", (RenderFragment)(btn => btn.AddContent(20, T("打开图像"))));
                        btnRow.CloseComponent();
                    }));
                    col.CloseComponent();

                    col.OpenComponent<MxRow>(22);
                    col.AddComponentParameter(23, "Style", "padding:20px;0px");
                    col.AddAttribute(24, "ChildContent", (RenderFragment)(btnRow =>
                    {
                        btnRow.OpenComponent<MxButton>(25);
                        btnRow.AddComponentParameter(26, "Color", "primary");
                        btnRow.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenbinFilePicker));
                        btnRow.AddComponentParameter(28, "Style", "width:150px");
                        btnRow.AddAttribute(29, "ChildContent", (RenderFragment)(btn => btn.AddContent(30, T("打开二进制"))));
                        btnRow.CloseComponent();
                    }));
                    col.CloseComponent();

                    col.OpenComponent<MxRow>(32);
                    col.AddComponentParameter(33, "Style", "padding:20px;0px");
                    col.AddAttribute(34, "ChildContent", (RenderFragment)(btnRow =>
                    {
                        btnRow.OpenComponent<MxButton>(35);
                        btnRow.AddComponentParameter(36, "Color", "primary");
                        btnRow.AddComponentParameter(37, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveByteImage));
                        btnRow.AddComponentParameter(38, "Style", "width:150px");
                        btnRow.AddAttribute(39, "ChildContent", (RenderFragment)(btn => btn.AddContent(40, T("保存二进制"))));
                        btnRow.CloseComponent();
                    }));
                    col.CloseComponent();

                    // This row carries only padding and has no child content.
                    col.OpenComponent<MxRow>(42);
                    col.AddComponentParameter(43, "Style", "padding:20px;0px");
                    col.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MxRow>(45);
            builder.AddAttribute(46, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(47);
                row.AddAttribute(48, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenElement(49, "div");
                    col.AddAttribute(50, "class", "d-flex flex-row");
                    col.AddAttribute(51, "style", "padding-left:30px");

                    col.OpenComponent<MxSelect<VMItem, string, string>>(52);
                    // Refreshing comList changes these items on the next render.
                    col.AddComponentParameter(53, "Items", comList);
                    col.AddComponentParameter(54, "ItemText", new Func<VMItem, string>(u => u.Label));
                    col.AddComponentParameter(55, "ItemValue", new Func<VMItem, string>(u => u.Value));
                    col.AddComponentParameter(56, "Label", T("Port"));
                    col.AddComponentParameter(57, "Dense", true);
                    col.AddComponentParameter(58, "Value", Com);
                    // ValueChanged writes the choice back to Com, so WriteImage and EnterPwdHandle
                    // always read the current selection.
                    col.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Com = value; }));
                    col.AddComponentParameter(60, "ValueExpression", (Expression<Func<string>>)(() => Com));
                    col.CloseComponent();

                    col.OpenComponent<MButton>(62);
                    col.AddComponentParameter(63, "Icon", true);
                    col.AddComponentParameter(64, "Color", "green");
                    // Rescans the serial ports so that newly attached devices appear in the
                    // select.
                    col.AddComponentParameter(65, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { RefreshPort(); }));
                    col.AddAttribute(66, "ChildContent", (RenderFragment)(btn =>
                    {
                        btn.OpenComponent<MxIcon>(67);
                        btn.AddAttribute(68, "ChildContent", (RenderFragment)(icon => icon.AddContent(69, "iconfont mx-refresh")));
                        btn.CloseComponent();
                    }));
                    col.CloseComponent();

                    col.CloseElement();
                }));
                row.CloseComponent();

                row.OpenComponent<MxCol>(71);
                row.AddAttribute(72, "ChildContent", (RenderFragment)(col =>
                {
                    col.OpenComponent<MxButton>(73);
                    col.AddComponentParameter(74, "Color", "primary");
                    col.AddComponentParameter(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, WriteImage));
                    col.AddComponentParameter(76, "Style", "width:150px;margin-left:10px");
                    col.AddAttribute(77, "ChildContent", (RenderFragment)(btn => btn.AddContent(78, T("Write"))));
                    col.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();

            //进度框
            builder.OpenComponent<MxDialog>(80);
            // Persistent, so the dialog cannot be dismissed by clicking outside it while a
            // connection or write is running.
            builder.AddComponentParameter(81, "Persistent", true);
            builder.AddComponentParameter(82, "Width", (StringNumber)300);
            builder.AddComponentParameter(83, "Value", progDlg);
            builder.AddComponentParameter(84, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { progDlg = value; }));
            builder.AddAttribute(85, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<MxCard>(86);
                dialog.AddComponentParameter(87, "Color", "primary");
                dialog.AddComponentParameter(88, "Dark", true);
                dialog.AddAttribute(89, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(90);
                    card.AddAttribute(91, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(92, ProgressTip);
                        text.OpenComponent<MxProgress>(94);
                        text.AddComponentParameter(95, "Color", "blue-grey");
                        text.AddComponentParameter(96, "Class", "mb-0");
                        text.AddComponentParameter(97, "Height", (StringNumber)20);
                        text.AddComponentParameter(98, "Style", "pointer-events: none;");
                        text.AddComponentParameter(99, "Value", Progress);
                        text.AddComponentParameter(100, "ValueChanged", EventCallback.Factory.Create<double>(this, value => { Progress = value; }));
                        // Shows the current value as a percent label. Progress is already a whole
                        // number from ShowReadProgress, so it reads like "46%".
                        text.AddAttribute(101, "ChildContent", (RenderFragment<double>)(context => progress =>
                        {
                            progress.OpenElement(102, "strong");
                            progress.AddContent(103, $"{context}%");
                            progress.CloseElement();
                        }));
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            //密码填写窗口
            builder.OpenComponent<MxModal>(105);
            // OK runs the connection again with the entered password through OnSavePwd; Cancel
            // only closes the modal.
            builder.AddComponentParameter(106, "Width", (StringNumber)500);
            builder.AddComponentParameter(107, "Title", T("Write"));
            builder.AddComponentParameter(108, "SaveText", "OK");
            builder.AddComponentParameter(109, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSavePwd));
            builder.AddComponentParameter(110, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancelPwd));
            builder.AddComponentParameter(111, "Value", PwdDialog);
            builder.AddComponentParameter(112, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { PwdDialog = value; }));
            builder.AddAttribute(113, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<MxCard>(114);
                modal.AddComponentParameter(115, "Elevation", (StringNumber)0);
                modal.AddAttribute(116, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(117);
                    card.AddAttribute(118, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenComponent<MxRow>(119);
                        text.AddComponentParameter(120, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                        text.AddAttribute(121, "ChildContent", (RenderFragment)(row =>
                        {
                            row.OpenComponent<MxCol>(122);
                            row.AddComponentParameter(123, "Md", (StringNumber)6);
                            row.AddComponentParameter(124, "Sm", (StringNumber)4);
                            row.AddAttribute(125, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(126);
                                col.AddComponentParameter(127, "Style", "justify-content: flex-end;white-space:nowrap");
                                col.AddAttribute(128, "ChildContent", (RenderFragment)(header => header.AddContent(129, T("Pwd_FreqWrite"))));
                                col.CloseComponent();
                            }));
                            row.CloseComponent();

                            row.OpenComponent<MxCol>(131);
                            row.AddComponentParameter(132, "Md", (StringNumber)6);
                            row.AddComponentParameter(133, "Sm", (StringNumber)8);
                            row.AddAttribute(134, "ChildContent", (RenderFragment)(col =>
                            {
                                col.OpenComponent<MxSubheader>(135);
                                col.AddComponentParameter(136, "Style", "overflow:visible");
                                col.AddAttribute(137, "ChildContent", (RenderFragment)(header =>
                                {
                                    header.OpenComponent<MxTextField<string>>(138);
                                    // The eye icon toggles IsShowPwd, which switches this field
                                    // between masked and plain text.
                                    header.AddComponentParameter(139, "Type", IsShowPwd ? "text" : "password");
                                    header.AddComponentParameter(140, "Label", "");
                                    // The rules built in OnInitializedAsync allow only digits and
                                    // whitespace, at most 8 characters.
                                    header.AddComponentParameter(141, "Rules", Rules);
                                    header.AddComponentParameter(142, "Dense", true);
                                    header.AddComponentParameter(143, "SingleLine", true);
                                    header.AddComponentParameter(144, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsShowPwd = !IsShowPwd; }));
                                    header.AddComponentParameter(145, "AppendIcon", IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                                    header.AddComponentParameter(146, "Outlined", true);
                                    header.AddComponentParameter(147, "Style", "max-width:200px;min-width:200px;");
                                    header.AddComponentParameter(148, "Value", WritePwd);
                                    header.AddComponentParameter(149, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { WritePwd = value; }));
                                    header.AddComponentParameter(150, "ValueExpression", (Expression<Func<string>>)(() => WritePwd));
                                    header.CloseComponent();
                                }));
                                col.CloseComponent();
                            }));
                            row.CloseComponent();
                        }));
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                modal.CloseComponent();
                // EnterPwdHandle sets ShowPg, which overlays a bar on the modal while the retry
                // connects. It binds the same Progress value as the dialog bar. Connect clears
                // ShowPg before it reopens the modal.
                if (ShowPg)
                {
                    modal.OpenComponent<MxProgress>(151);
                    modal.AddComponentParameter(152, "Color", "blue");
                    modal.AddComponentParameter(153, "Class", "mb-0");
                    modal.AddComponentParameter(154, "Height", (StringNumber)20);
                    modal.AddComponentParameter(155, "Style", "position:absolute;left:0px;top:155px;pointer-events: none;");
                    modal.AddComponentParameter(156, "Value", Progress);
                    modal.AddComponentParameter(157, "ValueChanged", EventCallback.Factory.Create<double>(this, value => { Progress = value; }));
                    modal.AddAttribute(158, "ChildContent", (RenderFragment<double>)(context => progress =>
                    {
                        progress.OpenElement(159, "strong");
                        progress.AddContent(160, $"{context}%");
                        progress.CloseElement();
                    }));
                    modal.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Base64 of the current preview image. A non-empty value is how SaveByteImage and
        /// WriteImage tell that an image has been loaded.
        /// </summary>
        string fileContent;
        /// <summary>
        /// 选择图片
        /// </summary>
        private async Task OpenFilePicker()
        {
            try
            {
                // A null result leaves the current buffer and preview unchanged.
                selectedFile = await this.FileService.SelectImageFile();
                if (selectedFile != null)
                {
                    // 显示文件内容
                    using var originalImage = new Bitmap(selectedFile); // 打开原始图片

                    using (var ms = new MemoryStream())
                    {
                        // The preview bytes are the picture re-encoded in its own format; the
                        // device buffer is built separately below.
                        originalImage.Save(ms, originalImage.RawFormat); // 按原格式保存到内存流
                        var imageBytes = ms.ToArray(); // 获取字节数组
                        fileContent = Convert.ToBase64String(imageBytes); // 转成base64

                        FilePath = $"data:image/png;base64,{fileContent}"; // 设置成png或者对应格式

                        // A fresh buffer is allocated, and the picture is then stretched to
                        // exactly 160x128 without keeping the aspect ratio, so each scaled pixel
                        // maps one-to-one onto a buffer slot.
                        imageData = new byte[160 * 128 * 2];
                        //改变图片大小
                        using var resizedImage = new Bitmap(originalImage, 160, 128);
                        //图片保存成二进制数据，发送
                        for (int y = 0; y < resizedImage.Height; y++)
                        {
                            for (int x = 0; x < resizedImage.Width; x++)
                            {
                                // Example: pure red (255,0,0) converts to 0xF800. At pixel (2,1)
                                // the index is (1*160+2)*2 = 324, so byte 324 gets 0xF8 and byte
                                // 325 gets 0x00.
                                ushort color16 = ColorConvertToRGB565(resizedImage.GetPixel(x, y));
                                int index = (y * resizedImage.Width + x) * 2;
                                imageData[index] = (byte)(color16 >> 8);
                                imageData[index + 1] = (byte)(color16 & 0xFF);
                            }
                        }
                    }
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or converting the picture shows the same load error.
                await ShowMsgInfo(T("UploadPowerOnImgErr"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// 用于打开bin文件
        /// </summary>
        /// <returns></returns>
        private async Task OpenbinFilePicker()
        {
            try
            {
                selectedFile = await this.FileService.SelectFile();
                if (selectedFile != null)
                {
                    // The file is taken as raw RGB565 with no header. It must hold exactly
                    // 160*128*2 = 40960 bytes; any other size shows the load error and keeps the
                    // current frame.
                    var binData = File.ReadAllBytes(selectedFile);
                    if (binData.Length != 160 * 128 * 2)
                    {
                        await ShowMsgInfo(T("UploadPowerOnImgErr"), AlertTypes.Error);
                        return;
                    }
                    // The file bytes become the device buffer directly. The loop below only
                    // decodes them into a preview bitmap.
                    imageData = binData;
                    Bitmap bitmap = new Bitmap(160, 128);

                    // 将16位RGB565转换为24位RGB颜色
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        for (int x = 0; x < bitmap.Width; x++)
                        {
                            // Same layout as the encoder: two bytes per pixel, row by row, high
                            // byte first.
                            int offset = (y * bitmap.Width * 2) + (x * 2);
                            ushort rgb565 = (ushort)((imageData[offset] << 8) | imageData[offset + 1]);
                            // Each channel's bits are moved into the top of a byte, and a small
                            // constant is added. Example: 0xF800 decodes to r = 0xF8+3 = 251, g =
                            // 0+1 = 1, b = 0+3 = 3. Even 0xFFFF gives only (251,253,251), so no
                            // channel overflows a byte.
                            byte r = (byte)(((rgb565 >> 8) & 0xF8) + 3); // 取5位并扩展到8位
                            byte g = (byte)(((rgb565 >> 3) & 0xFC) + 1); // 取6位并扩展到8位
                            byte b = (byte)(((rgb565 << 3) & 0xF8) + 3); // 取5位并扩展到8位
                            // FromArgb with three values makes a fully opaque color.
                            var color = Color.FromArgb(r, g, b);
                            bitmap.SetPixel(x, y, color);
                        }
                    }
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // 将Bitmap保存为PNG格式到内存流中
                        bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        // 获取内存流中的byte数组
                        byte[] imageBytes = ms.ToArray();
                        fileContent = Convert.ToBase64String(imageBytes);
                        // Base64 text has no colon in its alphabet, so a non-empty result always
                        // takes this branch and gets the PNG data URI prefix.
                        if (!string.IsNullOrEmpty(fileContent) && !fileContent.StartsWith("data:image/png;base64,", StringComparison.OrdinalIgnoreCase))
                        {
                            FilePath = $"data:image/png;base64,{fileContent}"; // 设置成png或者对应格式
                        }
                        else
                        {
                            FilePath = fileContent; // 已经有前缀，直接赋值
                        }
                        await InvokeAsync(StateHasChanged);
                    }
                }
            }
            catch (Exception ex)
            {
                await ShowMsgInfo(T("UploadPowerOnImgErr"), AlertTypes.Error);
            }
        }

        /// <summary>
        /// Saves the whole 40960-byte buffer through the file service. It needs a loaded image
        /// first; failures are only logged, with no message shown.
        /// </summary>
        private async Task SaveByteImage()
        {
            try
            {
                // fileContent is empty until one of the two loaders succeeds.
                if (string.IsNullOrWhiteSpace(fileContent))
                {
                    await ShowMsgInfo(T("SavePowerOnImgErr"), AlertTypes.Error);
                    return;
                }
                //写入文件
                await FileService.SaveBinFileByByte("", imageData);
            }
            catch (System.Exception ex)
            {
                LogsUtil.Error($"PowerOnImage_SaveByteImage   Err:{ex.Message}");
            }
        }

        /// <summary>
        /// 写入图像
        /// </summary>
        /// <returns></returns>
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
            // Com is already known to be non-blank here, so in practice this branch depends on
            // whether "Spec" is stored.
            if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec))
            {
                ProgressTip = T("IsConnecting");
                Progress = 0;
                progDlg = true;
                // HandShake in Connect is a synchronous call, so Connect runs on a pool thread to
                // let the dialog render and stay live. For the same reason, every UI update inside
                // goes through InvokeAsync.
                await Task.Run(async () =>
                {
                    await InvokeAsync(StateHasChanged);
                await Connect(Com, spec, isNeedPwd);
                });
            }
            else
            {
                DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.Back) });
            }
        }

        /// <summary>
        /// Performs the handshake and, if it succeeds, the image write. On failure it picks one of
        /// three outcomes based on the result message and on whether a password has been entered.
        /// </summary>
        private async Task Connect(string com, string spec, bool isNeedPwd)
        {
            // WritePwd is empty until the user fills in the password modal, so the first attempt
            // from WriteImage uses an empty password.
            var pwd = PasswordUtil.GetPwd("", WritePwd, false);
            //握手
            var returnResult = CpsService.HandShake(com, spec, pwd);
            if (returnResult != null && returnResult.Success)
            {
                ProgressTip = T("Writing");
                await InvokeAsync(StateHasChanged);
                // ShowReadProgress receives the "Progress", "Success" and "Fail" callbacks from
                // this write. The numeric argument is passed through as given.
                await CpsService.WritePowerOnImage(com, spec, 99, imageData, ShowReadProgress);
            }
            else
            {
                //密码错误相关弹窗提示，情况一：三次写频机会有两次密码错误，此时弹出再次输入密码的弹窗，要求用户输入密码，失败显示连接失败
                if (returnResult != null && !returnResult.Success && returnResult.Msg.Equals("Handle_IsErrorPwd") && string.IsNullOrEmpty(WritePwd))
                {
                    //显示进度条中，再显示密码填写弹窗
                    progDlg = false;
                    // The dialog bar and the modal bar are both hidden before the modal opens, so
                    // only the password form shows.
                    ShowPg = false;
                    PwdDialog = true;
                    await InvokeAsync(StateHasChanged);
                }
                else if (returnResult != null && !returnResult.Success && returnResult.Msg.Equals("Handle_IsErrorPwd"))//情况二：三次写频机会中三次密码错误，显示连接失败（密码错误）
                {
                    // Clearing the password resets the cycle. For example: first Write with no
                    // password gets a password error, so the modal opens. Entering "1234" and
                    // getting another error lands here, clears the field and shows the failure.
                    // The next Write then starts again with an empty password.
                    WritePwd = "";
                    await InvokeAsync(() => {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
                }
                else
                {
                    // Reached on a null result or any failure message other than the password
                    // error.
                    await InvokeAsync(() => {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
                }
            }
        }

        /// <summary>
        /// Each rule returns true or a localized error message. "12 34" passes the first rule and
        /// "12a" fails it. A null value fails both rules, and an empty string passes both. After
        /// building the rules, the saved port is restored and the port list is filled.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            Rules = new List<Func<string, StringBoolean>>()
            {
                value => value != null && Regex.IsMatch(value, "^(?:[0-9\\s]*)$") ? true : T("InputIsNumber"),
                value => value != null && value.Length <= 8 ? true : T("Pwd_IsLessThan8")
            };
            Com = await SessionStorageSer.GetItem<string>("Com");
            GetPortList();
        }

        /// <summary>
        /// Closes the modal without connecting. Any typed password stays in WritePwd.
        /// </summary>
        private void OnCancelPwd()
        {
            PwdDialog = false;
            StateHasChanged();
        }

        private async Task OnSavePwd()
        {
            await EnterPwdHandle();
        }

        /// <summary>
        /// Repeats the WriteImage connection using the entered password, but shows progress on the
        /// modal's own bar instead of opening the dialog. The modal is closed once the connection
        /// task has been awaited, whichever branch ran.
        /// </summary>
        private async Task EnterPwdHandle()
        {
            //显示进度条
            ShowPg = true;
            Progress = 0;
            ProgressTip = T("IsConnecting");
            //打开进度框
            await InvokeAsync(StateHasChanged);
            var spec = await SessionStorageSer.GetItem<string>("Spec");
            var isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
            //连接
            if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec))
            {
                ProgressTip = T("IsConnecting");
                Progress = 0;
                await Task.Run(async () =>
                {
                    await InvokeAsync(StateHasChanged);
                await Connect(Com, spec, isNeedPwd);
                });
            }
            else if (string.IsNullOrEmpty(Com))
            {
                await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
            }
            else
            {
                DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.Back) });
            }
            // Runs after every branch, so the modal closes even when the connection is skipped.
            PwdDialog = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Created on the first scan and kept for the page's lifetime; the scan itself uses the
        /// static SerialCheck.
        /// </summary>
        SerialOperationStreamUtil serial;
        /// <summary>
        /// 获取串口信息
        /// </summary>
        public void GetPortList()
        {
            // The list is emptied before refilling. Com is not reset, so a previously chosen name
            // stays selected in the bound value.
            comList.Clear();
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
            }
            var portList = SerialOperationStreamUtil.SerialCheck();
            foreach (var item in portList)
            {
                comList.Add(new VMItem(item, item));
            }
        }

        /// <summary>
        /// 刷新串口下拉数据
        /// </summary>
        private void RefreshPort()
        {
            GetPortList();
        }

        /// <summary>
        /// 显示进度条
        /// </summary>
        /// <param name="status"></param>
        /// <param name="p"></param>
        /// <param name="t"></param>
        private async Task ShowReadProgress(string status, int p, int t)
        {
            // Any status other than the three handled here is ignored.
            switch (status)
            {
                case "Success":
                    // On success the dialog closes, a success message is shown, and Home is
                    // dispatched to leave this page.
                    await InvokeAsync(() => {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                    DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new VMMsgData(MsgType.Home) });
                    break;
                case "Fail":
                    // On failure the progress is reset so that the next attempt starts its bar
                    // from zero.
                    Progress = 0;
                    await InvokeAsync(() => {
                        progDlg = false;
                        StateHasChanged();
                    });
                    await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                    break;
                case "Progress":
                    // Progress is updated only for a positive count. Example: p=37, t=80 gives
                    // 46.25, which rounds to 46, and the bar reads "46%".
                    if (p > 0)
                    {
                        Progress = Math.Ceiling(Math.Round((double)p / t * 100, 0));
                        await InvokeAsync(() =>
                        {
                            StateHasChanged();
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Every message on this page goes through here as a snackbar of the given alert type, with
        /// 5000 passed as the display time.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }

        /// <summary>
        /// 图片转换：24位色转16位色
        /// </summary>
        /// <param name="color">24位色</param>
        /// <returns>16位色</returns>
        public static ushort ColorConvertToRGB565(Color color)
        {
            // Keeps the top 5 bits of R in bits 11 to 15, the top 6 bits of G in bits 5 to 10 and
            // the top 5 bits of B in bits 0 to 4. Example: (200,100,50) gives 0xC800 | 0x320 | 0x6
            // = 0xCB26. The binary loader decodes that back to (203,101,51), because the dropped
            // low bits are lost.
            return (ushort)(((color.R << 8) & 0xf800) |
                            ((color.G << 3) & 0x07e0) |
                            ((color.B >> 3) & 0x001f));
        }
    }
}
