/*
 * Holds the objects chosen for synchronization, each identified by its object path. The collection
 * keys objects by that path, so adding an object whose path equals an earlier one replaces it
 * rather than duplicating it. Count therefore stays at one per path. Enumeration follows the
 * dictionary's order, which is not guaranteed to match the order of adding.
 */
using System.Collections;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.SyncObjects
{
    /// <summary>
    /// An object chosen for synchronization, by its path.
    /// </summary>
    public sealed class SelectedObject
    {
        private readonly SearchLevels<string> m_levels;

        public SelectedObject(SearchLevels<string> levels)
        {
            m_levels = levels;
        }

        public SearchLevels<string> Levels
        {
            get { return m_levels; }
        }
    }

    /// <summary>
    /// The objects chosen for synchronization, one per path.
    /// </summary>
    public sealed class SelectedObjectCollection : IEnumerable<SelectedObject>
    {
        private readonly Dictionary<SearchLevels<string>, SelectedObject> m_objects = new Dictionary<SearchLevels<string>, SelectedObject>();

        public int Count
        {
            get { return m_objects.Count; }
        }

        public void Add(SelectedObject obj)
        {
            // Using the indexer instead of Add lets a repeated path overwrite the earlier object
            // instead of throwing.
            m_objects[obj.Levels] = obj;
        }

        public bool Contains(SearchLevels<string> levels)
        {
            return m_objects.ContainsKey(levels);
        }

        public IEnumerator<SelectedObject> GetEnumerator()
        {
            return m_objects.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
