/*
 * Sorts items into buckets by type index, using a chain of masks: each level ANDs an item's type
 * index with its own mask and keeps one sub-collection per result in a dictionary. Each
 * sub-collection is either the next CollectionMask level, built for the next entry of the shared
 * TypeMaskList, or a leaf collection chosen by CreateCollection. Add, Remove and
 * ChangeTypeExtension pick the bucket from the item's type index before delegating. Count,
 * CheckIndexExists and enumeration walk every bucket. GetItems instead descends one bucket per
 * level, picked by the filter mask.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Properties;
using Quest.Shared.Collections;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Tree.Base.Collections
{
    /// <summary>
    /// The debugger shows this collection through DebugView as a list of (masked key, bucket) rows
    /// instead of its private fields.
    /// </summary>
    [DebuggerTypeProxy(typeof(CollectionMask<,,>.DebugView))]
    [DebuggerDisplay("Index collection count: {Count}")]
    sealed class CollectionMask<TIndex, TType, TContent> : Collection<TIndex, TType, TContent>
        where TIndex : System.IEquatable<TIndex>
        where TType : ITreeType
        where TContent : ItemContent<TIndex>

    {
        #region Collection declarations

        /// <summary>
        /// Picks the leaf collection for the last mask level: the add-order-index variant when the
        /// group has an order index, otherwise the plain indexed one.
        /// </summary>
        internal static Collection<TIndex, TType, TContent> CreateCollection(GroupInfo group, CollectionComparer<TIndex> comparer)
        {
            return group.HasOrderIndex
                ? new CollectionWithIndexAndAddOrderIndex<TIndex, TType, TContent>(comparer)
                : new CollectionWithIndex<TIndex, TType, TContent>(comparer);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Takes its mask from masks[maskLevel], or 0 when the list is empty, which puts every type
        /// index into bucket 0. With masks [0x0F, 0xF0] and level 0, this level uses 0x0F and
        /// builds children at level 1 with mask 0xF0. Their children come at level 2, past the list
        /// end, so they are leaves.
        /// </summary>
        public CollectionMask(TypeMaskList masks, int maskLevel, GroupInfo group, CollectionComparer<TIndex> comparer)
            : this((masks.Count == 0) ? 0 : masks[maskLevel], group, comparer)
        {
            m_masks = masks;
            // The child level is one past this level's index; CreateCollection compares it with
            // m_masks.Count to decide between a nested mask level and a leaf.
            m_childMaskLevel = maskLevel = maskLevel + 1;
        }

        /// <summary>
        /// Sets only per-level state; the public constructor supplies the mask list and child level
        /// after this runs.
        /// </summary>
        CollectionMask(int mask, GroupInfo group, CollectionComparer<TIndex> comparer)
        {
            m_dictionaryCollection = new Dictionary<int, Collection<TIndex, TType, TContent>>();
            m_mask = mask;
            m_comparer = comparer;
            m_collectionGroup = group;
        }

        #endregion

        #region Properties

        #region Comparer

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CollectionComparer<TIndex> m_comparer;

        public CollectionComparer<TIndex> Comparer { [DebuggerStepThrough] get { return m_comparer; } }

        #endregion

        #region Dictionary

        /// <summary>
        /// Keyed by typeIndex &amp; Mask. A bucket is added on first use and stays in the
        /// dictionary after its items are removed.
        /// </summary>
        private readonly Dictionary<int, Collection<TIndex, TType, TContent>> m_dictionaryCollection;

        #endregion

        #region Mask

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_mask;

        public int Mask { [DebuggerStepThrough] get { return m_mask; } }

        #endregion

        #region Masks

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TypeMaskList m_masks;

        #endregion

        #region ChildMaskLevel

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_childMaskLevel;

        #endregion

        #region Count

        /// <summary>
        /// Recomputed on each call by summing the buckets, and this recurses through nested levels,
        /// so its cost grows with the number of buckets.
        /// </summary>
        public override int Count
        {
            [DebuggerStepThrough]
            get
            {
                int count = 0;
                foreach (var collection in m_dictionaryCollection.Values)
                    count += collection.Count;
                return count;
            }
        }

        #endregion

        #region Group

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly GroupInfo m_collectionGroup;

        private GroupInfo CollectionGroup
        {
            [DebuggerStepThrough]
            get { return m_collectionGroup; }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Creates the bucket on demand, so adding to a masked value never seen before cannot fail
        /// for lack of a bucket.
        /// </summary>
        void AddInternal(int collectionIndex, Item<TIndex, TType, TContent> item)
        {
            var curColl = GetOrCreateCollection(collectionIndex);
            curColl.Add(item);
        }

        Collection<TIndex, TType, TContent> GetOrCreateCollection(int collectionIndex)
        {
            Collection<TIndex, TType, TContent> collection;
            if (!TryGetCollection(collectionIndex, out collection))
            {
                collection = CreateCollection();
                m_dictionaryCollection.Add(collectionIndex, collection);
            }

            return collection;
        }

        /// <summary>
        /// An item index is not tied to a type, so this cannot pick one bucket and has to ask every
        /// bucket in turn, stopping at the first hit.
        /// </summary>
        internal override bool CheckIndexExists(TIndex index)
        {
            foreach (var curKvp in m_dictionaryCollection)
                if (curKvp.Value.CheckIndexExists(index))
                    return true;

            return false;
        }

        /// <summary>
        /// Removing from a bucket that was never created does nothing, so removing an unknown type
        /// index is silently ignored.
        /// </summary>
        void RemoveInternal(int collectionIndex, Item<TIndex, TType, TContent> item)
        {
            Collection<TIndex, TType, TContent> curColl;
            if (TryGetCollection(collectionIndex, out curColl))
                curColl.Remove(item);
        }

        internal override void Add(Item<TIndex, TType, TContent> item)
        {
            AddInternal(GetCollectionIndex(item.Type.Index), item);
        }

        internal override void Remove(Item<TIndex, TType, TContent> item)
        {
            RemoveInternal(GetCollectionIndex(item.Type.Index), item);
        }

        /// <summary>
        /// Both bucket keys are computed first, while item.Type still holds the old type, so the
        /// item is removed from the bucket it was actually filed under.
        /// </summary>
        internal override void ChangeTypeExtension(Item<TIndex, TType, TContent> item, TType newType)
        {
            int collectionIndex = GetCollectionIndex(item.Type.Index);
            int newCollectionIndex = GetCollectionIndex(newType.Index);
            Collection<TIndex, TType, TContent> curColl;
            // If the mask bits do not change, the item stays in its bucket and that bucket handles
            // the type change itself.
            if (collectionIndex == newCollectionIndex)
            {
                if (TryGetCollection(collectionIndex, out curColl))
                    curColl.ChangeTypeExtension(item, newType);
                return;
            }

            // Otherwise the item moves: it leaves the old bucket and joins the new one, and only
            // then is the new bucket told to apply newType.
            RemoveInternal(collectionIndex, item);
            AddInternal(newCollectionIndex, item);
            GetOrCreateCollection(newCollectionIndex).ChangeTypeExtension(item, newType);
        }

        #endregion

        #region Collection

        /// <summary>
        /// Tries the bucket of each requested type index in list order and returns the first match.
        /// The full typeIndexes list is passed down so nested levels can filter by their own masks.
        /// </summary>
        public override bool TryGetItem(TIndex index, IList<int> typeIndexes, out Item<TIndex, TType, TContent> item)
        {
            foreach (var curTypeIndex in typeIndexes)
            {
                Collection<TIndex, TType, TContent> curColl;
                if (TryGetCollection(GetCollectionIndex(curTypeIndex), out curColl)
                    && curColl.TryGetItem(index, typeIndexes, out item))
                    return true;
            }

            item = null;
            return false;
        }

        /// <summary>
        /// A filter mask of 0 means no filtering, and every item is returned through this
        /// collection's own enumerator.
        /// </summary>
        public override IEnumerable<Item<TIndex, TType, TContent>> GetItems(int filterMask)
        {
            if (filterMask == 0)
                return this;

            // Only the filter bits that fall under this level's mask select the bucket; the
            // remaining bits go down a level. For example, Mask 0x0F and filterMask 0x13 select
            // bucket 0x03 and pass 0x10 to it.
            int collectionIndex = filterMask & Mask;

            Collection<TIndex, TType, TContent> curColl;
            // A missing bucket yields an empty enumerable instead of null, so callers can always
            // iterate the result.
            return TryGetCollection(collectionIndex, out curColl) ? curColl.GetItems(filterMask & ~Mask) : NullEnumerable<Item<TIndex, TType, TContent>>.Instance;
        }

        #endregion

        #region GetChildCollectionToAdd

        /// <summary>
        /// Nests another mask level while masks remain past m_childMaskLevel, and otherwise ends
        /// the chain with a leaf from the static CreateCollection.
        /// </summary>
        Collection<TIndex, TType, TContent> CreateCollection()
        {
            return (m_childMaskLevel < m_masks.Count) ? new CollectionMask<TIndex, TType, TContent>(m_masks, m_childMaskLevel, CollectionGroup, Comparer) : CollectionMask<TIndex, TType, TContent>.CreateCollection(CollectionGroup, Comparer);
        }

        bool TryGetCollection(int collectionIndex, out Collection<TIndex, TType, TContent> collection)
        {
            return m_dictionaryCollection.TryGetValue(collectionIndex, out collection);
        }

        /// <summary>
        /// Clears the bits this level does not split on; with Mask 0x0F, type index 0x23 goes to
        /// bucket 0x03.
        /// </summary>
        int GetCollectionIndex(int typeIndex)
        {
            return typeIndex & Mask;
        }

        #endregion

        #region IENumerable

        /// <summary>
        /// Lazily yields bucket by bucket in dictionary order. Adding a bucket, for example through
        /// Add of a new masked value, while this runs makes the dictionary enumerator throw.
        /// </summary>
        public override IEnumerator<Item<TIndex, TType, TContent>> GetEnumerator()
        {
            foreach (var curColl in m_dictionaryCollection)
                foreach (var curItem in curColl.Value)
                    yield return curItem;
        }

        #endregion

        #region Debuger

        /// <summary>
        /// One debugger row per bucket. The key is hidden and the bucket is shown root-hidden, so
        /// its items appear directly under the row.
        /// </summary>
        internal class KeyValuePairs
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            readonly Collection<TIndex, TType, TContent> m_value;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            readonly int m_key;

            public KeyValuePairs(int key, Collection<TIndex, TType, TContent> value)
            {
                m_value = value;
                m_key = key;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Type { [DebuggerStepThrough]get { return m_key; } }

            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public Collection<TIndex, TType, TContent> Value { [DebuggerStepThrough]get { return m_value; } }
        }

        /// <summary>
        /// Builds a fresh array of rows from the dictionary each time the debugger reads Keys.
        /// </summary>
        sealed class DebugView
        {
            private readonly CollectionMask<TIndex, TType, TContent> m_dictionary;

            public DebugView(CollectionMask<TIndex, TType, TContent> dictionary)
            {
                m_dictionary = dictionary;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public KeyValuePairs[] Keys
            {
                get
                {
                    var curKeys = new KeyValuePairs[m_dictionary.m_dictionaryCollection.Count];
                    int i = 0;
                    foreach (var curKvp in m_dictionary.m_dictionaryCollection)
                    {
                        curKeys[i] = new KeyValuePairs(curKvp.Key, curKvp.Value);
                        i++;
                    }

                    return curKeys;
                }
            }
        }

        #endregion
    }
}
