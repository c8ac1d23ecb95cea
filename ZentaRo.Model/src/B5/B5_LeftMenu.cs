using ZentaRo.Model.Abstract;

namespace ZentaRo.Model.Spec.B5
{
    /// <summary>
    /// 形成显示的菜单项
    /// </summary>
    public class B5_LeftMenu : IMenu
    {
        /// <summary>
        /// GetLeftMenu returns the same list instance the constructor assigned, not a copy, so a
        /// caller that adds or removes items changes this object's menu for every later call.
        /// </summary>
        private List<VMMenu> Menu;
        public List<VMMenu> GetLeftMenu()
        {
            return Menu;
        }
        /// <summary>
        /// Entries appear in this order. The first two route under /B5 and the rest under /SYVENEX,
        /// so those pages are shared with that model.
        /// </summary>
        private List<VMMenu> MenuList = new()
        {
          new VMMenu("Menu_Info","/B5/Info","",0,"",""),
         new VMMenu("Menu_Settings","/B5/Settings","",0,"",""),
          new VMMenu("Menu_Emer","/SYVENEX/Emer","",0,"",""),
          new VMMenu("Menu_Channel","/SYVENEX/Channel","",0,"",""),
            new VMMenu("ScanSettings","/SYVENEX/Scan","",0,"",""),

        };
        public B5_LeftMenu()
        {
            Menu = MenuList;
        }
    }
}
