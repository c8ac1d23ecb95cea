namespace Mxl.Web.Components
{
    /// <summary>
    /// The same field as MxInput.
    /// </summary>
    public class MxTextField<TValue> : MxInput<TValue>
    {
    }
}
