namespace ZentaRo.Services
{
    /// <summary>
    /// 工具服务: injected into the pages, which call nothing on it.
    /// </summary>
    public class UtilService
    {
    }

    /// <summary>
    /// Registered for each tab; the ports are listed by SerialOperationStreamUtil.SerialCheck.
    /// </summary>
    public class PortService
    {
    }

    /// <summary>
    /// Registered for each tab; the radio data lives in the Cps classes.
    /// </summary>
    public class DataService
    {
    }
}
