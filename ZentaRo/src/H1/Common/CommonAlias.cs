namespace ZentaRo.Pages.H1.Common
{
    /// <summary>
    /// Names of the default aliases the H1 lists give new rows; the name is the translation key.
    /// </summary>
    public enum CommonAlias
    {
        Contact,
    }
}
