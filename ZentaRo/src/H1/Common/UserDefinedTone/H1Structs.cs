namespace ZentaRo.Pages.H1.Common.UserDefinedTone
{
    /// <summary>
    /// Names of the H1 tables in H1Cps.H1_Table; the name is the key.
    /// </summary>
    public enum H1Structs
    {
        H1_UserDefinedToneList,
    }
}
