/*
 * Sets up a Blazor page, reachable at two routes, that shows a SYVENEX_Para model with a product
 * image and validation rules for a nullable decimal input. On initialization it builds the rules,
 * makes sure a model exists, and then prefers the SYVENEX_Para stored under the SYVENEX_ParaData
 * key of the shared SYVENEX_Table.
 */
using BlazorComponent;
using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

using System.ComponentModel.DataAnnotations;
using Avalonia.Controls;
using Mxl.Web.Services;
using static System.Formats.Asn1.AsnWriter;
using BlazorDatasheet.Core.Formats;

namespace ZentaRo.Pages.SYVENEX

{
    [Route("/SYVENEX/Info")]
    [Route("/B5/Info")]
    public partial class Info : ProComponentBase
    {

        [Parameter]
        public SYVENEX_Para Model { get; set; }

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
        ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }



        private string ProductImage { get; set; }


        private IEnumerable<Func<decimal?, StringBoolean>> rules { get; set; }
        protected override async Task OnInitializedAsync()
        {
            ProductImage = "img/spec/SYVENEX.png";

            // Each rule returns true when it passes, or a translated message when it fails. A null
            // value fails both rules, 99 fails only the second, and 100 passes both.
            rules = new List<Func<decimal?, StringBoolean>>()
            {
                value => value.HasValue ? true : T("Required"),
                value => (value.HasValue && value >= 100) ? true : T("Min3characters"),
            };
            // Guarantees a non-null model when no parameter was passed and the table holds no
            // matching entry.
            Model ??= new SYVENEX_Para();

            // A SYVENEX_Para found in the table replaces the model even when a parameter was
            // supplied.
            if (SYVENEXCps.SYVENEX_Table["SYVENEX_ParaData"] is SYVENEX_Para table)
            {
                Model = table;

            }

            await base.OnInitializedAsync();
        }

    }
}
