namespace ZentaRo.Pages.HA2
{
    public partial class RadioAlias
    {
        /// <summary>
        /// Key names the table entry for this page's radio alias data.
        /// </summary>
        protected override string Key => "HA2_RadioAliasData";
    }
}
