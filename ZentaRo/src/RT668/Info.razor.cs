/*
 * A routable Blazor page that shows a product image beside two labelled rows: a frequency-range
 * select and a read-only machine code field. The render tree is built by hand. BuildRenderTree
 * nests a container and rows, then hands off to column helpers that count their sequence numbers
 * up from a base value. On each parameter set, LoadData takes the shared RT668_Info stored in
 * RT68Cps.hashTable under "ParaInfo", or creates a new one, and copies FreqType into FreqTypeValue
 * for the select. Choosing a range writes the bound value back to FreqType and, if the table has
 * no "ChannelData" entry, adds 16 default channels under that key.
 */
using System.Linq.Expressions;
using BlazorComponent;
using BlazorDatasheet.DataStructures.Geometry;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Pages.RT668
{
    /// <summary>
    /// 频率
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/RT668/Info/{currentStr?}")]
    public class Info : ProComponentBase
    {
        [Microsoft.AspNetCore.Components.Inject]
        UtilService UtilSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        AvaloniaFileService FileService { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private IPopupService PopupService { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; }

        //Blazor中的导航组件，可以获取当前地址、处理地址导航
        [Microsoft.AspNetCore.Components.Inject]
        NavigationManager NavMan { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private ILocalStorageService LocalStorageSer { get; set; }

        /// <summary>
        /// Optional route segment from the "/RT668/Info/{currentStr?}" template. A change to it
        /// makes Blazor call OnParametersSetAsync again, which reloads the model.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public string currentStr { get; set; }

        private string ProductImage { get; set; }
        /// <summary>
        /// Set by LoadData before the first render, because OnParametersSetAsync completes without
        /// awaiting. The render methods read Model.FreqList and other members without a null check.
        /// </summary>
        private RT668_Info Model { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxContainer>(0);
            builder.AddComponentParameter(1, "Fluid", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MxRow>(3);
                container.AddAttribute(4, "ChildContent", (RenderFragment)(outerRow =>
                {
                    outerRow.OpenComponent<MxRow>(5);
                    outerRow.AddAttribute(6, "ChildContent", (RenderFragment)(innerRow =>
                    {
                        // The image column and the settings column sit in one inner row, with a
                        // whitespace markup frame between them.
                        BuildImageColumn(innerRow);
                        innerRow.AddMarkupContent(17, "\r\n            ");
                        BuildSettingsColumn(innerRow);
                    }));
                    outerRow.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 产品图片
        /// </summary>
        private void BuildImageColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCol>(7);
            // This 3 plus the settings column's 9 fill the 12-column grid row.
            builder.AddComponentParameter(8, "Cols", (StringNumber)3);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxCard>(10);
                col.AddComponentParameter(11, "Elevation", (StringNumber)2);
                col.AddAttribute(12, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MImage>(13);
                    card.AddComponentParameter(14, "Src", ProductImage);
                    card.AddComponentParameter(15, "AspectRatio", (StringNumber)1);
                    card.AddComponentParameter(16, "Class", "grey lighten-2");
                    card.CloseComponent();
                }));
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 参数设置
        /// </summary>
        private void BuildSettingsColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCol>(18);
            builder.AddComponentParameter(19, "Cols", (StringNumber)9);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxCard>(21);
                col.AddComponentParameter(22, "Elevation", (StringNumber)0);
                col.AddAttribute(23, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MxCardText>(24);
                    card.AddAttribute(25, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenComponent<MxRow>(26);
                        text.AddAttribute(27, "ChildContent", (RenderFragment)(row =>
                        {
                            // The base sequence is 28 and BuildLabelColumn uses 28 through 34, so
                            // the markup after it starts at 35. The field column then uses 36
                            // through 41, and the select inside it uses 42 through 52.
                            BuildLabelColumn(row, 28, T("FrequencyRange"));
                            row.AddMarkupContent(35, "\r\n                            ");
                            BuildFieldColumn(row, 36, BuildFrequencySelect);
                        }));
                        text.CloseComponent();
                        text.AddMarkupContent(53, "\r\n                        ");
                        text.OpenComponent<MxRow>(54);
                        text.AddAttribute(55, "ChildContent", (RenderFragment)(row =>
                        {
                            // The same layout as the first row at higher bases: label 56–62,
                            // markup 63, field column 64–69, and the input's own frames 70–77.
                            BuildLabelColumn(row, 56, T("MachineCode"));
                            row.AddMarkupContent(63, "\r\n                            ");
                            BuildFieldColumn(row, 64, BuildMachineCodeInput);
                        }));
                        text.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses seven sequence numbers, sequence through sequence + 6. Callers must leave that
        /// range free before their next frame. The label sits in a 4-wide column and is aligned to
        /// the right edge.
        /// </summary>
        private static void BuildLabelColumn(RenderTreeBuilder builder, int sequence, string label)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddComponentParameter(sequence + 1, "Md", (StringNumber)4);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(sequence + 3);
                col.AddComponentParameter(sequence + 4, "Style", "justify-content: flex-end;");
                col.AddAttribute(sequence + 5, "ChildContent", (RenderFragment)(header =>
                {
                    header.AddContent(sequence + 6, label);
                }));
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence through sequence + 5 and places the given fragment inside a 6-wide column.
        /// The field's own frames need numbers above this range.
        /// </summary>
        private static void BuildFieldColumn(RenderTreeBuilder builder, int sequence, RenderFragment field)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddComponentParameter(sequence + 1, "Md", (StringNumber)6);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(col =>
            {
                col.OpenComponent<MxSubheader>(sequence + 3);
                // Lets the field's content extend past the subheader's box instead of being
                // clipped.
                col.AddComponentParameter(sequence + 4, "Style", "overflow:visible");
                col.AddAttribute(sequence + 5, "ChildContent", field);
                col.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// 频段选择
        /// </summary>
        private void BuildFrequencySelect(RenderTreeBuilder builder)
        {
            // Items come from Model.FreqList. Each shows its Name and is valued by its Id. Value,
            // ValueChanged and ValueExpression together give the two-way binding to FreqTypeValue
            // that @bind-Value would produce.
            builder.OpenComponent<MxSelect<FrequencyRange, int?, int?>>(42);
            builder.AddComponentParameter(43, "Items", (IList<FrequencyRange>)this.Model.FreqList);
            // FreqOnSelect takes no arguments, so the selected item and flag are not passed on. It
            // reads the bound FreqTypeValue instead.
            builder.AddComponentParameter(44, "OnSelect", EventCallback.Factory.Create<(FrequencyRange, bool)>(this, FreqOnSelect));
            builder.AddComponentParameter(45, "Label", T("FrequencyRange"));
            builder.AddComponentParameter(46, "ItemText", new Func<FrequencyRange, string>(r => r.Name));
            builder.AddComponentParameter(47, "Outlined", true);
            builder.AddComponentParameter(48, "Style", "max-width:250px;min-width:150px;");
            builder.AddComponentParameter(49, "ItemValue", new Func<FrequencyRange, int?>(r => r.Id));
            builder.AddComponentParameter(50, "Value", this.Model.FreqTypeValue);
            builder.AddComponentParameter(51, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => this.Model.FreqTypeValue = value));
            builder.AddComponentParameter(52, "ValueExpression", (Expression<Func<int?>>)(() => this.Model.FreqTypeValue));
            builder.CloseComponent();
        }

        /// <summary>
        /// 机器码
        /// </summary>
        private void BuildMachineCodeInput(RenderTreeBuilder builder)
        {
            // Display only: the field is read-only, has an empty label and shows
            // Model.MachineCode.
            builder.OpenComponent<MxInput<string>>(70);
            builder.AddComponentParameter(71, "Label", "");
            builder.AddComponentParameter(72, "Style", "max-width:250px;min-width:150px;");
            builder.AddComponentParameter(73, "Outlined", true);
            builder.AddComponentParameter(74, "Readonly", true);
            builder.AddComponentParameter(75, "Value", this.Model.MachineCode);
            builder.AddComponentParameter(76, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => this.Model.MachineCode = value));
            builder.AddComponentParameter(77, "ValueExpression", (Expression<Func<string>>)(() => this.Model.MachineCode));
            builder.CloseComponent();
        }

        protected override Task OnInitializedAsync()
        {
            // Set once when the component is created, while the model is reloaded on every
            // parameter set.
            ProductImage = "img/spec/RT668.png";
            return base.OnInitializedAsync();
        }
        protected override async Task OnParametersSetAsync()
        {
            LoadData();
        }
        private void LoadData()
        {
            // If the table is missing, lacks the key, or holds something that is not an
            // RT668_Info, the as cast gives null and a fresh model is made below.
            if (RT68Cps.hashTable != null)
            {
                if (RT68Cps.hashTable.ContainsKey("ParaInfo"))
                {
                    this.Model = RT68Cps.hashTable["ParaInfo"] as RT668_Info;
                }
            }
            if (this.Model == null)
            {
                this.Model = new RT668_Info();
            }
            // Keeps the list's first Count/2 items plus, for an odd count, the last one. For 6
            // ranges, middle is 3 and indices 3–5 are removed, leaving three. For 5, indices 2 and
            // 3 go, leaving items 0, 1 and 4. With 0 or 1 items, middle is 0 and nothing is
            // removed.
            var middle = this.Model.FreqList.Count / 2;
            if (0 < middle)
            {
                this.Model.FreqList.RemoveRange(middle, middle);
            }
            // Starts the select on the stored type, so the two values match until the user picks a
            // different range.
            this.Model.FreqTypeValue = this.Model.FreqType;
        }
        /// <summary>
        /// 频段处理
        /// </summary>
        /// <returns></returns>
        private async Task FreqOnSelect()
        {
            // Works only when the bound value differs from the stored FreqType. Picking the range
            // already stored changes nothing.
            if (this.Model.FreqTypeValue != this.Model.FreqType)
            {
                this.Model.FreqType = this.Model.FreqTypeValue;
                // With no table, the new FreqType is kept on the model but no channel data is
                // created.
                if (RT68Cps.hashTable != null)
                {
                    // Existing channel data is left as it is. Only a table with no "ChannelData"
                    // key gets the defaults.
                    if (!RT68Cps.hashTable.ContainsKey("ChannelData"))
                    {
                        List<RT68_Channel> chList = new List<RT68_Channel>();
                        // Builds 16 channels. ChannelSheetIndex and ChNum are zero-based, 0 to 15,
                        // while Index is the one-based text "1" to "16".
                        for (int i = 0; i < 16; i++)
                        {
                            chList.Add(new RT668_Channel() { ChannelSheetIndex = i, ChNum = i, Index = $"{i + 1}" });
                        }
                       

                        if (RT68Cps.hashTable.ContainsKey("ChannelData"))
                        {
                            RT68Cps.hashTable.Remove("ChannelData");
                        }

                        // Stores the new list in the shared table, where other code reading
                        // "ChannelData" will find it.
                        RT68Cps.hashTable["ChannelData"] = chList;
                    }

                }
            }

        }
    }
}
