/*
 * Lets the user pick a serial port and a file, then hands both to CpsService to handshake with a
 * device and write the file, showing progress as it goes. Write checks the inputs, reads Spec and
 * IsNeedPwd from session storage, opens the progress dialog and runs Connect on a background task.
 * Connect does the handshake with a password built from WritePwd. On success it starts the write,
 * and ShowReadProgress reports back until Success or Fail. If the device reports a wrong password
 * and none was entered, Connect opens the password modal instead, and its OK button retries
 * through EnterPwdHandle. The background work and BuildRenderTree share the fields progDlg,
 * PwdDialog, ShowPg, Progress and ProgressTip, so every change to them is pushed to the UI through
 * InvokeAsync(StateHasChanged).
 */
using BlazorComponent;
using BlazorDatasheet.DataStructures.TypeHelpers;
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
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;


namespace ZentaRo.Pages.NR40.Tool;

/// <summary>
/// Page component at this route. The strings passed to T are keys, and what T returns is the text
/// shown to the user.
/// </summary>
[Route("/NR40/VoiceData")]
public class VoiceData : ProComponentBase
{
    #region 属性
    //********** DI
    [Inject]
    private UtilService UtilSer { get; set; }
    /// <summary>
    /// Opens a file picker and returns the chosen path, or null when nothing is chosen.
    /// </summary>
    [Inject]
    private AvaloniaFileService FileService { get; set; }
    [Inject]
    private IPopupService PopupService { get; set; }
    /// <summary>
    /// Sends MsgType.DisConnect when Spec is missing and MsgType.Success after a finished write.
    /// </summary>
    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;
    [Inject]
    private NavigationManager NavMan { get; set; }
    /// <summary>
    /// Gives Com once when the page starts, and Spec and IsNeedPwd again on every write attempt.
    /// </summary>
    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; }
    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; }
 
    /// <summary>
    /// Passed unchanged to WriteBytebaseData as its file type argument.
    /// </summary>
    private int FileType = 97;
    /// <summary>
    /// Items for the port select. GetPortList rebuilds it, and each item uses the port name as both
    /// label and value.
    /// </summary>
    IList<VMItem> comList = new List<VMItem>();

    /// <summary>
    /// Drives the progress dialog. It is set true when Write starts connecting, and cleared by the
    /// Connect failure branches or by ShowReadProgress on Success or Fail.
    /// </summary>
    public bool progDlg { get; set; }
    /// <summary>
    /// Percentage from 0 to 100. The same value feeds the dialog's bar and the inline bar under the
    /// password modal.
    /// </summary>
    double Progress { get; set; }
    string ProgressTip { get; set; }
    private string FilePath { get; set; }
    /// <summary>
    /// Opens the password modal. Connect sets it after a wrong-password handshake when no password
    /// had been entered.
    /// </summary>
    private bool PwdDialog { get; set; }
    /// <summary>
    /// Switches the password field between plain text and masked input, and swaps the eye icon to
    /// match.
    /// </summary>
    public bool IsShowPwd { get; set; }
    /// <summary>
    /// Password typed in the modal. An empty value means none was entered. Connect clears it after
    /// a rejected password, so the next rejection opens the modal again instead of only showing an
    /// error.
    /// </summary>
    public string WritePwd { get; set; }
    /// <summary>
    /// Shows the inline progress bar inside the password modal during a retry started from the
    /// modal.
    /// </summary>
    private bool ShowPg { get; set; }
    /// <summary>
    /// Validators for the password field. Each one returns true, or a message string when the value
    /// fails.
    /// </summary>
    public IEnumerable<Func<string, StringBoolean>> Rules { get; set; }
    /// <summary>
    /// Selected port name. It is restored from session storage on startup and updated through the
    /// select's ValueChanged.
    /// </summary>
    public string Com { get; set; }
    /// <summary>
    /// Keeps the previous FilePath when the picker returns null, for example when the user cancels.
    /// </summary>
    private async Task SelectFile()
    {
        //插件需要使用Avalonia的信息所以写到功能类里了
        var res = await FileService.SelectFile();
        if (res != null)
        {
            FilePath = res;
        }
    }

    /// <summary>
    /// Checks the port first, then the file, and stops at the first missing one with an error
    /// snackbar.
    /// </summary>
    private async Task Write()
    {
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

        // Both values are read at click time, not cached, so each attempt uses what session
        // storage holds at that moment.
        string spec = await SessionStorageSer.GetItem<string>("Spec");
        bool isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");

        //尝试连接机器
        if (!string.IsNullOrEmpty(Com) && !string.IsNullOrEmpty(spec))
        {
            ProgressTip = T("IsConnecting");
            Progress = 0;
            progDlg = true;
            // The handshake and write run off the calling context. The first
            // InvokeAsync(StateHasChanged) makes the dialog and the "IsConnecting" tip appear
            // before the handshake blocks. Write only completes once Connect, including the whole
            // write, has returned.
            await Task.Run(async () =>
            {
                await InvokeAsync(StateHasChanged);
                await Connect(Com, spec, isNeedPwd);
            });
        }
        else
        {
            DispatchService.Dispatch(new() { Entry = new(MsgType.DisConnect) });

        }
    }

    /// <summary>
    /// 握手并写入数据
    /// </summary>
    /// <param name="spec"></param>
    async Task Connect(string com, string spec, bool isNeedPwd)
    {
        // The handshake password is derived from WritePwd through PasswordUtil.GetPwd, with an
        // empty first argument and false.
        var pwd = PasswordUtil.GetPwd("", WritePwd, false);
        var result = CpsService.HandShake(com, spec, pwd);
        if (result != null && result.Success)
        {
            ProgressTip = T("Writing");
            await InvokeAsync(()=> { this.StateHasChanged(); });
            // The dialog stays open during the write. Only ShowReadProgress, on Success or Fail,
            // closes it.
            await CpsService.WriteBytebaseData(com, spec, FilePath,FileType,ShowReadProgress);
        }
        else if (result != null && result.Success == false && result.Msg.Equals("Handle_IsErrorPwd") && string.IsNullOrEmpty(WritePwd))
        {
            progDlg = false;
            ShowPg = false;
            PwdDialog = true;
            await InvokeAsync(this.StateHasChanged);
        }
        else if (result != null && result.Success == false && result.Msg.Equals("Handle_IsErrorPwd"))
        {
            // Cleared so that a second wrong-password result falls into the branch above and
            // prompts again.
            WritePwd = "";
            await InvokeAsync(() => { progDlg = false; this.StateHasChanged(); });
            await ShowMsgInfo(T("ConnectFailPwdFail"), AlertTypes.Error);
        }
        else
        {
            await InvokeAsync(() => { progDlg = false; this.StateHasChanged(); });
            await ShowMsgInfo(T("ConnectFail"), AlertTypes.Error);
        }
    }

    /// <summary>
    /// 组件初始化方法
    /// </summary>
    /// <returns></returns>
    protected override async Task OnInitializedAsync()
    {
        // Example: "12ab" fails the first rule, "123456789" passes the first but fails the second
        // because it has 9 characters, and "" passes both. A null value fails both rules.
        // Whitespace is accepted by the digit pattern.
        Rules = new List<Func<string, StringBoolean>>()
        {
            value => { return value != null && Regex.IsMatch(value, @"^(?:[0-9\s]*)$")?true: $"{T("InputIsNumber")}"; },
            value => { return value != null && value.Length <= 8 ? true : $"{T("Pwd_IsLessThan8")}"; },
        };
        //第一步：加载存储
        Com = await SessionStorageSer.GetItem<string>("Com");
        // Runs after Com is restored, so the select shows both the saved value and the current
        // ports.
        GetPortList();
    }
    #endregion


    #region 密码
    /// <summary>
    /// 点击密码窗口的OK按钮
    /// </summary>
    /// <returns></returns>
    private async Task OnSavePwd()
    {
        // Retries the whole connect-and-write sequence with whatever WritePwd now holds.
        await EnterPwdHandle();
    }



    /// <summary>
    /// 密码窗口取消
    /// </summary>
    private void OnCancelPwd()
    {
        // Closes the modal without retrying. WritePwd keeps its typed value.
        PwdDialog = false;
        StateHasChanged();
    }
    /// <summary>
    /// 密码添加写入的方法
    /// </summary>
    /// <returns></returns>
    private async Task EnterPwdHandle()
    {
        // During a retry, progress appears inside the modal through ShowPg rather than in progDlg,
        // because the modal is still open.
        ShowPg = true;
        Progress = 0;
        ProgressTip = T("IsConnecting");
        await InvokeAsync(StateHasChanged);
        // The port is taken from the page selection; spec and the password flag are reread from
        // session storage.
        string com = Com;
        string spec = await SessionStorageSer.GetItem<string>("Spec");
        bool isNeedPwd = await SessionStorageSer.GetItem<bool>("IsNeedPwd");
        if (!string.IsNullOrEmpty(com) && !string.IsNullOrEmpty(spec))
        {
            ProgressTip = T("IsConnecting");
            Progress = 0;
            await Task.Run(async () =>
            {
                await InvokeAsync(StateHasChanged);
                // Connect can reopen the modal or clear WritePwd itself, using the same rules as a
                // first attempt.
                await Connect(com, spec, isNeedPwd);
            });
        }
        else
        {
            DispatchService.Dispatch(new() { Entry = new(MsgType.DisConnect) });
        }
        // Runs only after Connect returns, which on success means after the write has finished, so
        // the modal stays up for the whole write.
        PwdDialog = false;
        await InvokeAsync(StateHasChanged);
    }
    #endregion

    #region 通讯
    /// <summary>
    /// 枚举串口
    /// </summary>
    public void GetPortList()
    {
        // The list is cleared first, so repeated refreshes replace the entries instead of adding
        // duplicates.
        comList.Clear();
        if (serial == null)
        {
            // Created only once. The port list itself comes from the static SerialCheck, not from
            // this instance.
            serial = new SerialOperationStreamUtil();
        }
        var portList = SerialOperationStreamUtil.SerialCheck();
        foreach (var item in portList)
        {
            comList.Add(new VMItem(item, item));
        }
    }
    #endregion

    /// <summary>
    ///  刷新
    /// </summary>
    private void RefreshPort()
    {
        GetPortList();
    }

    /// <summary>
    /// Filled lazily by the first GetPortList call and kept for the life of the page.
    /// </summary>
    SerialOperationStreamUtil? serial;

    #region 弹窗、进度条方法

    /// <summary>
    /// 弹窗
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Returns the snackbar task, so callers can await it after closing any dialog.
        return PopupService.EnqueueSnackbarAsync(content, type: type);
    }

    /// <summary>
    /// 写入进度条
    /// </summary>
    /// <param name="status"></param>
    /// <param name="p"></param>
    /// <param name="t"></param>
    private async Task ShowReadProgress(string status, int p, int t)
    {
        switch (status)
        {
            case "Success":
                // Closes the dialog before showing the message, and then dispatches
                // MsgType.Success.
                await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
                await ShowMsgInfo(T("WriteSuccess"), AlertTypes.Success);
                DispatchService.Dispatch(new() { Entry = new(MsgType.Success) });
                break;
            case "Fail":
                // Resets the bar, so a later attempt starts from 0.
                Progress = 0;
                await InvokeAsync(() => { progDlg = false; StateHasChanged(); });
                await ShowMsgInfo(T("WriteFail"), AlertTypes.Error);
                break;
            case "Progress":
                // Calls with p of 0 or less change nothing, so the bar stays where it was.
                if (p > 0)
                {
                    // Example: p=37, t=120 gives 30.83, which Round makes 31. Round uses banker's
                    // rounding, so p=1, t=8 gives 12.5 and becomes 12. Ceiling then has no effect
                    // on the already whole number.
                    Progress = Math.Ceiling(Math.Round(p / (double)t * 100));
                    await InvokeAsync(StateHasChanged);
                }
                break;
        }
    }
    #endregion

    #region 界面
    /// <summary>
    /// 页面布局
    /// </summary>
    /// <param name="builder"></param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The card holds the three rows. The progress dialog and password modal are added after it
        // as siblings at the top level. Sequence numbers are fixed per source position, so new
        // elements need numbers not already in use.
        builder.OpenComponent<MxCard>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardText>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
            {
                RenderPortRow(text);
                RenderFileRow(text);
                RenderWriteRow(text);
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();

        RenderProgressDialog(builder);
        RenderPwdModal(builder);
    }

    /// <summary>
    /// 空白列
    /// </summary>
    private static void AddSpacerCol(RenderTreeBuilder builder, int seq, int md)
    {
        // Empty column, md wide on medium screens and full width (12) on small ones. It uses
        // sequence numbers seq to seq+2, which is why callers leave gaps of four between calls.
        builder.OpenComponent<MxCol>(seq);
        builder.AddComponentParameter(seq + 1, "Md", (StringNumber)md);
        builder.AddComponentParameter(seq + 2, "Sm", (StringNumber)12);
        builder.CloseComponent();
    }

    /// <summary>
    /// 进度百分比
    /// </summary>
    private static RenderFragment<double> PercentLabel(int seq)
    {
        // Renders the value it receives in bold followed by "%", for example 31 becomes "31%". It
        // uses sequence numbers seq and seq+1.
        return context => label =>
        {
            label.OpenElement(seq, "strong");
            label.AddContent(seq + 1, $"{context}%");
            label.CloseElement();
        };
    }

    /// <summary>
    /// 串口选择行
    /// </summary>
    private void RenderPortRow(RenderTreeBuilder builder)
    {
        // Columns 3 + 4 + 2 + 3 add up to 12 and centre the select. The refresh button beside it
        // reruns GetPortList.
        builder.OpenComponent<MxRow>(4);
        builder.AddComponentParameter(5, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
        {
            AddSpacerCol(row, 7, 3);

            row.OpenComponent<MxCol>(11);
            row.AddComponentParameter(12, "Md", (StringNumber)4);
            row.AddComponentParameter(13, "Sm", (StringNumber)12);
            row.AddAttribute(14, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenElement(15, "div");
                col.AddAttribute(16, "class", "d-flex flex-row");

                col.OpenComponent<MxSelect<VMItem, string, string>>(17);
                col.AddComponentParameter(18, "Items", comList);
                col.AddComponentParameter(19, "ItemText", (Func<VMItem, string>)(u => u.Label));
                col.AddComponentParameter(20, "ItemValue", (Func<VMItem, string>)(u => u.Value));
                col.AddComponentParameter(21, "Label", T("Port"));
                col.AddComponentParameter(22, "Outlined", true);
                col.AddComponentParameter(23, "Value", Com);
                // Two-way binding: picking an item writes the port name straight into Com.
                col.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Com = value));
                col.AddComponentParameter(25, "ValueExpression", (Expression<Func<string>>)(() => Com));
                col.CloseComponent();

                col.OpenComponent<MButton>(27);
                col.AddComponentParameter(28, "Icon", true);
                col.AddComponentParameter(29, "Color", "green");
                col.AddComponentParameter(30, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshPort));
                col.AddAttribute(31, "ChildContent", (RenderFragment)(button =>
                {
                    button.OpenComponent<MxIcon>(32);
                    button.AddAttribute(33, "ChildContent", (RenderFragment)(icon => icon.AddContent(34, "iconfont mx-refresh")));
                    button.CloseComponent();
                }));
                col.CloseComponent();

                col.CloseElement();
            }));
            row.CloseComponent();

            AddSpacerCol(row, 36, 2);
            AddSpacerCol(row, 40, 3);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// 文件选择行
    /// </summary>
    private void RenderFileRow(RenderTreeBuilder builder)
    {
        // Columns 3 + 4 + 2 + 3 add up to 12. The path can be typed in directly or filled by the
        // picker button.
        builder.OpenComponent<MxRow>(44);
        builder.AddComponentParameter(45, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(46, "ChildContent", (RenderFragment)(row =>
        {
            AddSpacerCol(row, 47, 3);

            row.OpenComponent<MxCol>(51);
            row.AddComponentParameter(52, "Md", (StringNumber)4);
            row.AddComponentParameter(53, "Sm", (StringNumber)12);
            row.AddAttribute(54, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxInput<string>>(55);
                col.AddComponentParameter(56, "Label", T("binFilePath"));
                col.AddComponentParameter(57, "Outlined", true);
                col.AddComponentParameter(58, "Value", FilePath);
                col.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FilePath = value));
                col.AddComponentParameter(60, "ValueExpression", (Expression<Func<string>>)(() => FilePath));
                col.CloseComponent();
            }));
            row.CloseComponent();

            row.OpenComponent<MxCol>(62);
            row.AddComponentParameter(63, "Md", (StringNumber)2);
            row.AddComponentParameter(64, "Sm", (StringNumber)12);
            row.AddAttribute(65, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxButton>(66);
                col.AddComponentParameter(67, "Style", "margin-top:10px");
                col.AddComponentParameter(68, "Color", "primary");
                col.AddComponentParameter(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectFile));
                col.AddAttribute(70, "ChildContent", (RenderFragment)(button => button.AddContent(71, T("SelectFile"))));
                col.CloseComponent();
            }));
            row.CloseComponent();

            AddSpacerCol(row, 73, 3);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// 写入按钮行
    /// </summary>
    private void RenderWriteRow(RenderTreeBuilder builder)
    {
        // Columns 5 + 2 + 5 add up to 12 and centre the single write button.
        builder.OpenComponent<MxRow>(77);
        builder.AddComponentParameter(78, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(79, "ChildContent", (RenderFragment)(row =>
        {
            AddSpacerCol(row, 80, 5);

            row.OpenComponent<MxCol>(84);
            row.AddComponentParameter(85, "Md", (StringNumber)2);
            row.AddComponentParameter(86, "Sm", (StringNumber)12);
            row.AddAttribute(87, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxButton>(88);
                col.AddComponentParameter(89, "Style", "margin-top:10px");
                col.AddComponentParameter(90, "Color", "primary");
                // The button runs Write, which does all validation, so it is never disabled here.
                col.AddComponentParameter(91, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Write()));
                col.AddAttribute(92, "ChildContent", (RenderFragment)(button => button.AddContent(93, T("11007"))));
                col.CloseComponent();
            }));
            row.CloseComponent();

            AddSpacerCol(row, 95, 5);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// 进度弹窗
    /// </summary>
    private void RenderProgressDialog(RenderTreeBuilder builder)
    {
        // Persistent means clicking outside does not close it. Only code that clears progDlg hides
        // it.
        builder.OpenComponent<MxDialog>(99);
        builder.AddComponentParameter(100, "Persistent", true);
        builder.AddComponentParameter(101, "Width", (StringNumber)300);
        builder.AddComponentParameter(102, "Value", progDlg);
        builder.AddComponentParameter(103, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => progDlg = value));
        builder.AddAttribute(104, "ChildContent", (RenderFragment)(dialog =>
        {
            dialog.OpenComponent<MxCard>(105);
            dialog.AddComponentParameter(106, "Color", "primary");
            dialog.AddComponentParameter(107, "Dark", true);
            dialog.AddAttribute(108, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(109);
                card.AddAttribute(110, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(111, ProgressTip);

                    text.OpenComponent<MxProgress>(113);
                    text.AddComponentParameter(114, "Color", "blue-grey");
                    text.AddComponentParameter(115, "Class", "mb-0");
                    text.AddComponentParameter(116, "Height", (StringNumber)20);
                    // Turning off pointer events keeps clicks from changing Progress through the
                    // bar.
                    text.AddComponentParameter(117, "Style", " pointer-events: none;");
                    text.AddComponentParameter(118, "Value", Progress);
                    text.AddComponentParameter(119, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                    text.AddAttribute(120, "ChildContent", PercentLabel(121));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            dialog.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// 写频密码窗口
    /// </summary>
    private void RenderPwdModal(RenderTreeBuilder builder)
    {
        // OK triggers OnSavePwd, which retries, and Cancel triggers OnCancelPwd, which only closes
        // the modal. Both the modal's Value and the password field are two-way bound.
        builder.OpenComponent<MxModal>(124);
        builder.AddComponentParameter(125, "Width", (StringNumber)500);
        builder.AddComponentParameter(126, "Title", T("Write"));
        builder.AddComponentParameter(127, "SaveText", "OK");
        builder.AddComponentParameter(128, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnSavePwd));
        builder.AddComponentParameter(129, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, OnCancelPwd));
        builder.AddComponentParameter(130, "Value", PwdDialog);
        builder.AddComponentParameter(131, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => PwdDialog = value));
        builder.AddAttribute(132, "ChildContent", (RenderFragment)(modal =>
        {
            modal.OpenComponent<MxCard>(133);
            modal.AddComponentParameter(134, "Elevation", (StringNumber)0);
            modal.AddAttribute(135, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(136);
                card.AddAttribute(137, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MxRow>(138);
                    text.AddComponentParameter(139, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(140, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MxCol>(141);
                        row.AddComponentParameter(142, "Md", (StringNumber)6);
                        row.AddComponentParameter(143, "Sm", (StringNumber)4);
                        row.AddAttribute(144, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(145);
                            col.AddComponentParameter(146, "Style", "justify-content: flex-end;white-space:nowrap");
                            col.AddAttribute(147, "ChildContent", (RenderFragment)(header => header.AddContent(148, T("Pwd_FreqWrite"))));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(150);
                        row.AddComponentParameter(151, "Md", (StringNumber)6);
                        row.AddComponentParameter(152, "Sm", (StringNumber)8);
                        row.AddAttribute(153, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(154);
                            col.AddComponentParameter(155, "Style", "overflow:visible");
                            col.AddAttribute(156, "ChildContent", (RenderFragment)(header =>
                            {
                                header.OpenComponent<MxTextField<string>>(157);
                                header.AddComponentParameter(158, "Type", IsShowPwd ? "text" : "password");
                                header.AddComponentParameter(159, "Label", "");
                                // The field shows each message returned by the validators, but
                                // nothing here stops OK from retrying with a value that fails
                                // them.
                                header.AddComponentParameter(160, "Rules", Rules);
                                header.AddComponentParameter(161, "Dense", true);
                                header.AddComponentParameter(162, "SingleLine", true);
                                // Each click on the appended icon flips IsShowPwd, which changes
                                // both the input type and the icon on the next render.
                                header.AddComponentParameter(163, "OnAppendClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsShowPwd = !IsShowPwd; }));
                                header.AddComponentParameter(164, "AppendIcon", IsShowPwd ? "iconfont mx-eye-fill" : "iconfont mx-eyeslash-fill");
                                header.AddComponentParameter(165, "Outlined", true);
                                header.AddComponentParameter(166, "Style", "max-width:200px;min-width:200px;");
                                header.AddComponentParameter(167, "Value", WritePwd);
                                header.AddComponentParameter(168, "ValueChanged", EventCallback.Factory.Create<string>(this, value => WritePwd = value));
                                header.AddComponentParameter(169, "ValueExpression", (Expression<Func<string>>)(() => WritePwd));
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

            // Rendered only during a retry started from the modal, and absolutely positioned near
            // the bottom of the modal content.
            if (ShowPg)
            {
                modal.OpenComponent<MxProgress>(170);
                modal.AddComponentParameter(171, "Color", "blue");
                modal.AddComponentParameter(172, "Class", "mb-0");
                modal.AddComponentParameter(173, "Height", (StringNumber)20);
                modal.AddComponentParameter(174, "Style", "position:absolute;left:0px;top:155px;pointer-events: none;");
                modal.AddComponentParameter(175, "Value", Progress);
                modal.AddComponentParameter(176, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Progress = value));
                modal.AddAttribute(177, "ChildContent", PercentLabel(178));
                modal.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
    #endregion
}
