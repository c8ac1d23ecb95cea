/*
 * Groups four H1_Menu trees in one object; with nullable checks off, any list may be null.
 */
#nullable disable
namespace ZentaRo.Model.Spec.H1.Menu
{
    public class H1_MenuData
    {
        public List<H1_Menu> CommonMenuData { get; set; }

        public List<H1_Menu> SettingMenuData { get; set; }

        public List<H1_Menu> DigitalMenuData { get; set; }
        
        public List<H1_Menu> AnalogMenuData { get; set; }
    }
}
