namespace ZentaRo.Pages.NR40.Channel
{
    /// <summary>
    /// Size in pixels the program asks of its window; the channel edit dialog sets it back to
    /// 600 × 500 when it closes.
    /// </summary>
    public static class AppState
    {
        public static int ScreenWidth { get; set; }

        public static int ScreenHeight { get; set; }
    }
}
