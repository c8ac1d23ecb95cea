using System.Collections;
using ZentaRo.Model.VM;
using ZentaRo.Utils;

namespace ZentaRo.Pages.SYVENEX
{
    /// <summary>
    /// Base of the Syvenex-family pages: Model is the object the model's Cps keeps under Key in
    /// Table (a settings object or a list), edited in place; each change puts it back under that
    /// key, where the Cps's Write and Save read it.
    /// </summary>
    public abstract partial class SyvenexPage<TData> where TData : class, new()
    {
        protected abstract Hashtable Table { get; }

        protected abstract string Key { get; }

        protected TData Model { get; set; } = new();

        private bool showDrawer;
        private List<int> members;
        private List<AreaChannelType> ArealList = new();

        /// <summary>
        /// The channels a scan list or zone can hold: Id is the number its member list keeps.
        /// </summary>
        protected virtual IEnumerable<ComBoboxType> Channels => Enumerable.Empty<ComBoboxType>();

        protected override Task OnInitializedAsync()
        {
            if (Table[Key] is TData data)
            {
                Model = data;
            }
            return base.OnInitializedAsync();
        }

        private void Changed<TV>(Action<TV> set, TV value)
        {
            set(value);
            SaveConfig();
        }

        protected void SaveConfig()
        {
            try
            {
                Table.Remove(Key);
                Table.Add(Key, Model);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        private void EditMembers(List<int> list)
        {
            members = list;
            ArealList = Channels.Select(l => new AreaChannelType { Id = l.Id, Name = l.Name, Status = list.Contains(l.Id ?? -1) }).ToList();
            showDrawer = true;
        }

        /// <summary>
        /// The member list is replaced by the channels left ticked, in channel order.
        /// </summary>
        private void SetMembers()
        {
            members.Clear();
            members.AddRange(ArealList.Where(l => l.Status == true).Select(l => l.Id ?? 0));
            showDrawer = false;
            SaveConfig();
        }
    }
}
