/*
 * Hands out integer links to stored items and to missed search levels in one number space. Item
 * links are the non-negative list positions. Missed links are the negated positions in a separate
 * list, with duplicates collapsed.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Model
{
    public sealed class DirectLinkCollection<T>
    {
        private readonly List<T> m_items;
        private readonly List<SearchLevels<string>> m_missed;

        public DirectLinkCollection()
        {
            m_items = new List<T>();
            m_missed = new List<SearchLevels <string>>();
            // Slot 0 is reserved, so the first real missed entry gets index 1 and link -1, keeping
            // missed links below zero.
            m_missed.Add(null); 
        }

        public int Add(T item)
        {
            var ret = m_items.Count;
            m_items.Add(item);
            return ret;
        }

        public int AddMissed(SearchLevels<string> missed)
        {
            // IndexOf deduplicates by Equals: adding equal levels twice returns the same link,
            // e.g. -1 both times, while a second distinct entry gets -2.
            int index = m_missed.IndexOf(missed);
            if(index<0)
            {
                index = m_missed.Count;
                m_missed.Add(missed);
            }
            return -1*index;
        }

        public T Get(int index)
        {
            if(index <0 || index>=m_items.Count)
            {
                return default(T);
            }
            return m_items[index];
        }

        public SearchLevels<string> GetMissed(int index)
        {
            // A positive link negates to a negative index and falls into the null branch, as does
            // any link past the end.
            index = -1*index;
            if(index <0 || index>=m_missed.Count)
            {
                return null;
            }
            return m_missed[index];
        }

        public void Remove(int link)
        {
            // The slot is cleared to default rather than removed, so other links keep their
            // positions; the link is not range-checked here.
            m_items[link] = default(T);
        }
    }
}
