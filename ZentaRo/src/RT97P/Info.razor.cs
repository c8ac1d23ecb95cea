/*
 * A Blazor page, built by hand with a RenderTreeBuilder, that shows a product picture beside a
 * small form holding a text input bound to the model's MachineCode and a frequency drop-down bound
 * to FreqTypeValue. Whenever parameters are set, LoadData takes the model from the shared
 * CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable under "ParaInfo", or makes a default one. The
 * drop-down edits only a pending value, FreqTypeValue. FreqOnSelect asks for confirmation before
 * copying that value into FreqType and rebuilding the "ChannelData" entry in the same table.
 * Cancelling restores the pending value from FreqType.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RT97P
{
    [Route("/RT97P/Info/{currentStr?}")]
    public class Info : ProComponentBase
    {
        [Parameter] public string currentStr { get; set; }

        /// <summary>
        /// Image path for the picture column, set once in OnInitializedAsync and passed to MImage
        /// as Src.
        /// </summary>
        private string ProductImage { get; set; }
        /// <summary>
        /// Data behind both form inputs; LoadData assigns it before the first render, so the render
        /// code reads it without a null check.
        /// </summary>
        private RT97_Info Model { get; set; }
        #region  注入
        /// <summary>
        /// Util服务
        /// </summary>
        [Inject] private UtilService UtilSer { get; set; }

        [Inject] private AvaloniaFileService FileService { get; set; }

        [Inject] private IPopupService PopupService { get; set; }

        [Inject] private IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }

        [Inject] private NavigationManager NavMan { get; set; }
        [Inject] private ISessionStorageService SessionStorageSer { get; set; }
        [Inject] private ILocalStorageService LocalStorageSer { get; set; }

        #endregion

        /// <summary>
        /// The sequence numbers passed to each builder call are fixed literals tied to their place
        /// in the code, which lets Blazor's diffing match frames between renders; a number must not
        /// be reused or computed at run time.
        /// </summary>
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
                    outerRow.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                    {
                        // picture column
                        row.OpenComponent<MxCol>(7);
                        // Column widths 3 and 9 fill the 12-column grid: picture on the left, form
                        // on the right.
                        row.AddComponentParameter(8, "Cols", (StringNumber)3);
                        row.AddAttribute(9, "ChildContent", (RenderFragment)(imageCol =>
                        {
                            imageCol.OpenComponent<MxCard>(10);
                            imageCol.AddComponentParameter(11, "Elevation", (StringNumber)2);
                            imageCol.AddAttribute(12, "ChildContent", (RenderFragment)(card =>
                            {
                                card.OpenComponent<MImage>(13);
                                // An Elevation 2 card around a 1:1 image; MImage gets
                                // ProductImage, a relative path under the app's static files.
                                card.AddComponentParameter(14, "Src", ProductImage);
                                card.AddComponentParameter(15, "AspectRatio", (StringNumber)1);
                                card.AddComponentParameter(16, "Class", "grey lighten-2");
                                card.CloseComponent();
                            }));
                            imageCol.CloseComponent();
                        }));
                        row.CloseComponent();
                        // Whitespace markup kept between the two columns, as in the markup layout
                        // this tree mirrors.
                        row.AddMarkupContent(17, "\r\n            ");

                        // form column
                        row.OpenComponent<MxCol>(18);
                        // The form column uses an Elevation 0 card, so it sits flat next to the
                        // raised picture card.
                        row.AddComponentParameter(19, "Cols", (StringNumber)9);
                        row.AddAttribute(20, "ChildContent", (RenderFragment)(formCol =>
                        {
                            formCol.OpenComponent<MxCard>(21);
                            formCol.AddComponentParameter(22, "Elevation", (StringNumber)0);
                            formCol.AddAttribute(23, "ChildContent", (RenderFragment)(card =>
                            {
                                card.OpenComponent<MxCardText>(24);
                                card.AddAttribute(25, "ChildContent", (RenderFragment)(cardText =>
                                {
                                    // radio type row
                                    cardText.OpenComponent<MxRow>(26);
                                    cardText.AddAttribute(27, "ChildContent", (RenderFragment)(typeRow =>
                                    {
                                        typeRow.OpenComponent<MxCol>(28);
                                        typeRow.AddComponentParameter(29, "Md", (StringNumber)4);
                                        typeRow.AddAttribute(30, "ChildContent", (RenderFragment)(labelCol =>
                                        {
                                            labelCol.OpenComponent<MxSubheader>(31);
                                            labelCol.AddComponentParameter(32, "Style", "justify-content: flex-end;");
                                            labelCol.AddAttribute(33, "ChildContent", (RenderFragment)(header =>
                                            {
                                                header.AddContent(34, T("RadioType"));
                                            }));
                                            labelCol.CloseComponent();
                                        }));
                                        typeRow.CloseComponent();
                                        typeRow.AddMarkupContent(35, "\r\n                            ");
                                        typeRow.OpenComponent<MxCol>(36);
                                        typeRow.AddComponentParameter(37, "Md", (StringNumber)6);
                                        typeRow.AddAttribute(38, "ChildContent", (RenderFragment)(inputCol =>
                                        {
                                            // Machine code is a two-way string binding: Value
                                            // shows Model.MachineCode, and ValueChanged writes
                                            // edits straight back to the model with no
                                            // confirmation step.
                                            inputCol.OpenComponent<MxInput<string>>(39);
                                            inputCol.AddComponentParameter(40, "Style", "max-width:250px;min-width:150px;");
                                            inputCol.AddComponentParameter(41, "Outlined", true);
                                            inputCol.AddComponentParameter(42, "Value", this.Model.MachineCode);
                                            inputCol.AddComponentParameter(43, "ValueChanged",
                                                EventCallback.Factory.Create<string>(this, value => this.Model.MachineCode = value));
                                            // ValueExpression gives the input the field it is
                                            // bound to, the same role it has in Blazor's
                                            // @bind-Value pattern, where forms use it to identify
                                            // the field.
                                            inputCol.AddComponentParameter(44, "ValueExpression",
                                                (Expression<Func<string>>)(() => this.Model.MachineCode));
                                            inputCol.CloseComponent();
                                        }));
                                        typeRow.CloseComponent();
                                    }));
                                    cardText.CloseComponent();
                                    cardText.AddMarkupContent(45, "\r\n                        ");

                                    // frequency row
                                    cardText.OpenComponent<MxRow>(46);
                                    cardText.AddAttribute(47, "ChildContent", (RenderFragment)(freqRow =>
                                    {
                                        freqRow.OpenComponent<MxCol>(48);
                                        freqRow.AddComponentParameter(49, "Md", (StringNumber)4);
                                        freqRow.AddAttribute(50, "ChildContent", (RenderFragment)(labelCol =>
                                        {
                                            labelCol.OpenComponent<MxSubheader>(51);
                                            labelCol.AddComponentParameter(52, "Style", "justify-content: flex-end;");
                                            labelCol.AddAttribute(53, "ChildContent", (RenderFragment)(header =>
                                            {
                                                header.AddContent(54, T("Fre"));
                                            }));
                                            labelCol.CloseComponent();
                                        }));
                                        freqRow.CloseComponent();
                                        freqRow.AddMarkupContent(55, "\r\n                            ");
                                        freqRow.OpenComponent<MxCol>(56);
                                        freqRow.AddComponentParameter(57, "Md", (StringNumber)6);
                                        freqRow.AddAttribute(58, "ChildContent", (RenderFragment)(selectCol =>
                                        {
                                            // The drop-down item type is FrequencyRange and its
                                            // value type is int?, matching FreqTypeValue, so a
                                            // selection stores the item's Id and not the item.
                                            selectCol.OpenComponent<MxSelect<FrequencyRange, int?, int?>>(59);
                                            selectCol.AddComponentParameter(60, "Items", (IList<FrequencyRange>)this.Model.RT97P_FreqList);
                                            // Besides the ValueChanged binding below, each
                                            // selection raises OnSelect, which runs FreqOnSelect.
                                            // FreqOnSelect ignores the event's (item, bool)
                                            // payload and reads Model.FreqTypeValue.
                                            selectCol.AddComponentParameter(61, "OnSelect",
                                                EventCallback.Factory.Create<(FrequencyRange, bool)>(this, FreqOnSelect));
                                            selectCol.AddComponentParameter(62, "Label", T("Fre"));
                                            selectCol.AddComponentParameter(63, "ItemText", new Func<FrequencyRange, string>(r => r.Name));
                                            selectCol.AddComponentParameter(64, "Outlined", true);
                                            selectCol.AddComponentParameter(65, "Style", "max-width:250px;min-width:150px;");
                                            // Each item shows its Name and stores its Id. Example:
                                            // choosing an item with Id 2 sets FreqTypeValue to 2
                                            // while FreqType keeps its old value until confirmed.
                                            selectCol.AddComponentParameter(66, "ItemValue", new Func<FrequencyRange, int?>(r => r.Id));
                                            // Bound to the pending FreqTypeValue, not FreqType, so
                                            // a choice can be rolled back when the user declines
                                            // the confirmation.
                                            selectCol.AddComponentParameter(67, "Value", this.Model.FreqTypeValue);
                                            selectCol.AddComponentParameter(68, "ValueChanged",
                                                EventCallback.Factory.Create<int?>(this, value => this.Model.FreqTypeValue = value));
                                            selectCol.AddComponentParameter(69, "ValueExpression",
                                                (Expression<Func<int?>>)(() => this.Model.FreqTypeValue));
                                            selectCol.CloseComponent();
                                        }));
                                        freqRow.CloseComponent();
                                    }));
                                    cardText.CloseComponent();
                                }));
                                card.CloseComponent();
                            }));
                            formCol.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    outerRow.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Only sets the picture path; model loading is done in OnParametersSetAsync so it runs on
        /// every parameter change as well as the first.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            ProductImage = "img/spec/RT97P.png";

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Reloads the model each time parameters are set, so coming back to the route picks up
        /// whatever "ParaInfo" holds in the shared table at that moment.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            LoadData();
        }

        /// <summary>
        /// Fills Model from the shared table, falling back to a default, then lines up the pending
        /// drop-down value with the committed one.
        /// </summary>
        void LoadData()
        {
            if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable != null &&
                CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable.ContainsKey("ParaInfo"))
            {
                // The "as" cast gives null when the stored object is not an RT97_Info. When it
                // succeeds, Model is the same instance held in the table, so edits made in this
                // form change the shared entry directly.
                this.Model = CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable["ParaInfo"] as RT97_Info;

            }
            // Reached when the table is null, has no "ParaInfo" key, or holds another type. The
            // default model is used only by this page and is not put into the table.
            if (this.Model == null)
            {
                this.Model = new RT97_Info()
                {
                    MachineCode = "RT97P",
                    FreqType = 1
                };

            }

            // Starts the drop-down on the committed frequency, so FreqOnSelect sees no change
            // until the user picks a different item.
            this.Model.FreqTypeValue = this.Model.FreqType;
        }
        /// <summary>
        /// Commits a frequency change only after the user confirms it. This ordering keeps FreqType
        /// and the channel data from changing on a mistaken click.
        /// </summary>
        private async Task FreqOnSelect()
        {
            // Selecting the item that is already committed skips the dialog entirely. Example:
            // FreqType 1 and FreqTypeValue 1 do nothing.
            if (this.Model.FreqTypeValue != this.Model.FreqType)
            {
                // Awaits a warning dialog whose text comes from the "FreqSwitchAlert" resource
                // key; the method resumes only after the user answers.
                var confirmed = await this.PopupService.ConfirmAsync("RT97P", this.T("FreqSwitchAlert"), AlertTypes.Warning);

                if (confirmed)
                {
                    // FreqType now takes the pending value, so a later selection of the same item
                    // no longer triggers the dialog.
                    this.Model.FreqType = this.Model.FreqTypeValue;

                    // The channel list is replaced only if a "ChannelData" entry already exists;
                    // if the table is null or lacks that key, the frequency still changes but no
                    // channel data is created.
                    if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable != null &&
                         CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable.ContainsKey("ChannelData"))
                    {
                        var data = new List<RT97P_Channel>();
                        // Builds eight blank channels in which ChannelSheetIndex and ChNum are
                        // zero-based and Index is the one-based label. Example: i = 2 gives
                        // ChannelSheetIndex 2, ChNum 2, Index "3".
                        for (var i = 0; i < 8; i++)
                        {
                            data.Add(new RT97P_Channel
                            {
                                ChannelSheetIndex = i,
                                ChNum = i,
                                Index = $"{i + 1}"
                            });
                        }

                        // Replaces the entry with a new list instead of editing the old one,
                        // dropping every previous channel setting after a confirmed frequency
                        // switch.
                        CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable["ChannelData"] = data;
                    }
                }
                else
                {
                    // On cancel, the pending value goes back to FreqType, so the drop-down shows
                    // the frequency that is still in force.
                    this.Model.FreqTypeValue = this.Model.FreqType;
                }

            }
        }
    }
}
