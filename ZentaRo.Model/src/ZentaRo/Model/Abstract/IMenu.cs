/*
 * Declares one call that returns the left menu as a list of VMMenu.
 */
namespace ZentaRo.Model.Abstract
{
    public interface IMenu
    {
        List<VMMenu> GetLeftMenu();
    }
}
