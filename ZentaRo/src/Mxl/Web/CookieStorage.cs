namespace Mxl.Web
{
    /// <summary>
    /// Registered for each tab (ServicesExt); nothing in the app reads or writes cookies through it.
    /// </summary>
    public class CookieStorage
    {
    }
}
