namespace ZentaRo.Model.Spec
{
    /// <summary>RA88_Scan.SpecifyTransmitChannel: the channel a scan transmits on.</summary>
    public enum DesignatedTransmissionChannel
    {
        Selected = 0,
        LastActiveChannel = 1,
        DesignatedChannel = 2,
    }

    /// <summary>RA88_Scan.ScanMode (0: TO, 1: CO).</summary>
    public enum ScanMode
    {
        Time = 0,
        Carrier = 1,
    }

    /// <summary>RA88_Scan.ScanStayConditions.</summary>
    public enum ScanConditions
    {
        CTC_CDC = 0,
        CTC_CDCEnable = 1,
    }
}
