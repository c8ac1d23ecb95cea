namespace Mxl.Web.Components
{
    /// <summary>
    /// A checkbox drawn as a switch.
    /// </summary>
    public class MxSwitch<TValue> : MxCheckbox<TValue>
    {
        protected override string SwitchClass => "m-input m-switch";
    }
}
