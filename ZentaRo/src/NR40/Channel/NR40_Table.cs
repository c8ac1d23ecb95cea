namespace ZentaRo.Pages.NR40.Channel
{
    /// <summary>
    /// Keys under which NR40Cps.NR40_Table holds the lists the channel page edits.
    /// </summary>
    public static class NR40_Table
    {
        public const string ChannelData = "NR40_ChannelList";
    }
}
