using System.Collections.Generic;

namespace ZentaRo.Model.Spec.NR40.Menu;
/// <summary>
/// One node of a menu tree. It carries Id and ParentName for linking, a nesting depth, the byte and
/// bit that govern it, and UI state. Children starts as an empty list rather than null, so a node
/// with no children can be iterated without a null check. Selected defaults to true, so every node
/// in a newly built tree starts out selected.
/// </summary>
public class NR40_Menu
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 是否是叶子节点，同时记录叶子节点的级别
        /// </summary>
        public int LeafLevel { get; set; }
        /// <summary>
        /// 父节点名称
        /// </summary>
        public string ParentName { get; set; }
        /// <summary>
        ///  字节索引
        /// </summary>
        public int ByteOffsetIndex { get; set; }
        /// <summary>
        ///  位索引
        /// </summary>
        public int BitNum { get; set; }
        /// <summary>
        /// 子节点集合
        /// </summary>
        public List<NR40_Menu> Children { get; set; } = new();
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Selected { get; set; } = true;
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool Disabled { get; set; }

        /// <summary>
        /// Every node of the tree, parents before their children. A null list gives none.
        /// </summary>
        public static IEnumerable<NR40_Menu> AllNodes(List<NR40_Menu> list) =>
            list == null ? Enumerable.Empty<NR40_Menu>() : list.SelectMany(l => new[] { l }.Concat(AllNodes(l.Children)));
    }
