namespace ZentaRo.Pages.HA2
{
    public partial class GPS
    {
        /// <summary>
        /// Key names the table entry for this page's GPS settings.
        /// </summary>
        protected override string Key => "HA2_GPSSetting";
    }
}
