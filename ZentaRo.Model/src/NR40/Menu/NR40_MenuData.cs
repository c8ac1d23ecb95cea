using System.Collections.Generic;

namespace ZentaRo.Model.Spec.NR40.Menu;
/// <summary>
/// Groups the common, setting, digital and analog menu trees. None of these properties has an
/// initializer, so each stays null until it is assigned.
/// </summary>
public class NR40_MenuData
    {
        /// <summary>
        /// 普通菜单数据集合
        /// </summary>
        public List<NR40_Menu> CommonMenuData { get; set; }
        /// <summary>
        /// 设置菜单数据集合
        /// </summary>
        public List<NR40_Menu> SettingMenuData { get; set; }
        /// <summary>
        /// 数字菜单数据集合
        /// </summary>
        public List<NR40_Menu> DigitalMenuData { get; set; }
        /// <summary>
        /// 模拟菜单数据集合
        /// </summary>
        public List<NR40_Menu> AnalogMenuData { get; set; }
    }
