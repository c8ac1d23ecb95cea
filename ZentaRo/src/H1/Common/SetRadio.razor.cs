/*
 * Renders a routed Blazor settings page with three cards: basic radio settings, read and write
 * password switches, and power saving. Each control is bound two-way to one of two model objects,
 * which are taken from the shared H1_Table when the component initializes. BuildRenderTree
 * composes the cards from small fragment helpers: RenderCard, RenderRow, RenderField and
 * RenderLabel, plus typed input builders. Input handlers trim the alias to 16 GB2312 bytes and
 * keep passwords to at most eight digits. GetZoneSelectData builds four zone lists from the zone
 * and channel tables, and ZoneSelectInit then picks each zone's channel list from the model's
 * Region1 to Region4.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System.Text.RegularExpressions;
using ZentaRo.Model.Spec.H1;
using ZentaRo.Model.Spec.H1.List;
using Toolbelt.Blazor.HotKeys2;
using BlazorComponent.I18n;
using ZentaRo.Utils;
using Type = System.Type;

namespace ZentaRo.Pages.H1.Common
{
    [Route("/H1/SetRadio")]
    public class SetRadio: ProComponentBase
    {
        
        [Inject]
        private UtilService UtilSer { get; set; }
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        [Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; }
        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject]
        private NavigationManager NavMan { get; set; }
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Starts as a blank instance. OnInitializedAsync replaces it with the table's H1_SetRadio
        /// object when one exists, so bindings then write into that shared object.
        /// </summary>
        public H1_SetRadio Model = new H1_SetRadio();
        /// <summary>
        /// Replaced in OnInitializedAsync when H1_Table holds an H1_PowerOption under its key. It
        /// backs the password card only.
        /// </summary>
        public H1_PowerOption PowerOptionModel = new H1_PowerOption();

        /// <summary>
        /// These three squelch level lists are empty here and are refilled in OnInitializedAsync,
        /// which clears them first.
        /// </summary>
        List<ComBoboxType> NormallyOpen_LevelList = new List<ComBoboxType>();
        List<ComBoboxType> Normal_LevelList = new List<ComBoboxType>();
        List<ComBoboxType> Intensity_LevelList = new List<ComBoboxType>();

        /// <summary>
        /// Id is always the displayed gain minus one, so Id 0 is "1" and Id 8 is "9".
        /// </summary>
        List<ComBoboxType> Mic_GainList = new List<ComBoboxType>()
        {
            new ComBoboxType{Name="1",Id=0 },
            new ComBoboxType{Name="2",Id=1 },
          
            
            new ComBoboxType{Name="3",Id=2 },
           
            new ComBoboxType{Name="4",Id=3 },
          
            
            new ComBoboxType{Name="5",Id=4 },
          
            new ComBoboxType{Name="6",Id=5 },
          
            
            new ComBoboxType{Name="7",Id=6 },
          
          
            new ComBoboxType{Name="8",Id=7 },
          
            new ComBoboxType{Name="9",Id=8 },
           
        };

        /// <summary>
        /// Seven entries with Id 0 to 6 for the values 28 to 34, so Name equals Id plus 28.
        /// </summary>
        List<ComBoboxType> AGC_ToneUPList = new List<ComBoboxType>()
        {
            new ComBoboxType{Name="28",Id=0 },
          
          
            new ComBoboxType{Name="29",Id=1 },
          
         
            new ComBoboxType{Name="30",Id=2 },
          
            new ComBoboxType{Name="31",Id=3 },
          
          
            new ComBoboxType{Name="32",Id=4 },
          
         
            new ComBoboxType{Name="33",Id=5 },
          
            new ComBoboxType{Name="34",Id=6 },
          
         
        };

        /// <summary>
        /// Name equals -66 minus twice the Id: Id 0 is "-66" and Id 6 is "-78". OnInitializedAsync
        /// matches the model's AGC_Noise_HStr against Name to recover the Id.
        /// </summary>
        List<ComBoboxType> AGC_Noise_H_List = new List<ComBoboxType>()
        {
            new ComBoboxType{Name="-66",Id=0 },
           

            new ComBoboxType{Name="-68",Id=1 },
            
            new ComBoboxType{Name="-70",Id=2 },
           
            new ComBoboxType{Name="-72",Id=3 },
           
            new ComBoboxType{Name="-74",Id=4 },
          
            new ComBoboxType{Name="-76",Id=5 },
           
            new ComBoboxType{Name="-78",Id=6 },

        };

        /// <summary>
        /// The power saving select uses this list. Names are passed through T before display, and
        /// the Id is stored in Model.PowerSavingModel.
        /// </summary>
        List<ComBoboxType> PowerSavingModelList = new List<ComBoboxType>()
        {
            new ComBoboxType{Name="关闭",Id=0},
            new ComBoboxType{Name="1-1", Id=1 },
            new ComBoboxType{Name="1-2",Id=2 },
        };

        /// <summary>
        /// These three entries only last until GetZoneSelectData runs. It replaces the whole list
        /// with a placeholder at Id 0 followed by the zones from the table.
        /// </summary>
        List<SpecifyZoneType> ZoneList1 = new List<SpecifyZoneType>()
        {
            new SpecifyZoneType{Name="区域1" , Id=0},
            new SpecifyZoneType{Name="区域2",Id=1},
            new SpecifyZoneType{Name="区域3",Id=2}
        };

        /// <summary>
        /// Stays empty until ZoneSelect1 assigns the channel list of the zone chosen in
        /// Model.Region1.
        /// </summary>
        List<ComBoboxType> ChannelList1 = new List<ComBoboxType>
        {
        };

        List<SpecifyZoneType> ZoneList2 = new List<SpecifyZoneType>();
        List<ComBoboxType> ChannelList2 = new List<ComBoboxType>();
        List<SpecifyZoneType> ZoneList3 = new List<SpecifyZoneType>();
        List<ComBoboxType> ChannelList3 = new List<ComBoboxType>();
        List<SpecifyZoneType> ZoneList4 = new List<SpecifyZoneType>();
        List<ComBoboxType> ChannelList4 = new List<ComBoboxType>();

        /// <summary>
        /// Four display choices with Id 0 to 3. The names are kept as they stand and are not shown
        /// directly here.
        /// </summary>
        List<ComBoboxType> Channel_Or_FrequencyList = new List<ComBoboxType>
        {
            new ComBoboxType{ Name = "ChannelNumber" , Id = 0},
            new ComBoboxType{Name = "ChannelDisplay_Frequency" , Id = 1},
            new ComBoboxType{Name= "Alias",Id=2},
            new ComBoboxType{Name ="ChannelNumberFreAlias",Id=3 }
        };

        /// <summary>
        /// Builds one flat card holding three sub-cards separated by dividers. The sequence numbers
        /// inside each fragment restart at 0 because every RenderFragment has its own sequence
        /// scope.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Elevation is a StringNumber parameter, so the value is held in a typed local.
            // Passing a bare int would not match the parameter type.
            StringNumber elevation = 0;

            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", elevation);
            builder.AddAttribute(2, "ChildContent", new RenderFragment(page =>
            {
                page.AddContent(0, RenderCard("基本设置", "width:100%;padding:20px;30px", BasicSettings));
                page.OpenComponent<MxDivider>(1);
                page.CloseComponent();
                page.AddContent(2, RenderCard("密码", "width:100%;padding:20px;30px", PasswordSettings));
                page.OpenComponent<MxDivider>(3);
                page.CloseComponent();
                page.AddContent(4, RenderCard("省电", "width:100% ;padding:20px;30px", PowerSavingSettings));
            }));
            builder.CloseComponent();
        }

        private void BasicSettings(RenderTreeBuilder builder)
        {
            // The three squelch level selects translate their names through T. The mic gain select
            // shows the raw number instead.
            Func<ComBoboxType, string> translatedName = r => T(r.Name);

            builder.AddContent(0, RenderRow(columns =>
            {
                columns.AddContent(0, RenderLabel("对讲机别名"));
                columns.AddContent(1, RenderField(field =>
                {
                    field.OpenComponent<MxInput<string>>(0);
                    // Each keystroke runs ValidateAlias, which cuts Model.Alias back to 16 GB2312
                    // bytes when it is longer.
                    field.AddComponentParameter(1, "OnInput", EventCallback.Factory.Create<string>(this, ValidateAlias));
                    field.AddComponentParameter(2, "Label", "");
                    field.AddComponentParameter(3, "Type", "string");
                    field.AddComponentParameter(4, "Dense", true);
                    field.AddComponentParameter(5, "SingleLine", true);
                    field.AddComponentParameter(6, "Outlined", true);
                    field.AddComponentParameter(7, "Style", "max-width:300px;min-width:150px;");
                    field.AddComponentParameter(8, "Value", Model.Alias);
                    // The ValueChanged callback writes the typed text into Model.Alias. Because
                    // the callback is created with this as receiver, the page re-renders after
                    // each change.
                    field.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Model.Alias = value));
                    field.AddComponentParameter(10, "ValueExpression", (Expression<Func<string>>)(() => Model.Alias));
                    field.CloseComponent();
                }));
                columns.AddContent(2, RenderLabel("静噪常开对应级别"));
                columns.AddContent(3, RenderField(RenderLevelSelect(NormallyOpen_LevelList, translatedName,
                    Model.NormallyOpen_Level, value => Model.NormallyOpen_Level = value, () => Model.NormallyOpen_Level)));
            }));

            builder.AddContent(1, RenderRow(columns =>
            {
                columns.AddContent(0, RenderLabel("静噪正常对应级别"));
                columns.AddContent(1, RenderField(RenderLevelSelect(Normal_LevelList, translatedName,
                    Model.Normal_Level, value => Model.Normal_Level = value, () => Model.Normal_Level)));
                columns.AddContent(2, RenderLabel("静噪加强对应级别"));
                columns.AddContent(3, RenderField(RenderLevelSelect(Intensity_LevelList, translatedName,
                    Model.Intensity_Level, value => Model.Intensity_Level = value, () => Model.Intensity_Level)));
            }));

            builder.AddContent(2, RenderRow(columns =>
            {
                columns.AddContent(0, RenderLabel("麦克风增益[dB]"));
                columns.AddContent(1, RenderField(RenderLevelSelect(Mic_GainList, r => r.Name,
                    Model.Mic_Gain, value => Model.Mic_Gain = value, () => Model.Mic_Gain)));
            }));
        }

        private void PasswordSettings(RenderTreeBuilder builder)
        {
            builder.AddContent(0, RenderRow(columns =>
            {
                columns.AddContent(0, RenderLabel("写频密码开关"));
                // Each password row pairs a switch with its input. The input is disabled while the
                // switch is unchecked, through the last argument !PowerOptionModel.F_Writing.
                columns.AddContent(1, RenderField(RenderCheckbox(PowerOptionModel.F_Writing,
                    value => PowerOptionModel.F_Writing = value, () => PowerOptionModel.F_Writing)));
                columns.AddContent(2, RenderLabel("写频密码"));
                // Writeing_PwdOnInput runs on input and rewrites the bound value to digits only,
                // capped at eight.
                columns.AddContent(3, RenderField(RenderPasswordInput(PowerOptionModel.F_Writing_Pwd,
                    value => PowerOptionModel.F_Writing_Pwd = value, () => PowerOptionModel.F_Writing_Pwd, Writeing_PwdOnInput, !PowerOptionModel.F_Writing)));
            }));

            builder.AddContent(1, RenderRow(columns =>
            {
                columns.AddContent(0, RenderLabel("读频密码开关"));
                columns.AddContent(1, RenderField(RenderCheckbox(PowerOptionModel.F_Reading,
                    value => PowerOptionModel.F_Reading = value, () => PowerOptionModel.F_Reading)));
                columns.AddContent(2, RenderLabel("读频密码"));
                // Mirrors the write row, using the reading flag, the reading password and
                // Reading_PwdOnInput.
                columns.AddContent(3, RenderField(RenderPasswordInput(PowerOptionModel.F_Reading_Pwd,
                    value => PowerOptionModel.F_Reading_Pwd = value, () => PowerOptionModel.F_Reading_Pwd, Reading_PwdOnInput, !PowerOptionModel.F_Reading)));
            }));
        }

        private void PowerSavingSettings(RenderTreeBuilder builder)
        {
            builder.AddContent(0, RenderRow(columns =>
            {
                columns.AddContent(0, RenderLabel("省电模式"));
                columns.AddContent(1, RenderField(field =>
                {
                    // Uses a plain select rather than the autocomplete used for levels. The stored
                    // value is the item's Id: 0, 1 or 2.
                    field.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(0);
                    field.AddComponentParameter(1, "Items", PowerSavingModelList);
                    field.AddComponentParameter(2, "Outlined", true);
                    field.AddComponentParameter(3, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                    field.AddComponentParameter(4, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                    // Both power saving controls are disabled while Model.IsPowerSaving is false.
                    // Their values stay in the model either way.
                    field.AddComponentParameter(5, "Disabled", !Model.IsPowerSaving);
                    field.AddComponentParameter(6, "Value", Model.PowerSavingModel);
                    field.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.PowerSavingModel = value));
                    field.AddComponentParameter(8, "ValueExpression", (Expression<Func<int?>>)(() => Model.PowerSavingModel));
                    field.CloseComponent();
                }));
                // Passes a label style without white-space:nowrap, so this long label can wrap,
                // unlike the default label style.
                columns.AddContent(2, RenderLabel("省电模式延迟开启时间[秒]", "justify-content: flex-end;"));
                columns.AddContent(3, RenderField(field =>
                {
                    field.OpenComponent<MxInput<int?>>(0);
                    field.AddComponentParameter(1, "Label", "");
                    field.AddComponentParameter(2, "Type", "number");
                    field.AddComponentParameter(3, "Dense", true);
                    field.AddComponentParameter(4, "SingleLine", true);
                    // The numeric input steps from 5 to 60 in steps of 5. These props steer the
                    // spinner only, and no rule here rejects a typed value outside the range.
                    field.AddComponentParameter(5, "NumberProps", new Action<TextFieldNumberProperty>(prop =>
                    {
                        prop.Min = 5;
                        prop.Step = 5;
                        prop.Max = 60;
                    }));
                    field.AddComponentParameter(6, "Outlined", true);
                    field.AddComponentParameter(7, "Disabled", !Model.IsPowerSaving);
                    field.AddComponentParameter(8, "Style", "max-width:300px;min-width:150px;");
                    field.AddComponentParameter(9, "Value", Model.DelayedStartTime);
                    field.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Model.DelayedStartTime = value));
                    field.AddComponentParameter(11, "ValueExpression", (Expression<Func<int?>>)(() => Model.DelayedStartTime));
                    field.CloseComponent();
                }));
            }));
        }

        /// <summary>
        /// Wraps a titled card in its own row. The title is translated through T and shown in the
        /// card actions area, with the body placed in the card text below it.
        /// </summary>
        private RenderFragment RenderCard(string title, string style, RenderFragment body) => RenderRow(row =>
        {
            StringNumber elevation = 0;

            row.OpenComponent<MxCard>(0);
            row.AddComponentParameter(1, "Style", style);
            row.AddComponentParameter(2, "Elevation", elevation);
            row.AddAttribute(3, "ChildContent", new RenderFragment(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", new RenderFragment(actions => actions.AddContent(0, T(title))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", body);
                card.CloseComponent();
            }));
            row.CloseComponent();
        });

        /// <summary>
        /// Baseline alignment keeps the labels level with the text of the inputs beside them in the
        /// same row.
        /// </summary>
        private static RenderFragment RenderRow(RenderFragment columns) => builder =>
        {
            StringEnum<AlignTypes> align = AlignTypes.Baseline;

            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", align);
            builder.AddAttribute(2, "ChildContent", columns);
            builder.CloseComponent();
        };

        /// <summary>
        /// Md 3 and Sm 6 on the 12-column grid give four columns per row on medium screens and two
        /// on small ones. Labels also take one column, because RenderLabel goes through this
        /// helper.
        /// </summary>
        private static RenderFragment RenderField(RenderFragment content) => builder =>
        {
            StringNumber md = 3;
            StringNumber sm = 6;

            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", md);
            builder.AddComponentParameter(2, "Sm", sm);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
        };

        /// <summary>
        /// The default style right-aligns the label text within its column and keeps it on one
        /// line.
        /// </summary>
        private RenderFragment RenderLabel(string text, string style = "justify-content: flex-end;white-space:nowrap") => RenderField(builder =>
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddComponentParameter(1, "Style", style);
            builder.AddAttribute(2, "ChildContent", new RenderFragment(title => title.AddContent(0, T(text))));
            builder.CloseComponent();
        });

        /// <summary>
        /// Shared builder for the numeric dropdowns. The selected item's Id becomes the int? value.
        /// The valueChanged action is wrapped in an EventCallback on this component, so selecting
        /// an item re-renders the page.
        /// </summary>
        private RenderFragment RenderLevelSelect(List<ComBoboxType> items, Func<ComBoboxType, string> itemText,
            int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
            builder.AddComponentParameter(4, "Label", "");
            builder.AddComponentParameter(5, "ItemText", itemText);
            builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// The fixed 24px width keeps the checkbox column from stretching next to its label.
        /// </summary>
        private RenderFragment RenderCheckbox(bool value, Action<bool> valueChanged, Expression<Func<bool>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxCheckbox<bool>>(0);
            builder.AddComponentParameter(1, "Style", "min-width: 24px; width: 24px;");
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
            builder.AddComponentParameter(4, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Applies Rules, which OnInitializedAsync assigns. The onInput action runs on each
        /// keystroke, before or alongside the two-way binding, to normalize the text. disabled
        /// comes from the matching switch.
        /// </summary>
        private RenderFragment RenderPasswordInput(string value, Action<string> valueChanged, Expression<Func<string>> valueExpression,
            Action onInput, bool disabled) => builder =>
        {
            builder.OpenComponent<MxInput<string>>(0);
            builder.AddComponentParameter(1, "Label", "");
            builder.AddComponentParameter(2, "OnInput", EventCallback.Factory.Create<string>(this, onInput));
            builder.AddComponentParameter(3, "Type", "string");
            // Rules has no initializer, so it is only set once OnInitializedAsync has run. No
            // await comes before that assignment, so it is set before the first render.
            builder.AddComponentParameter(4, "Rules", Rules);
            builder.AddComponentParameter(5, "Dense", true);
            builder.AddComponentParameter(6, "SingleLine", true);
            builder.AddComponentParameter(7, "Outlined", true);
            builder.AddComponentParameter(8, "Disabled", disabled);
            builder.AddComponentParameter(9, "Style", "max-width:300px;min-width:150px;");
            builder.AddComponentParameter(10, "Value", value);
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
            builder.AddComponentParameter(12, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        protected override async Task OnInitializedAsync()
        {
            // The lists are cleared first so that running initialization again does not append a
            // second copy of the levels.
            NormallyOpen_LevelList.Clear();
            Normal_LevelList.Clear();
            Intensity_LevelList.Clear();

            for (int i = 0; i <=3; i++)
            {
                NormallyOpen_LevelList.Add(new ComBoboxType() 
                {   
                    Name = i.ToString(),
                    Id = i
                });
            }

            for (int i = 0; i <=9; i++)
            {
                Normal_LevelList.Add(new ComBoboxType() 
                    {   
                        Name = i.ToString(),
                        Id = i 
                    });
            }

            // The displayed level is offset by three from the stored Id: Id 0 shows "3" and Id 6
            // shows "9".
            for (int i = 0; i <= 6; i++)
            {
                Intensity_LevelList.Add(new ComBoboxType() 
                    { 
                        Name = (i + 3).ToString(),
                        Id = i 
                    });
            }

            // radioModel stays null when the table is missing or has no H1_SetRadio key. In that
            // case Model keeps its blank default.
            H1_SetRadio radioModel = null;
            if (CpsHelper.Spec.H1Cps.H1_Table != null)
            {
                if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_SetRadio"))
                {
                    radioModel = CpsHelper.Spec.H1Cps.H1_Table["H1_SetRadio"] as H1_SetRadio;
                }
            }
                

          if(radioModel != null)
            {
                // The AGC noise value is stored as text, and the matching list entry's Id is
                // written back. For example, "-70" gives AGC_Noise_H = 2. A string not in the list
                // leaves AGC_Noise_H as it was.
                if (!string.IsNullOrWhiteSpace(radioModel.AGC_Noise_HStr))
                {
                    if (AGC_Noise_H_List.Any(l => l.Name.Equals(radioModel.AGC_Noise_HStr)))
                        radioModel.AGC_Noise_H = AGC_Noise_H_List.Find(l => l.Name.Equals(radioModel.AGC_Noise_HStr)).Id;
                }

                // Assigns the table's object itself, not a copy, so every edit on this page
                // changes the entry held in H1_Table.
                Model = radioModel;
            }
            // The type pattern assigns PowerOptionModel only when the entry really is an
            // H1_PowerOption. Otherwise the default instance stays.
            if (CpsHelper.Spec.H1Cps.H1_Table["H1_PowerOption"] is H1_PowerOption powerOption) PowerOptionModel = powerOption;

            // Each rule returns true on success or a translated message on failure. The first rule
            // accepts only digits and whitespace, and the second accepts at most eight characters.
            // A null value fails both rules.
            Rules = new List<Func<string, StringBoolean>>
            {
                value => value != null && Regex.IsMatch(value, @"^(?:[0-9\s]*)$")
                    ? true
                    : T("InputIsNumber"),
                value => value != null && value.Length<=8
                    ? true
                    : T("Pwd_IsLessThan8")
            };

            await base.OnInitializedAsync();
        }

        private IEnumerable<Func<string, StringBoolean>> Rules { get; set; }
        

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
        }
        /// <summary>
        /// Rebuilds the four zone dropdowns from H1_ZoneList and the adjusted channel list, then
        /// refreshes the four channel lists. Zone Ids are the zone's index plus one, because Id 0
        /// is the placeholder entry.
        /// </summary>
        public void GetZoneSelectData()
        { 
            List<H1_Zone> zoneList = null;
            if(CpsHelper.Spec.H1Cps.H1_Table != null)
            {
                if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_ZoneList"))
                {
                    zoneList = CpsHelper.Spec.H1Cps.H1_Table["H1_ZoneList"] as List<H1_Zone>;
                }
            }

            var channelList = GetChannelData();

            var zoneSelect = new List<SpecifyZoneType> { 
                new SpecifyZoneType { Name = "无", Id = 0,SpecifyChannelList= new List<ComBoboxType>() { new ComBoboxType() { Name = "无", Id = 0 } } } };
            // ZoneList1 is the zoneSelect list itself, while the other three are new lists
            // starting with the same placeholder. Appending to one list does not add to the
            // others.
            ZoneList1 =zoneSelect;
            ZoneList2 = new List<SpecifyZoneType>(zoneSelect);
            ZoneList3 = new List<SpecifyZoneType>(zoneSelect);
            ZoneList4 = new List<SpecifyZoneType>(zoneSelect);

            if (zoneList != null && zoneList.Any())
            {
                for (int i = 0; i < zoneList.Count; i++)
                {
                    var zone = zoneList[i];
                    var n = new SpecifyZoneType { Name = zone.ZoneAlias, Id = i + 1 };
                    n.SpecifyChannelList= new List<ComBoboxType>();
                    // A zone gets channels only when both the channel data and its ZoneChannel are
                    // non-empty. Otherwise its SpecifyChannelList stays empty.
                    if ( channelList != null && channelList.Any() && zone.ZoneChannel != null && zone.ZoneChannel.Any())
                    {
                        // Keeps the channels whose RealChNum appears in the zone's ZoneChannel, in
                        // channel-list order rather than zone order. The entry Id is RealChNum,
                        // not the adjusted ChNum.
                        var s = channelList.Where(x => zone.ZoneChannel.Any(l=>l.Equals(x.RealChNum)));
                        if (s.Any())
                        {
                            foreach (var item in s)
                            {
                                n.SpecifyChannelList.Add(new ComBoboxType { Name = item.ChName, Id = item.RealChNum });
                            }
                        }
                    }

                    // The same SpecifyZoneType object is added to all four lists. Changing one
                    // zone's channel list would show through every dropdown.
                    ZoneList1.Add(n);
                    ZoneList2.Add(n);
                    ZoneList3.Add(n);
                    ZoneList4.Add(n);
                }
            }

            // Runs after the lists are filled so that each channel list reflects the regions
            // already stored in the model.
            ZoneSelectInit();
        }

        public void ZoneSelectInit()
        {
            ZoneSelect1();
            ZoneSelect2();
            ZoneSelect3();
            ZoneSelect4();
        }
        public void ZoneSelect1()
        {
            // Finds the zone whose Id equals Model.Region1 and takes its channel list. When no
            // zone matches, it falls back to an empty list, so ChannelList1 is never null.
            // ZoneSelect2 to ZoneSelect4 do the same for their own region and list.
            ChannelList1 = ZoneList1.Find(x => x.Id == Model.Region1)?.SpecifyChannelList ?? new List<ComBoboxType>();
        }
        public void ZoneSelect2()
        {
            ChannelList2 = ZoneList2.Find(x => x.Id == Model.Region2)?.SpecifyChannelList ?? new List<ComBoboxType>();
        }
        public void ZoneSelect3()
        {
            ChannelList3 = ZoneList3.Find(x => x.Id == Model.Region3)?.SpecifyChannelList ?? new List<ComBoboxType>();
        }
        public void ZoneSelect4()
        {
            ChannelList4 = ZoneList4.Find(x => x.Id == Model.Region4)?.SpecifyChannelList ?? new List<ComBoboxType>();
        }
        /// <summary>
        /// 16 is the alias limit in GB2312 bytes, not characters. A Chinese character takes two
        /// bytes, so at most eight fit.
        /// </summary>
        public void ValidateAlias()
        {
            if (GetGB2312Encoding().GetByteCount(Model.Alias)>16)
            {
                Model.Alias = SubstringByBytes(Model.Alias, 16);
            }
        }

        /// <summary>
        /// Cuts at a character boundary so that a two-byte GB2312 character is never split. Empty
        /// input or a non-positive limit gives an empty string, and text already within the limit
        /// comes back unchanged.
        /// </summary>
        public string SubstringByBytes(string value, int byteLength)
        {
            Encoding encoding = GetGB2312Encoding();

            if (string.IsNullOrEmpty(value) || byteLength <= 0)
            {
                return string.Empty;
            }

            byte[] bytes = encoding.GetBytes(value);
            if (bytes.Length <= byteLength)
            {
                return value;
            }

            int currentLength = 0;
            int index = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                // A byte above 127 is treated as the lead byte of a two-byte GB2312 character. For
                // "ab" followed by two Chinese characters with a limit of 3: a gives 1, b gives 2,
                // and the first Chinese character would reach 4, so the loop stops and returns
                // "ab".
                int charLength = bytes[i] > 127 ? 2 : 1;
                currentLength += charLength;
                if (currentLength > byteLength)
                {
                    break;
                }

                index += charLength;
                // Skips the trail byte of a two-byte character so that it is not read as the start
                // of a new character.
                i += charLength - 1;
            }

            return encoding.GetString(bytes, 0, index);
        }

        private void Reading_PwdOnInput()
        {
            PowerOptionModel.F_Reading_Pwd = GetNumStr(PowerOptionModel.F_Reading_Pwd);
        }

        private void Writeing_PwdOnInput()
        {
            PowerOptionModel.F_Writing_Pwd = GetNumStr(PowerOptionModel.F_Writing_Pwd);
        }

        /// <summary>
        /// Strips every non-digit and keeps the first eight digits. For example, "12a34567890"
        /// becomes "1234567890" and then "12345678".
        /// </summary>
        public string GetNumStr(string str)
        {
            var s = Regex.Replace(str, "[^0-9]", "");
            if (s.Length > 8)
            {
                return s.Substring(0, 8);
            }
            return s;
        }

        /// <summary>
        /// Returns an empty list when the table or its channel entry is missing, or when there are
        /// fewer than two entries. With exactly two entries the result is also empty, since both
        /// are skipped.
        /// </summary>
        private List<H1_Channel> GetChannelData()
        {
            List<H1_Channel> ls = null;
            if(CpsHelper.Spec.H1Cps.H1_Table != null)
            {
                if (CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_ChannelList"))
                {
                    ls = CpsHelper.Spec.H1Cps.H1_Table["H1_ChannelList"] as List<H1_Channel>;
                }
            }

            List<H1_Channel> list = new List<H1_Channel>();

            //需要经过转换一次通道号
            if (ls != null && ls.Count >= 2)
            {
                // The first two entries are left out, and each remaining ChNum is shifted down by
                // two. A ChNum of 5 becomes 3, and a null ChNum stays null.
                list = ls.Skip(2).ToList().TryDeepClone();
                list.ForEach(l =>
                {
                    if (l.ChNum != null)
                    {
                        l.ChNum = l.ChNum - 2;
                    }
                });
            }

            return list;
        }

        /// <summary>
        /// .NET Core provides only a few encodings by default, so the code-pages provider is
        /// registered before GB2312 is requested. The registration is repeated on every call.
        /// </summary>
        public Encoding GetGB2312Encoding()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("GB2312");
        }
    }
}
