/*
 * Backs a Blazor page that edits a list of analog emergency alarm systems kept in the shared
 * H1Cps.H1_Table under "H1_AnaEmgSysList". On start it builds fixed option lists, then builds two
 * per-row option lists for each row: alarm groups and channels. AlarmEmergencyGroupList and
 * AnalogChannnelList are kept index-aligned with List_Model, so adding or deleting a row must
 * change all three at the same position. The add, delete, type-change and alias handlers each end
 * by writing List_Model back to the table through SaveConfig. Aliases are cut to 16 GB2312 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Masa.Blazor;
using Mxl.Web.Components;
using CpsHelper.Spec;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Emergency.Alarm
{

    [Route("/H1/AnalogSystem")]

    public partial class AnalogSystem : Mxl.Web.Global.ProComponentBase
    {
        [Inject] private UtilService UtilSer { get; set; }
        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] IPopupService PopupService { get; set; }
        [Inject] private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }  
        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }
        /// <summary>
        /// When a stored table is found, this is the same list object held in H1_Table, so edits to
        /// its items change the table's contents directly.
        /// </summary>
        public List<H1_SimulationSystem> List_Model = new List<H1_SimulationSystem>();

        private List<ComBoboxType> AlarmEmergencys = new List<ComBoboxType>();
        private List<ComBoboxType> AlarmEmergencyTypes = new List<ComBoboxType>();
        private List<ComBoboxType> AlarmEmergencyGroups = new List<ComBoboxType>();
        private List<ComBoboxType> AlarmSeconds = new List<ComBoboxType>();
        private List<ComBoboxType> ShootSeconds = new List<ComBoboxType>();
        private List<ComBoboxType> ReceiveSeconds = new List<ComBoboxType>();
        private List<ComBoboxType> ChoiceChannnels = new List<ComBoboxType>();
        private List<ComBoboxType> AnalogChannnels = new List<ComBoboxType>();
        private List<ComBoboxType> Cycles = new List<ComBoboxType>();
        /// <summary>
        /// Entry i holds the channel options for List_Model[i]; the list after it does the same for
        /// alarm groups.
        /// </summary>
        private List<List<ComBoboxType>> AnalogChannnelList = new List<List<ComBoboxType>>();
        private List<List<ComBoboxType>> AlarmEmergencyGroupList = new List<List<ComBoboxType>>();

        protected override Task OnInitializedAsync()
        {
            AlarmEmergencys.Add(new ComBoboxType() { Name = "本机报警", Id = 0 });
            AlarmEmergencys.Add(new ComBoboxType() { Name = "发送ENI和背景音（本机无报警）", Id = 1 });
            AlarmEmergencys.Add(new ComBoboxType() { Name = "发送ENI和报警音（本机无报警）", Id = 2 });
            AlarmEmergencys.Add(new ComBoboxType() { Name = "发送ENI和报警音（本机有报警）", Id = 3 });
            AlarmEmergencys.Add(new ComBoboxType() { Name = "秘密报警", Id = 4 });
            AlarmEmergencys.Add(new ComBoboxType() { Name = "可通话秘密报警", Id = 5 });

            AlarmEmergencyTypes.Add(new ComBoboxType() { Name = "无", Id = 0 });
            AlarmEmergencyTypes.Add(new ComBoboxType() { Name = "DTMF", Id = 1 });
            AlarmEmergencyTypes.Add(new ComBoboxType() { Name = "5-Tone", Id = 2 });

            Cycles.Add(new ComBoboxType() { Name = "持续", Id = 0});

            // The three seconds lists use Id = label - 1, so label "5" has Id 4. Cycles uses Id =
            // label, so label "5" has Id 5, and Id 0 stays with the entry added before the loop.
            for (int i = 1; i <= 255; i++)
            {
                AlarmSeconds.Add(new ComBoboxType() { Name = i.ToString(), Id = i-1 });
                ShootSeconds.Add(new ComBoboxType() { Name = i.ToString(), Id = i - 1 });
                ReceiveSeconds.Add(new ComBoboxType() { Name = i.ToString(), Id = i - 1 });
                Cycles.Add(new ComBoboxType() { Name = i.ToString(), Id = i});
            }

            ChoiceChannnels.Add(new ComBoboxType() { Name = "分配信道", Id = 0 });
            ChoiceChannnels.Add(new ComBoboxType() { Name = "选择信道", Id = 1 });

            List<H1_SimulationSystem>? l = null;
            // A missing table, a missing key or a value of another type all leave l null and fall
            // through to the single default row.
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_AnaEmgSysList"))
            {
                l = H1Cps.H1_Table["H1_AnaEmgSysList"] as List<H1_SimulationSystem>;
            }

            if(l != null)
            {
                List_Model = l;

                for (int i = 0;  i < l.Count; i++)
                {
                    H1_SimulationSystem item = l[i];
                    // GetAlarmEmergencyGroups may also reset the row's AlarmEmergencyGroup to 0
                    // while the page loads.
                    AlarmEmergencyGroupList.Add(GetAlarmEmergencyGroups(item));
                    // The channel options are rebuilt for every row, so each row gets its own list
                    // instance.
                    List<H1_Channel>? li = GetChannelData();

                    if(li != null)
                    {
                        List<ComBoboxType> li2 = new List<ComBoboxType>();

                        for (int j = 0;j < li.Count; j++)
                        {
                            li2.Add(new ComBoboxType() { Name = li[j].ChName, Id = j});
                        }

                        AnalogChannnelList.Add(li2);
                    }
                    else
                    {
                        AnalogChannnelList.Add(new List<ComBoboxType>());
                    }
                }
            }
            else
            {
                // No stored table gives one default row, with its per-row lists at position 0 as
                // OnAdd gives a new row, so rows added later keep their own positions.
                List_Model = new List<H1_SimulationSystem>
                {
                    new H1_SimulationSystem()
                    {
                        AlarmSystemAlias = T("AnalogSystem") +" 1",
                        AlarmSysDataSheetIndex = 0
                    }
                };
                AlarmEmergencyGroupList.Add(new List<ComBoboxType>());
                AnalogChannnelList.Add(GetChannelData().Select((c, j) => new ComBoboxType() { Name = c.ChName, Id = j }).ToList());
            }

            return base.OnInitializedAsync();
        }

        private void OnAdd()
        {
            try
            {
                // Adding is capped at 250 rows.
                if (List_Model.Count >= 250)
                {
                    return;
                }

                string analogSystemName = T("AnalogSystem");

                // Picks the lowest free alias number: with "X 1" and "X 3" present the new row
                // gets "X 2". The search stops at 250 whatever it finds.
                int index = 1;
                while (index < 250 && List_Model.Any(l => l.AlarmSystemAlias.Equals($"{analogSystemName} {index}") ))
                {
                    index++;
                }

                H1_SimulationSystem a = new H1_SimulationSystem()
                {
                    AlarmSystemAlias = $"{analogSystemName} {index}",
                    AlarmSysDataSheetIndex = List_Model.Max(l => l.AlarmSysDataSheetIndex) + 1
                };
                
                // Both per-row lists get their new entry at the end, the same position the row
                // takes when List_Model.Add runs.
                AlarmEmergencyGroupList.Add(new List<ComBoboxType>());

                List<H1_Channel>? li = GetChannelData();

                if (li != null)
                {
                    List<ComBoboxType> li2 = new List<ComBoboxType>();

                    for (int i = 0; i < li.Count; i++)
                    {
                        li2.Add(new ComBoboxType() { Name = li[i].ChName, Id = i });
                    }

                    AnalogChannnelList.Add(li2);
                }
                else
                {
                    AnalogChannnelList.Add(new List<ComBoboxType>());
                }

                List_Model.Add(a);
                SaveConfig();
            }
            catch (Exception)
            { 

            }
           
        }

        /// <summary>
        /// Returns false, after logging, when replacing the entry throws, for example when H1_Table
        /// is null.
        /// </summary>
        bool SaveConfig()
        {
            try
            {
                // Removing before Add avoids the duplicate-key failure that Add would raise on an
                // existing key.
                if (H1Cps.H1_Table.ContainsKey("H1_AnaEmgSysList"))
                    H1Cps.H1_Table.Remove("H1_AnaEmgSysList");

                H1Cps.H1_Table.Add("H1_AnaEmgSysList", List_Model);

                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }


        private async Task DeleteItem(H1_SimulationSystem item)
        {
            try
            {
                // The last remaining row can't be deleted, and nothing is saved in that case.
                if(List_Model.Count == 1)
                {
                    return;
                }

                // The position is found by the row key, and both per-row lists are trimmed at that
                // position before the row itself is removed, so they stay aligned.
                int index = List_Model.FindIndex(l => l.AlarmSysDataSheetIndex.Equals(item.AlarmSysDataSheetIndex));

                if(index >= 0 && AlarmEmergencyGroupList.Count > index)
                {
                    AlarmEmergencyGroupList.RemoveAt(index);
                }

                if(index >= 0 && AnalogChannnelList.Count > index)
                {
                    AnalogChannnelList.RemoveAt(index);    
                }

                List_Model.Remove(item);
                SaveConfig();
                // Redraws the page after the removal.
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception)
            {

            }
        }

        private List<H1_Channel>? GetChannelData()
        {
            List<H1_Channel>? List_Data = null;
            if (H1Cps.H1_Table != null && H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
            {
                List_Data = H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;
            }

            List<H1_Channel>? channels = new List<H1_Channel>();

            // The first two channels are skipped and each remaining ChNum is shifted down by 2 in
            // the list returned by TryDeepClone, so ChNum 5 becomes 3. A missing channel list, or
            // one with fewer than two entries, gives an empty result; exactly two entries also
            // gives an empty result.
            if(List_Data != null && List_Data.Count >= 2)
            {
                channels = List_Data.Skip(2).ToList().TryDeepClone();

                channels.ForEach(l =>
                {
                    if (l.ChNum != null)
                    {
                        l.ChNum = l.ChNum - 2;
                    }
                });
            }

            // Only channels with ChType 0 are returned. Callers number the options by position in
            // this filtered list, not by ChNum.
            return channels.FindAll(l => l.ChType == 0) ?? new List<H1_Channel>();
        }

        private void AlarmEmergencyTypeOnChange(H1_SimulationSystem item)
        {
            // A type change rebuilds only this row's group options at its aligned position.
            int index = List_Model.FindIndex(l => l.AlarmSysDataSheetIndex.Equals(item.AlarmSysDataSheetIndex));

            if (index >= 0 && AlarmEmergencyGroupList.Count > index)
            {
                AlarmEmergencyGroupList[index] = GetAlarmEmergencyGroups(item);
            }

            SaveConfig();
        }

        private List<ComBoboxType> GetAlarmEmergencyGroups(H1_SimulationSystem item)
        {
            List<ComBoboxType> li = new List<ComBoboxType>();
            // Type null or 0 gives no options and sets the group to 0. Type 1 gives one option per
            // DTMF contact, and type 2 gives one option per value in the 5-tone list. Types 1 and
            // 2 with an empty source also set the group to 0. Any other type returns no options
            // and leaves the group unchanged.
            if (item.AlarmEmergencyType == null || item.AlarmEmergencyType == 0)
            {
                item.AlarmEmergencyGroup = 0;
            }
            else if (item.AlarmEmergencyType == 1)
            {
                List<H1_DTMFContact>? data = H1Cps.H1_Table["H1_DTMFContactList"] as List<H1_DTMFContact>;

                if(data != null && data.Count > 0)
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        // Option numbering starts at 1, so three contacts give Ids 1, 2 and 3.
                        li.Add(new ComBoboxType() { Name = (i + 1).ToString(), Id = i + 1 });
                    }
                }
                else
                {
                    item.AlarmEmergencyGroup = 0;
                }
            }
            else if (item.AlarmEmergencyType == 2)
            {
                List<int>? data = H1Cps.H1_Table["H1_AnaEmgSys5ToneList"] as List<int>;

                if(data != null && data.Count > 0)
                {
                    // Each option's Id and label are the stored number itself.
                    li = data.Select(l=> new ComBoboxType() { Name = l.ToString(), Id = l }).ToList();
                }
                else
                {
                    item.AlarmEmergencyGroup = 0;
                }
            }

            return li;
        }

        public void ValidateAlias(H1_SimulationSystem item) 
        {
            // The limit counts GB2312 bytes, so a Chinese character uses 2 of the 16 and an ASCII
            // letter uses 1.
            if (GetGB2312Encoding().GetByteCount(item.AlarmSystemAlias) > 16)
            {
                item.AlarmSystemAlias = SubstringByBytes(item.AlarmSystemAlias, 16);
            }

            SaveConfig();
        }

        /// <summary>
        /// Walks the encoded bytes, treating any byte above 127 as the first of a two-byte
        /// character and skipping its second byte, so the cut never splits a character. For
        /// example, two Chinese characters followed by "AB" with a limit of 3: the first character
        /// reaches 2 bytes, the second would reach 4, so only the first character is returned.
        /// Empty input or a non-positive limit gives an empty string.
        /// </summary>
        public string SubstringByBytes(string value, int byteLength)
        {
            Encoding encoding = GetGB2312Encoding();

            if (string.IsNullOrEmpty(value) || byteLength <= 0)
                return string.Empty;

            byte[] bytes = encoding.GetBytes(value);

            if (bytes.Length <= byteLength)
                return value; // 如果总字节数足够，直接返回原字符串

            int currentBytes = 0;
            int charCount = 0;

            for (int i = 0; i < bytes.Length; i++)
            {
                int width = (bytes[i] > 127) ? 2 : 1; // 根据编码范围估算字符宽度
                currentBytes += width;
                if (currentBytes > byteLength)
                    break;
                charCount += width;
                i += width - 1;
            }

            return encoding.GetString(bytes, 0, charCount);
        }

        public Encoding GetGB2312Encoding()
        {
            // GB2312 is not available in .NET Core without the code-pages provider; registering it
            // again on every call has no further effect.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); // 注册编码提供程序
            return Encoding.GetEncoding("GB2312");
        }

    }
}
