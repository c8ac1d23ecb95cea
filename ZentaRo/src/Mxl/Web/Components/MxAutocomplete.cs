namespace Mxl.Web.Components
{
    /// <summary>
    /// The same list as MxSelect.
    /// </summary>
    public class MxAutocomplete<TItem, TItemValue, TValue> : MxSelect<TItem, TItemValue, TValue>
    {
    }
}
