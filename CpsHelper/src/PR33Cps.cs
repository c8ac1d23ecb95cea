namespace CpsHelper.Spec
{
    /// <summary>
    /// PR33 runs on the SYVENEXCps programming logic, which already branches on the "PR33" type
    /// name: the B5 image layout, the password on the handshake, the RB58 tuner file and the PR33
    /// field mappings.
    /// </summary>
    public class PR33Cps : SYVENEXCps
    {
        public PR33Cps()
        {
            CurrentRadioType = "PR33";
        }
    }
}
