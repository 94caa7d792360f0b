/*
 * Turns one LINQ IGrouping into an observable collection of its elements and keeps the grouping
 * key as a read-only Key, which HeaderCell's "Key" binding can read.
 */
using System.Linq;
using System.Collections.ObjectModel;

namespace ALSAVEX
{
    public class ObservableGroupCollection<S, T> : ObservableCollection<T>
    {
        private readonly S _key;

        public ObservableGroupCollection(IGrouping<S, T> group)
            : base(group)
        {
            _key = group.Key;
        }

        public S Key
        {
            get 
            {
                return _key; 
            }
        }
    }
}
