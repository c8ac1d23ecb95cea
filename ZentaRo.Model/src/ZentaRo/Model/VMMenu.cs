namespace ZentaRo.Model
{
    /// <summary>
    /// Menu tree node; Parent links are set by the child-list constructor and by AddChild, so nodes
    /// built another way have a null Parent.
    /// </summary>
    public class VMMenu
    {
        public string Name { get; set; }
        public string PageUrl { get; set; }
        public string Icon { get; set; }
        public string UrlParam { get; set; }
        /// <summary>
        /// 1、array 只读 不可编辑 也不显示右键菜单功能
        /// 2、array 可编辑 右键菜单添加子项或删除自身 如页面Channel
        /// 3、array 只读 只显示右键菜单添加子项或删除自身 如页面Scan
        /// 0、节点 不显示右键菜单
        /// 1、节点 显示右键菜单添加子项或删除自身 友好信息右键菜单
        /// </summary>
        public int ContextMenu { get; set; }
        /// <summary>
        /// 节点名称 数组索引 child.{name}.{namePlus}.${childCode}
        /// </summary>
        public string NamePlus { get; set; }
        /// <summary>
        /// ChildrenCount
        /// </summary>
        public int ChildrenCount { get; set; }
        /// <summary>
        /// 子节点
        /// </summary>
        public List<VMMenu> Children { get; set; }
        /// <summary>
        /// 父节点
        /// </summary>
        public VMMenu Parent { get; set; }

        /// <summary>
        /// 示例：name:"Contacts1" note:"Contacts1" PageUrl:"/dch/index"
        /// </summary>
        public string DefaultName { get; set; }
        /// <summary>
        /// DefaultName and DefaultPageUrl are the template used when AddChild creates a new child.
        /// </summary>
        public string DefaultPageUrl { get; set; }
        public VMMenu()
        {
        }
        /// <summary>
        /// Icon, NamePlus and UrlParam default to empty, so a node built here has no index suffix.
        /// </summary>
        public VMMenu(string name, string pageUrl, string icon = "", int contextmenu = 0,string nameplus="",string urlparam="")
        {
            Name = name;
            PageUrl = pageUrl;
            Icon = icon;
            UrlParam = urlparam;
            ContextMenu = contextmenu;
            NamePlus = nameplus;
        }
        /// <summary>
        /// The children's Parent is repointed to this node, and ChildrenCount grows by one per
        /// child; a null or empty list leaves Children null.
        /// </summary>
        public VMMenu(string name, string pageUrl, string icon, List<VMMenu> children, int contextmenu = 0):this(name,pageUrl,icon,0,"","")
        {
            if (children != null && children.Count > 0)
            {
                if (this.Children == null) this.Children = new List<VMMenu>();

                foreach (var item in children)
                {
                    item.Parent = this;
                    this.ChildrenCount += 1;
                    this.Children.Add(item);
                }
            }
            // ContextMenu is assigned last because the chained constructor always passes 0.
            ContextMenu = contextmenu;
        }
        /// <summary>
        /// 添加子节点
        /// </summary>
        public void AddChild()
        {
            // The list is created lazily because a node built without children has a null Children
            // list.
            if (this.Children == null)
            {
                this.Children = new List<VMMenu>();
            }
            // The counter only grows, so a deleted child's number is never reused; after three
            // adds and one delete, the next child gets "4".
            this.ChildrenCount += 1;
            string nodeStr=this.ChildrenCount.ToString();

            // Context menu mode 2 lets the new child add siblings or delete itself; the counter
            // becomes both NamePlus and UrlParam.
            VMMenu child = new VMMenu(this.DefaultName??"", this.DefaultPageUrl, "", 2, nodeStr, nodeStr);
            child.Parent = this;
            this.Children.Add(child);
        }
        /// <summary>
        /// 删除子节点
        /// </summary>
        /// <param name="item"></param>
        public void DeleteChild(VMMenu item)
        {
            // The last remaining child is never removed; Count must be above 1.
            if (item != null && item.Parent != null && item.Parent.Children!=null && item.Parent.Children.Count>1)
            {
                // Children are matched by Name plus NamePlus, so every sibling sharing both values
                // is removed; ChildrenCount is left unchanged.
                item.Parent.Children.RemoveAll(u => u.Name == item.Name && u.NamePlus==item.NamePlus);
            }
        }
    }
}
