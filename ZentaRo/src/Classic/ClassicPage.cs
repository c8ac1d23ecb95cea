using CpsHelper.Comm;
using Mxl.Web.Global;

namespace ZentaRo.Pages.Classic
{
    /// <summary>
    /// A page of a classic-protocol model (MivaVik_ReadAndWrite): it shows the object that the
    /// model's Cps keeps under Key in the shared table (after Read, Open or New) and edits that
    /// object itself, so Write and Save take each change.
    /// </summary>
    public abstract class ClassicPage<TModel> : ProComponentBase where TModel : class, new()
    {
        protected abstract string Key { get; }

        protected TModel Model { get; set; }

        /// <summary>
        /// Loaded on every parameter set, as the RT97P pages do, so a Read made while the page is
        /// open is shown.
        /// </summary>
        protected override void OnParametersSet()
        {
            Model = MivaVik_ReadAndWrite.hashTable[Key] as TModel ?? new TModel();
        }
    }
}
