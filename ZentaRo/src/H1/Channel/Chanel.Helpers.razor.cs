using BlazorComponent;
using CpsHelper.Spec;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.CSVMap.Channel;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Model.VM;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Channel;

public partial class Chanel : ProComponentBase
{
    /// <summary>
    /// 删除确认框
    /// </summary>
    private WarnDlg WarnDlg { get; set; }

    private Task ShowMsgInfo(string content, AlertTypes type)
    {
        return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
    }

    /// <summary>
    /// Stores the page's list as the channel table the H1 write packs.
    /// </summary>
    private bool SaveConfig()
    {
        try
        {
            H1Cps.H1_Table.Remove("H1_ChannelList");
            H1Cps.H1_Table.Add("H1_ChannelList", List_Model);
            return true;
        }
        catch (Exception e)
        {
            LogsUtil.Info(e.ToString());
            return false;
        }
    }

    public System.Text.Encoding GetGB2312Encoding()
    {
        // GB2312 comes from the code-page provider, which .NET does not register by itself.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        return System.Text.Encoding.GetEncoding("GB2312");
    }

    /// <summary>
    /// Sets each channel's tone numbers from its tone texts, and the tone type: 0 off or not
    /// found, 1 a name not starting with "D", 2 a "D…N" name, 3 any other "D" name.
    /// </summary>
    private void SetToneByPageList()
    {
        foreach (var item in List_Model)
        {
            if (DecSubToneList != null && !string.IsNullOrEmpty(item.DecSubToneStr))
            {
                item.DecSubTone = DecSubToneList.Find(l => l.Name.Equals(item.DecSubToneStr))?.Id ?? 0;
                item.DecSubToneType = item.DecSubTone == 0 ? 0 :
                    !item.DecSubToneStr.StartsWith("D") ? 1 :
                    item.DecSubToneStr.EndsWith("N") ? 2 : 3;
            }
            else
            {
                item.DecSubTone = 0;
                item.DecSubToneType = 0;
            }

            if (EncSubToneList != null && !string.IsNullOrEmpty(item.EncSubToneStr))
            {
                item.EncSubTone = EncSubToneList.Find(l => l.Name.Equals(item.EncSubToneStr))?.Id ?? 0;
                item.EncSubToneType = item.EncSubTone == 0 ? 0 :
                    !item.EncSubToneStr.StartsWith("D") ? 1 :
                    item.EncSubToneStr.EndsWith("N") ? 2 : 3;
            }
            else
            {
                item.EncSubTone = 0;
                item.EncSubToneType = 0;
            }
        }
    }

    /// <summary>
    /// Gives each option column of the CSV map its list of choices: the page's public field
    /// named FieldName + "List" (the tone columns use the tone lists), and on/off for the
    /// yes/no columns.
    /// </summary>
    private void SetEnum()
    {
        var booleanItem = new List<ComBoboxType>()
        {
            new() { Name = T("开启"), Id = 1 },
            new() { Name = T("关闭"), Id = 0 }
        };
        var fileds = GetType().GetFields();
        foreach (var item in ChannelMap.ChannelList.Where(l => l.IsEnum || l.IsBool))
        {
            if (item.FieldName == "ChType") continue;
            if (item.IsEnum)
            {
                var fieldName = item.FieldName + "List";
                if (item.FieldName == "ScanList" || item.FieldName == "RxGroupList")
                {
                    fieldName = item.FieldName;
                }
                else if (item.FieldName == "DecSubToneStr")
                {
                    fieldName = "DecSubToneList";
                }
                else if (item.FieldName == "EncSubToneStr")
                {
                    fieldName = "EncSubToneList";
                }
                if (fileds.Any(l => l.Name.Equals(fieldName)))
                {
                    var val = fileds.First(l => l.Name.Equals(fieldName)).GetValue(this);
                    if (val != null)
                    {
                        item.EnumList = (List<ComBoboxType>)val;
                    }
                }
            }
            else
            {
                item.EnumList = booleanItem;
            }
        }
    }

    /// <summary>
    /// 获取无线电ID列表: ids from 1, after the "none" entry.
    /// </summary>
    private void GetRadioId()
    {
        if (H1Cps.H1_Table["H1_RadioIDList"] is List<H1_RadioID> codeList)
        {
            for (int i = 1; i <= codeList.Count; i++)
            {
                RadioIDList.Add(new ComBoboxType() { Name = codeList[i - 1].Alias, Id = i });
            }
        }
    }

    /// <summary>
    /// 接收信令系统: "None" at id 0, then each DTMF system at its position plus one.
    /// </summary>
    private void GetDTMFSystemList()
    {
        RXSignalingSystemList = new List<ComBoboxType> { new() { Name = "None", Id = 0 } };
        if (H1Cps.H1_Table["H1_DTMFSystemList"] is List<H1_DTMFSystem> codeList)
        {
            for (int i = 0; i < codeList.Count; i++)
            {
                RXSignalingSystemList.Add(new ComBoboxType() { Name = codeList[i].Alias, Id = i + 1 });
            }
        }
    }

    /// <summary>
    /// The edit dialog hands back its edited copy, which replaces the row of the same channel
    /// number.
    /// </summary>
    private void OnEditCallBack(H1_Channel model)
    {
        if (IsEdit)
        {
            List_Model[List_Model.FindIndex(l => l.ChNum == model.ChNum)] = model;
        }
        ApplyChannelContactList(model);
        SaveConfig();
        StateHasChanged();
    }

    /// <summary>
    /// 导入: reads the chosen CSV file off the UI thread behind the progress dialog.
    /// </summary>
    private async void OnImport()
    {
        try
        {
            var file = await FileService.SelectCSVFile();
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            progressDlg.ProgressTip = T("Importing");
            progressDlg.ShowDlg();
            await Task.Run(async () => await Import(file));
            progressDlg.Close();
        }
        catch (Exception e)
        {
            progressDlg.Close();
            LogsUtil.Error(e.Message);
            await ShowMsgInfo(T("导入失败"), AlertTypes.Error);
        }
    }
}
