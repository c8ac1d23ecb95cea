/*
 * Overrides the base class's Key with one fixed text, HA2_DTMFComm.
 */
namespace ZentaRo.Pages.HA2
{
    public partial class DTMFSettings
    {
        protected override string Key => "HA2_DTMFComm";
    }
}
