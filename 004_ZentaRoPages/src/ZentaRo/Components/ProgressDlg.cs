namespace ZentaRo.Pages.NR40.Components
{
    /// <summary>
    /// The NR40 pages' progress dialog is the H1 one.
    /// </summary>
    public class ProgressDlg : ZentaRo.Pages.H1.Components.ProgressDlg
    {
    }
}
