// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Shared.Diagnostics
{
    /// <summary>
    /// A debugger proxy that shows the items of a collection.
    /// </summary>
    public interface IDebugViewCollection
    {
        DebugItem[] Items { get; }
    }

    /// <summary>
    /// One item shown in the debugger.
    /// </summary>
    [DebuggerDisplay("{Value}", Name = "[{Index}]")]
    public sealed class DebugItem
    {
        private readonly int m_index;
        private readonly object m_value;

        public DebugItem(int index, object value)
        {
            m_index = index;
            m_value = value;
        }

        public int Index { get { return m_index; } }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public object Value { get { return m_value; } }
    }

    /// <summary>
    /// Turns a collection into <see cref="DebugItem"/>s for a debugger proxy.
    /// </summary>
    public sealed class DebugViewCollection<TCollection, TItem> : IDebugViewCollection
        where TCollection : IEnumerable<TItem>
    {
        private readonly TCollection m_collection;

        public DebugViewCollection(TCollection collection)
        {
            m_collection = collection;
        }

        public DebugItem[] Items
        {
            get
            {
                var items = new List<DebugItem>();
                if (!ReferenceEquals(m_collection, null))
                {
                    foreach (var item in m_collection)
                    {
                        items.Add(new DebugItem(items.Count, item));
                    }
                }
                return items.ToArray();
            }
        }
    }
}
