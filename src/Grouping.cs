/*
 * Wraps a key and the items of a sequence into an observable collection, so that a binding to Key
 * can label the group.
 */
namespace ALSAVEX
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.CompilerServices;

    public class Grouping<K, T> : ObservableCollection<T>
    {
        public K Key { get; private set; }

        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            // The items go into the inner Items list, which raises no change events. Nothing can
            // be subscribed while the constructor runs.
            foreach (var item in items)
                this.Items.Add(item);
        }
    }

}
