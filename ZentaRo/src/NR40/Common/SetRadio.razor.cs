/*
 * Renders the NR40 radio-parameter page as a Blazor component that builds its tree by hand in
 * BuildRenderTree instead of from markup, and binds every input to one NR40_SetRadio object. On
 * initialization it fills the level lists and password rules, then takes the settings object and
 * the zone list out of NR40Cps.NR40_Table, so the page edits the object that table returned.
 * BuildRenderTree composes four card sections from small RenderFragment helpers: Section, Row, Col
 * and Subheader, plus one helper per input kind. Each input helper receives the current value, a
 * setter and a value expression, which together do the work of two-way binding. Input handlers
 * then trim the alias and the two passwords as the user types.
 */
using CpsHelper.Spec;
using Masa.Blazor;
using Mxl.Web.Services;
using Mxl.Web.Global;
using Mxl.Web.Components;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Linq;
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ZentaRo.Pages.NR40.Common
{
    /// <summary>
    /// 影响无线电台运行的参数
    /// </summary>
    [Route("/NR40/SetRadio")]
    public class SetRadio : ProComponentBase
    {
        /// <summary>
        /// Card style for sections whose row is centred. SpacedCardStyle differs from it only by a
        /// space and is used by the sections below the divider after the password block.
        /// </summary>
        private const string CardStyle = "width:100%;padding:20px;30px";
        private const string SpacedCardStyle = "width:100% ;padding:20px;30px";
        /// <summary>
        /// Default label style: it pushes the label text to the right edge of its column and keeps
        /// it on one line.
        /// </summary>
        private const string LabelStyle = "justify-content: flex-end;white-space:nowrap";
        /// <summary>
        /// Width bounds shared by the text inputs and the autocomplete and select fields, so the
        /// columns line up.
        /// </summary>
        private const string InputStyle = "max-width:300px;min-width:150px;";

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
        /// The object all inputs read and write. OnInitializedAsync replaces it with the table's
        /// NR40_SetRadio when one is present, so the default instance is only used when the table
        /// holds none.
        /// </summary>
        public NR40_SetRadio Model = new NR40_SetRadio();

        /// <summary>
        /// These three lists start empty and are refilled in OnInitializedAsync. Clearing them
        /// first keeps a second initialization from doubling their entries.
        /// </summary>
        private List<ComBoboxType> NormallyOpen_LevelList = new List<ComBoboxType>();
        private List<ComBoboxType> Normal_LevelList = new List<ComBoboxType>();
        private List<ComBoboxType> Intensity_LevelList = new List<ComBoboxType>();

        /// <summary>
        /// Microphone gain options. Each Id equals its displayed number, so the model stores the dB
        /// value directly.
        /// </summary>
        private List<ComBoboxType> Mic_GainList = new List<ComBoboxType>
        {
            new ComBoboxType { Name = "0", Id = 0 },
            new ComBoboxType { Name = "1", Id = 1 },
            new ComBoboxType { Name = "2", Id = 2 },
            new ComBoboxType { Name = "3", Id = 3 },
            new ComBoboxType { Name = "4", Id = 4 },
            new ComBoboxType { Name = "5", Id = 5 }
        };

        /// <summary>
        /// Here the stored Id is an offset from 28, not the number shown. Id 0 shows "28" and Id 6
        /// shows "34".
        /// </summary>
        private List<ComBoboxType> AGC_ToneUPList = new List<ComBoboxType>
        {
            new ComBoboxType { Name = "28", Id = 0 },
            new ComBoboxType { Name = "29", Id = 1 },
            new ComBoboxType { Name = "30", Id = 2 },
            new ComBoboxType { Name = "31", Id = 3 },
            new ComBoboxType { Name = "32", Id = 4 },
            new ComBoboxType { Name = "33", Id = 5 },
            new ComBoboxType { Name = "34", Id = 6 }
        };

        /// <summary>
        /// Each Id n shows -66 - 2n; Id 3, for example, shows "-72". OnInitializedAsync uses this
        /// table to turn the loaded AGC_Noise_HStr text back into an Id.
        /// </summary>
        private List<ComBoboxType> AGC_Noise_H_List = new List<ComBoboxType>
        {
            new ComBoboxType { Name = "-66", Id = 0 },
            new ComBoboxType { Name = "-68", Id = 1 },
            new ComBoboxType { Name = "-70", Id = 2 },
            new ComBoboxType { Name = "-72", Id = 3 },
            new ComBoboxType { Name = "-74", Id = 4 },
            new ComBoboxType { Name = "-76", Id = 5 },
            new ComBoboxType { Name = "-78", Id = 6 }
        };

        /// <summary>
        /// Power-saving modes; Id 0 is the "off" entry.
        /// </summary>
        private List<ComBoboxType> PowerSavingModelList = new List<ComBoboxType>
        {
            new ComBoboxType { Name = "关闭", Id = 0 },
            new ComBoboxType { Name = "1-1", Id = 1 },
            new ComBoboxType { Name = "1-2", Id = 2 },
            new ComBoboxType { Name = "1-4", Id = 3 }
        };

        /// <summary>
        /// Fallback boot-zone choices. GetZoneSelectData replaces them with the device's own zone
        /// aliases whenever the table holds at least one zone.
        /// </summary>
        private List<SpecifyZoneType> ZoneList = new List<SpecifyZoneType>
        {
            new SpecifyZoneType { Name = "区域1", Id = 0 },
            new SpecifyZoneType { Name = "区域2", Id = 1 },
            new SpecifyZoneType { Name = "区域3", Id = 2 }
        };

        /// <summary>
        /// Zone and channel list pairs. ZoneSelect2 to ZoneSelect4 fill each ChannelListN from the
        /// zone in ZoneListN whose Id matches the model's RegionN.
        /// </summary>
        private List<ComBoboxType> ChannelList1 = new List<ComBoboxType>();
        private List<SpecifyZoneType> ZoneList2 = new List<SpecifyZoneType>();
        private List<ComBoboxType> ChannelList2 = new List<ComBoboxType>();
        private List<SpecifyZoneType> ZoneList3 = new List<SpecifyZoneType>();
        private List<ComBoboxType> ChannelList3 = new List<ComBoboxType>();
        private List<SpecifyZoneType> ZoneList4 = new List<SpecifyZoneType>();
        private List<ComBoboxType> ChannelList4 = new List<ComBoboxType>();

        private List<ComBoboxType> Channel_Or_FrequencyList = new List<ComBoboxType>
        {
            new ComBoboxType { Name = "ChannelNumber", Id = 0 },
            new ComBoboxType { Name = "ChannelDisplay_Frequency", Id = 1 },
            new ComBoboxType { Name = "Alias", Id = 2 },
            new ComBoboxType { Name = "ChannelNumberFreAlias", Id = 3 }
        };

        /// <summary>
        /// 规则
        /// </summary>
        private IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        /// <summary>
        /// Lays out four sections with dividers between them under one flat card. The fixed
        /// sequence numbers 0 to 6 let Blazor match each section across renders. Each password
        /// field is disabled while its switch is unchecked, because the negated flag is passed as
        /// the disabled argument.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(0, Section("基本设置", CardStyle, true,
                    Row(Col(Subheader("对讲机别名")),
                        Col(AliasInput()),
                        Col(Subheader("静噪正常对应级别")),
                        Col(LevelAutocomplete(Normal_LevelList, Model.Normal_Level, v => Model.Normal_Level = v, () => Model.Normal_Level))),
                    Row(Col(Subheader("开机区域_A")),
                        Col(BootAreaSelect()),
                        Col(Subheader("麦克风增益[dB]")),
                        Col(LevelAutocomplete(Mic_GainList, Model.Mic_Gain, v => Model.Mic_Gain = v, () => Model.Mic_Gain)))));

                content.OpenComponent<MxDivider>(1);
                content.CloseComponent();

                content.AddContent(2, Section("密码", CardStyle, true,
                    Row(Col(Subheader("写频密码开关")),
                        Col(Checkbox(Model.F_Writing, v => Model.F_Writing = v, () => Model.F_Writing)),
                        Col(Subheader("写频密码")),
                        Col(PasswordInput(Model.F_Writing_Pwd, v => Model.F_Writing_Pwd = v, () => Model.F_Writing_Pwd, Writeing_PwdOnInput, !Model.F_Writing))),
                    Row(Col(Subheader("读频密码开关")),
                        Col(Checkbox(Model.F_Reading, v => Model.F_Reading = v, () => Model.F_Reading)),
                        Col(Subheader("读频密码")),
                        Col(PasswordInput(Model.F_Reading_Pwd, v => Model.F_Reading_Pwd = v, () => Model.F_Reading_Pwd, Reading_PwdOnInput, !Model.F_Reading)))));

                content.OpenComponent<MxDivider>(3);
                content.CloseComponent();

                content.AddContent(4, Section("省电", SpacedCardStyle, true,
                    Row(Col(Subheader("省电模式")),
                        Col(PowerSavingSelect()),
                        Col(Subheader("省电模式延迟开启时间[秒]", "justify-content: flex-end;")),
                        Col(DelayedStartTimeInput()))));

                content.OpenComponent<MxDivider>(5);
                content.CloseComponent();

                content.AddContent(6, Section("终端常规功能", SpacedCardStyle, false,
                    Row(Col(6, 12, Subheader("遥毙遥晕")),
                        Col(1, 12, Checkbox(Model.IsStunRxAndTx, v => Model.IsStunRxAndTx = v, () => Model.IsStunRxAndTx)))));
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 带标题的设置卡片
        /// </summary>
        private RenderFragment Section(string title, string cardStyle, bool centered, params RenderFragment[] rows) => builder =>
        {
            // A section wraps its card in a row. The centred flag only decides whether the row
            // gets the Align attribute; the last section passes false.
            builder.OpenComponent<MxRow>(0);
            if (centered)
            {
                builder.AddAttribute(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
            }
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCard>(0);
                row.AddAttribute(1, "Style", cardStyle);
                row.AddAttribute(2, "Elevation", (StringNumber)0);
                row.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardActions>(0);
                    // The title is passed through T, so the Chinese title strings act as
                    // translation keys.
                    card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T(title))));
                    card.CloseComponent();
                    card.OpenComponent<MxCardText>(2);
                    card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                    {
                        // Every row fragment is added with the same sequence number 0. Blazor
                        // allows this for content emitted in a loop; the order of the params array
                        // decides the order on screen.
                        foreach (RenderFragment item in rows)
                        {
                            text.AddContent(0, item);
                        }
                    }));
                    card.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
        };

        private RenderFragment Row(params RenderFragment[] cols) => builder =>
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                // As in Section, every column shares sequence number 0 inside the loop, and the
                // columns appear in argument order.
                foreach (RenderFragment col in cols)
                {
                    row.AddContent(0, col);
                }
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Default grid spans on a 12-column grid: 3 of 12 at medium width gives four columns per
        /// row (label, input, label, input), and 6 of 12 at small width gives two.
        /// </summary>
        private RenderFragment Col(RenderFragment content) => Col(3, 6, content);

        private RenderFragment Col(int md, int sm, RenderFragment content) => builder =>
        {
            builder.OpenComponent<MxCol>(0);
            builder.AddAttribute(1, "Md", (StringNumber)md);
            builder.AddAttribute(2, "Sm", (StringNumber)sm);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
        };

        /// <summary>
        /// The label text also goes through T. A caller can pass its own style, as the power-saving
        /// delay label does to drop nowrap and let its long text wrap.
        /// </summary>
        private RenderFragment Subheader(string text, string style = LabelStyle) => builder =>
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddAttribute(1, "Style", style);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(text))));
            builder.CloseComponent();
        };

        private RenderFragment AliasInput() => builder =>
        {
            builder.OpenComponent<MxInput<string>>(0);
            // On every input event ValidateAlias checks Model.Alias and trims it to the 16-byte
            // GB2312 limit.
            builder.AddAttribute(1, "OnInput", EventCallback.Factory.Create<string>(this, ValidateAlias));
            builder.AddAttribute(2, "Label", "");
            builder.AddAttribute(3, "Type", "string");
            builder.AddAttribute(4, "Dense", true);
            builder.AddAttribute(5, "SingleLine", true);
            builder.AddAttribute(6, "Outlined", true);
            builder.AddAttribute(7, "Style", InputStyle);
            builder.AddAttribute(8, "Value", Model.Alias);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, v => Model.Alias = v));
            builder.AddAttribute(10, "ValueExpression", (Expression<Func<string>>)(() => Model.Alias));
            builder.CloseComponent();
        };

        /// <summary>
        /// Shared autocomplete for integer levels. It shows the translated Name and stores the Id.
        /// The value, the setter and the expression must all point at the same model property, or
        /// the shown value and the stored value drift apart.
        /// </summary>
        private RenderFragment LevelAutocomplete(List<ComBoboxType> items, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
            builder.AddAttribute(1, "Items", items);
            builder.AddAttribute(2, "Outlined", true);
            builder.AddAttribute(3, "Style", InputStyle);
            builder.AddAttribute(4, "Label", "");
            builder.AddAttribute(5, "ItemText", (Func<ComBoboxType, string>)(r => T(r.Name)));
            builder.AddAttribute(6, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
            builder.AddAttribute(7, "Value", value);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddAttribute(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Zone picker for the boot zone A setting. Its items come from ZoneList, so the stored
        /// value is the zone's position in that list, not its alias.
        /// </summary>
        private RenderFragment BootAreaSelect() => builder =>
        {
            builder.OpenComponent<MxSelect<SpecifyZoneType, int?, int?>>(0);
            builder.AddAttribute(1, "Items", ZoneList);
            builder.AddAttribute(2, "Outlined", true);
            builder.AddAttribute(3, "Style", InputStyle);
            builder.AddAttribute(4, "Label", "");
            builder.AddAttribute(5, "ItemText", (Func<SpecifyZoneType, string>)(r => T(r.Name)));
            builder.AddAttribute(6, "ItemValue", (Func<SpecifyZoneType, int?>)(r => r.Id));
            builder.AddAttribute(7, "Value", Model.BootArea_A);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => Model.BootArea_A = v));
            builder.AddAttribute(9, "ValueExpression", (Expression<Func<int?>>)(() => Model.BootArea_A));
            builder.CloseComponent();
        };

        /// <summary>
        /// Same value, setter and expression pattern as LevelAutocomplete, applied to a boolean
        /// flag.
        /// </summary>
        private RenderFragment Checkbox(bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxCheckbox<bool>>(0);
            builder.AddAttribute(1, "Value", value);
            builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
            builder.AddAttribute(3, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Both password fields share the Rules list built in OnInitializedAsync. The onInput
        /// handler rewrites the bound model field, while the disabled flag comes from the caller,
        /// which passes the negated switch.
        /// </summary>
        private RenderFragment PasswordInput(string value, Action<string> setValue, Expression<Func<string>> valueExpression, Action onInput, bool disabled) => builder =>
        {
            builder.OpenComponent<MxInput<string>>(0);
            builder.AddAttribute(1, "Label", "");
            builder.AddAttribute(2, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
            builder.AddAttribute(3, "Type", "string");
            // Rules holds a value only after OnInitializedAsync has run; that step comes before
            // the first render.
            builder.AddAttribute(4, "Rules", Rules);
            builder.AddAttribute(5, "Dense", true);
            builder.AddAttribute(6, "SingleLine", true);
            builder.AddAttribute(7, "Outlined", true);
            builder.AddAttribute(8, "Disabled", disabled);
            builder.AddAttribute(9, "Style", InputStyle);
            builder.AddAttribute(10, "Value", value);
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(12, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// The power-saving mode can only be edited while Model.IsPowerSaving is true.
        /// </summary>
        private RenderFragment PowerSavingSelect() => builder =>
        {
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
            builder.AddAttribute(1, "Items", PowerSavingModelList);
            builder.AddAttribute(2, "Outlined", true);
            builder.AddAttribute(3, "ItemText", (Func<ComBoboxType, string>)(r => T(r.Name)));
            builder.AddAttribute(4, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
            builder.AddAttribute(5, "Disabled", !Model.IsPowerSaving);
            builder.AddAttribute(6, "Value", Model.PowerSavingModel);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => Model.PowerSavingModel = v));
            builder.AddAttribute(8, "ValueExpression", (Expression<Func<int?>>)(() => Model.PowerSavingModel));
            builder.CloseComponent();
        };

        /// <summary>
        /// Numeric input for the power-saving delay, also disabled unless IsPowerSaving is set.
        /// </summary>
        private RenderFragment DelayedStartTimeInput() => builder =>
        {
            builder.OpenComponent<MxInput<int?>>(0);
            builder.AddAttribute(1, "Label", "");
            builder.AddAttribute(2, "Type", "number");
            builder.AddAttribute(3, "Dense", true);
            builder.AddAttribute(4, "SingleLine", true);
            builder.AddAttribute(5, "NumberProps", (Action<TextFieldNumberProperty>)(prop =>
            {
                // These spinner limits allow the 12 values from 5 to 60 in steps of 5, such as 5,
                // 10 and so on up to 60.
                prop.Min = 5;
                prop.Step = 5;
                prop.Max = 60;
            }));
            builder.AddAttribute(6, "Outlined", true);
            builder.AddAttribute(7, "Disabled", !Model.IsPowerSaving);
            builder.AddAttribute(8, "Style", InputStyle);
            builder.AddAttribute(9, "Value", Model.DelayedStartTime);
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => Model.DelayedStartTime = v));
            builder.AddAttribute(11, "ValueExpression", (Expression<Func<int?>>)(() => Model.DelayedStartTime));
            builder.CloseComponent();
        };

        /// <summary>
        /// All work here is synchronous, so the method returns the base task instead of awaiting
        /// anything.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            NormallyOpen_LevelList.Clear();
            Normal_LevelList.Clear();
            Intensity_LevelList.Clear();
            // Squelch normally-open levels 0 to 3; Name and Id are the same number.
            for (int i = 0; i <= 3; i++)
            {
                NormallyOpen_LevelList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }

            // Normal squelch levels 0 to 9; this is the list the basic-settings autocomplete uses.
            for (int i = 0; i <= 9; i++)
            {
                Normal_LevelList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }

            // The intensity list shows a number 3 above its Id: Id 0 shows "3" and Id 6 shows "9".
            for (int i = 0; i <= 6; i++)
            {
                Intensity_LevelList.Add(new ComBoboxType() { Name = (i + 3).ToString(), Id = i });
            }
            // Each rule returns true or a translated message. Null fails all three. An empty
            // string passes Required but fails the pattern, because "+" needs at least one
            // character. For example, "12AB#" passes, "12x" gets InputIsWrong, and a 17-character
            // string gets InputIsLessThan16.
            Rules = new List<Func<string, StringBoolean>>
            {
                value => value != null ? true : T("Required"),
                value => (value != null && Regex.IsMatch(value, @"^[0-9A-D#*]+$")) ? true : T("InputIsWrong"),
                value => (value != null && value.Length <= 16) ? true : T("InputIsLessThan16"),

            };
            // 获取设备数据
            NR40_SetRadio radioModel = NR40Cps.NR40_Table["NR40_SetRadio"] as NR40_SetRadio;
            // If the entry is missing or is not an NR40_SetRadio, the cast yields null and the
            // default Model stays in place.
            if (radioModel != null)
            {
                // The AGC noise level is loaded as text and mapped to the matching list Id. For
                // example, "-70" becomes Id 2. Blank or unknown text leaves AGC_Noise_H as loaded.
                if (!string.IsNullOrWhiteSpace(radioModel.AGC_Noise_HStr) && AGC_Noise_H_List.Any((ComBoboxType l) => l.Name.Equals(radioModel.AGC_Noise_HStr)))
                {
                    radioModel.AGC_Noise_H = AGC_Noise_H_List.Find((ComBoboxType l) => l.Name.Equals(radioModel.AGC_Noise_HStr)).Id;
                }
                // From here Model refers to the object the table returned, so edits made through
                // the bindings change that object rather than a copy.
                Model = radioModel;
            }
            // This runs after Model is set. It only rebuilds the zone choices and does not touch
            // the model's stored zone value.
            GetZoneSelectData();
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// 获取ZoneList数据
        /// </summary>
        public void GetZoneSelectData()
        {
            // If the table has no zone list, or an empty one, the three default zones are kept.
            List<NR40_Zone> rList = NR40Cps.NR40_Table["NR40_ZoneList"] as List<NR40_Zone>;
            if (rList != null && rList.Any())
            {
                ZoneList.Clear();
                // Ids are assigned by position from 0, so the first zone in the table is Id 0
                // whatever its alias is.
                int rdx = 0;
                foreach (NR40_Zone current in rList)
                {
                    ZoneList.Add(new SpecifyZoneType
                    {
                        Name = current.ZoneAlias,
                        Id = rdx
                    });
                    rdx = rdx + 1;
                }
            }
        }
        public void ZoneSelectInit()
        {
            // Refreshes the three channel lists from the current Region2 to Region4 values. Each
            // call replaces its list and does not add to it.
            ZoneSelect2();
            ZoneSelect3();
            ZoneSelect4();
        }

        public void ZoneSelect2()
        {
            // If no zone matches, or the match has no channel list, an empty list is assigned, so
            // the bound list is never null.
            ChannelList2 = ZoneList2.Find((SpecifyZoneType x) => x.Id == Model.Region2)?.SpecifyChannelList ?? new List<ComBoboxType>();
        }

        public void ZoneSelect3()
        {
            ChannelList3 = ZoneList3.Find((SpecifyZoneType x) => x.Id == Model.Region3)?.SpecifyChannelList ?? new List<ComBoboxType>();
        }

        public void ZoneSelect4()
        {
            ChannelList4 = ZoneList4.Find((SpecifyZoneType x) => x.Id == Model.Region4)?.SpecifyChannelList ?? new List<ComBoboxType>();
        }

        public void ValidateAlias()
        {
            // Bytes are counted in GB2312, where each Chinese character takes two bytes. So 16
            // bytes holds up to 16 ASCII characters or 8 Chinese ones, and an alias of 9 Chinese
            // characters (18 bytes) is sent to SubstringByBytes with the 16-byte limit.
            if (CommUtil.GetGB2312Encoding().GetByteCount(Model.Alias) > 16)
            {
                Model.Alias = CommUtil.SubstringByBytes(Model.Alias, 16);
            }
        }
        /// <summary>
        /// 获取所有信道数据
        /// </summary>
        /// <returns></returns>
        private List<NR40_Channel> GetChannelData()
        {
            // Returns the table's own list when it is present. Otherwise it returns a new empty
            // list, so callers never receive null.
            List<NR40_Channel> rList = NR40Cps.NR40_Table["NR40_ChannelList"] as List<NR40_Channel>;
            List<NR40_Channel> tList = new List<NR40_Channel>();
            if (rList != null)
            {
                tList = rList;
            }
            return tList;
        }

        // 关于写频密码开关
        private void Reading_PwdOnInput()
        {
            // Both password handlers write the cleaned text back into the field they read. This
            // keeps digits only, at most eight of them, which is narrower than the character set
            // the Rules accept.
            Model.F_Reading_Pwd = GetNumStr(Model.F_Reading_Pwd);
        }
        private void Writeing_PwdOnInput()
        {
             Model.F_Writing_Pwd = GetNumStr(Model.F_Writing_Pwd);
        }

        public string GetNumStr(string str)
        {
            // Every character that is not a digit is removed before the length check, so letters,
            // "#" and "*" are always lost.
            string numericStr = Regex.Replace(str, "[^0-9]", ""); // 去掉非数字字符
            // 如果长度大于8，截取前8位
            if (numericStr.Length > 8)
            {
                // Keeps the first eight digits. For example, "12a34567890" becomes "1234567890"
                // after the replace and then "12345678".
                return numericStr.Substring(0, 8);
            }
            return numericStr;
        }
    }

}
