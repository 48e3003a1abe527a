/*
 * Keeps an item's children in per-group collections, kept in a dictionary keyed by the group's
 * short index, and offers lookup, path search, filtering and enumeration over them. Path searches
 * resolve one search level here and then recurse into the found child's own children for the next
 * level. Add, remove, index-check and type-extension changes all pass through WorkWithGroups. It
 * handles the groups that the owner's type supports in this collection and forwards the remaining
 * groups up the parent chain. A group's collection is created lazily on the first add and is
 * dropped only by RemoveEmptyCollections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Tree.Search.MultiIndexes;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.Diagnostics;

namespace Quest.Schema.Common.Tree.Base.Collections
{
    /// <summary>
    /// Коллекция групп содержит коллекции дочерних элементов материального дерева.
    /// </summary>
    /// <typeparam name="TIndex">Тип индекса.</typeparam>
    /// <typeparam name="TType">Тип типа.</typeparam>
    /// <typeparam name="TContent">Тип содержимого.</typeparam>
    [DebuggerTypeProxy(typeof(GroupsCollection<,,>.DebugView))]
    public partial class GroupsCollection<TIndex, TType, TContent> : IEnumerable<Item<TIndex, TType, TContent>>, ITreeItemChildren<TIndex>
        where TIndex : IEquatable<TIndex>
        where TType : ITreeType
        where TContent : ItemContent<TIndex>
    {
        #region - Nested classes -

        /// <summary>
        /// Debugger proxy that shows the group dictionary as its key/value pairs instead of the raw
        /// collection fields.
        /// </summary>
        private sealed class DebugView
            : IDebugViewCollection
        {
            #region - Variables -

            /// <summary>
            /// Wraps the owner's dictionary of group collections so the debugger can list its
            /// entries as DebugItem rows.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly DebugViewCollection<Dictionary<short, Collection<TIndex, TType, TContent>>, KeyValuePair<short, Collection<TIndex, TType, TContent>>> m_coll;

            #endregion

            #region - Constructors -

            /// <summary>
            /// Reads the private dictionary directly, so the view reflects the live groups at the
            /// moment the debugger evaluates it.
            /// </summary>
            public DebugView(GroupsCollection<TIndex, TType, TContent> collection)
            {
                m_coll = new DebugViewCollection<Dictionary<short, Collection<TIndex, TType, TContent>>, KeyValuePair<short, Collection<TIndex, TType, TContent>>>(collection.m_collections);
            }

            #endregion

            #region - Properties -

            /// <summary>
            /// RootHidden makes the debugger show the pairs as direct children of the collection
            /// node.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public DebugItem[] Items { [DebuggerStepThrough] get { return m_coll.Items; } }

            #endregion
        }

        /// <summary>
        /// Действия работы с коллекцией элементов.
        /// </summary>
        protected enum ItemActionTypes
            : byte
        {
            /// <summary>
            /// Добавление.
            /// </summary>
            Add,

            /// <summary>
            /// Удаление.
            /// </summary>
            Remove,

            /// <summary>
            /// Проверка на наличие индекса.
            /// </summary>
            CheckIndexExists,

            /// <summary>
            /// Изменение типа расширения.
            /// </summary>
            ChangeTypeExtension,

            /// <summary>
            /// Изменение имени.
            /// </summary>
            ChangeName,

            /// <summary>
            /// Изменение порядкового индекса.
            /// </summary>
            ChangeOrderIndex
        }

        /// <summary>
        /// Контекст действия.
        /// </summary>
        protected class ActionContext
        {
            #region - Variables -

            /// <summary>
            /// The action kind that WorkWithGroups uses to choose which internal handler runs for
            /// each group.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly ItemActionTypes m_actionType;

            /// <summary>
            /// Stays null when the protected constructor is used, as it is for the index-existence
            /// check, which has no item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly Item<TIndex, TType, TContent> m_item;

            #endregion

            #region - Constructors -

            /// <summary>
            /// Конструктор.
            /// </summary>
            /// <param name="actionType">Тип действия.</param>
            protected ActionContext(ItemActionTypes actionType)
            {
                // Only the action type is set here, so Item returns null for contexts built this
                // way.
                m_actionType = actionType;
            }

            /// <summary>
            /// Конструктор.
            /// </summary>
            /// <param name="actionType">Тип действия.</param>
            /// <param name="item">Элемент коллекции.</param>
            public ActionContext(ItemActionTypes actionType, Item<TIndex, TType, TContent> item)
            {
                // Every action that targets an item must carry one, so a null item fails here
                // instead of inside a group handler.
                if (ReferenceEquals(item, null)) throw new ArgumentNullException("item");

                m_item = item;
                m_actionType = actionType;
            }

            #endregion

            #region - Properties -

            /// <summary>
            /// Тип действия.
            /// </summary>
            public ItemActionTypes ActionType { [DebuggerStepThrough] get { return m_actionType; } }

            /// <summary>
            /// The item being added, removed or retyped, and null for contexts that carry only an
            /// index.
            /// </summary>
            public Item<TIndex, TType, TContent> Item { [DebuggerStepThrough] get { return m_item; } }

            #endregion
        }

        /// <summary>
        /// Контекст проверки наличия индекса в коллекции.
        /// </summary>
        protected sealed class CheckIndexExistsActionContext
            : ActionContext
        {
            #region - Variables -

            /// <summary>
            /// Result flag that CheckIndexExistsInternal sets while the action walks the groups and
            /// ancestors, and that the caller reads after WorkWithGroups returns.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private bool m_isExists;

            /// <summary>
            /// The index to look for in each supported group's collection.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly TIndex m_index;

            #endregion

            #region - Constructors -

            /// <summary>
            /// Создаёт новый контекст.
            /// </summary>
            /// <param name="index">Индекс.</param>
            public CheckIndexExistsActionContext(TIndex index)
                : base(ItemActionTypes.CheckIndexExists)
            {
                // IsExists starts as false and becomes true only after a handler finds the index.
                m_index = index;
            }

            #endregion

            #region - Properties -

            /// <summary>
            /// Index that is passed to Collection.CheckIndexExists for each group the check
            /// reaches.
            /// </summary>
            public TIndex Index { [DebuggerStepThrough] get { return m_index; } }

            /// <summary>
            /// Writable so that handlers at different tree levels can share one result through the
            /// same context object.
            /// </summary>
            public bool IsExists { [DebuggerStepThrough] get { return m_isExists; } [DebuggerStepThrough] set { m_isExists = value; } }

            #endregion
        }

        /// <summary>
        /// Контекст изменения типа расширения элемента коллекции.
        /// </summary>
        protected sealed class ChangeTypeExtensionActionContext
            : ActionContext
        {
            #region - Variables -

            /// <summary>
            /// The type the item is switched to in each group collection that holds it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly TType m_newType;

            #endregion

            #region - Constructors -

            /// <summary>
            /// Создаёт новый контекст.
            /// </summary>
            /// <param name="item">Элемент.</param>
            /// <param name="newType">Новый тип.</param>
            public ChangeTypeExtensionActionContext(Item<TIndex, TType, TContent> item, TType newType)
                : base(ItemActionTypes.ChangeTypeExtension, item)
            {
                // The item is checked for null by the base constructor before the new type is
                // stored.
                m_newType = newType;
            }

            #endregion

            #region - Properties -

            /// <summary>
            /// Type that is passed with the item to Collection.ChangeTypeExtension.
            /// </summary>
            public TType NewType { [DebuggerStepThrough] get { return m_newType; } }

            #endregion
        }

        /// <summary>
        /// Делегат действия с коллекцией элементов.
        /// </summary>
        /// <param name="group">Поддерживамая группа.</param>
        /// <param name="actionContext">Контекст действия.</param>
        private delegate void ItemAction(SupportedGroup group, ActionContext actionContext);

        #endregion

        #region - Variables -

        /// <summary>
        /// Item that owns these children, and null only for the shared Empty instance.
        /// </summary>
        private readonly Item<TIndex, TType, TContent> m_ownerItem;

        /// <summary>
        /// Comparer that is passed to every group collection created by GetOrCreateGroupCollection,
        /// so all groups order and match indexes the same way.
        /// </summary>
        private readonly CollectionComparer<TIndex> m_comparer;

        /// <summary>
        /// One collection per group index. A key exists only after a first add to that group, or
        /// until RemoveEmptyCollections drops it.
        /// </summary>
        private readonly Dictionary<short, Collection<TIndex, TType, TContent>> m_collections;

        /// <summary>
        /// Shared placeholder made by the private constructor. It has no owner and no comparer, and
        /// IsEmpty is true for it.
        /// </summary>
        public static GroupsCollection<TIndex, TType, TContent> Empty = new GroupsCollection<TIndex, TType, TContent>();

        #endregion

        #region - Properties -

        /// <summary>
        /// Владелец коллекции.
        /// </summary>
        public Item<TIndex, TType, TContent> OwnerItem { [DebuggerStepThrough] get { return m_ownerItem; } }

        /// <summary>
        /// Количество коллекций.
        /// </summary>
        public int Count { [DebuggerStepThrough] get { return m_collections.Count; } }

        /// <summary>
        /// Компаратор коллекции.
        /// </summary>
        [NotNull]
        public CollectionComparer<TIndex> Comparer { get { return m_comparer; } }

        /// <summary>
        /// Пустая коллекция.
        /// </summary>
        public bool IsEmpty { [DebuggerStepThrough] get { return ReferenceEquals(m_ownerItem, null); } }

        /// <summary>
        /// Группы коллекций.
        /// </summary>
        internal ICollection<short> CollectionGroups { [DebuggerStepThrough] get { return m_collections.Keys; } }

        #endregion

        #region - Constructors -

        /// <summary>
        /// Создаёт новый экземпляр коллекции.
        /// </summary>
        private GroupsCollection()
        {
            // Both constructors start with an empty dictionary, so lookups on a collection with no
            // groups yet return empty results instead of failing.
            m_collections = new Dictionary<short, Collection<TIndex, TType, TContent>>();
        }

        /// <summary>
        /// Создаёт новый экземпляр коллекции.
        /// </summary>
        /// <param name="ownerItem">Владелец коллекции.</param>
        /// <param name="comparer">Компаратор.</param>
        /// <exception cref="ArgumentNullException">В параметре <paramref name="ownerItem"/> передана пустая ссылка.</exception>
        /// <exception cref="ArgumentNullException">В параметре <paramref name="comparer"/> передана пустая ссылка.</exception>
        internal GroupsCollection(Item<TIndex, TType, TContent> ownerItem, CollectionComparer<TIndex> comparer)
            : this()
        {
            // The owner is required because WorkWithGroups reads its type's supported groups and
            // its parent.
            if (ReferenceEquals(ownerItem, null)) throw new ArgumentNullException("ownerItem");
            if (ReferenceEquals(comparer, null)) throw new ArgumentNullException("comparer");

            // The owner becomes the parent of every item added through AddInternal on this
            // instance.
            m_ownerItem = ownerItem;
            m_comparer = comparer;
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Запрашивает возможность поиска элемента по заданному пути.
        /// </summary>
        /// <param name="level">Уровень поиска.</param>
        /// <returns>Найденный элемент, но если он не найден, то <b>null</b>.</returns>
        [CanBeNull]
        public Item<TIndex, TType, TContent> FindItem(SearchLevel<TIndex> level)
        {
            // Resolves a single level in this collection only, without descending into children.
            Item<TIndex, TType, TContent> result;
            return TryGetItem(level, out result) ? result : null;
        }

        /// <summary>
        /// Starts a path search at the first level of the path.
        /// </summary>
        [CanBeNull]
        public Item<TIndex, TType, TContent> FindItem(SearchLevels<TIndex> levels)
        {
            return FindItem(levels, 0);
        }

        /// <summary>
        /// Resolves levels[searchLevelNum] here and then hands the next level to the found child's
        /// children, so each tree depth uses one level.
        /// </summary>
        [CanBeNull]
        public Item<TIndex, TType, TContent> FindItem(SearchLevels<TIndex> levels, int searchLevelNum)
        {
            Item<TIndex, TType, TContent> result;
            // The indexer is read before any check, so searchLevelNum must be a valid position in
            // levels.
            var l = levels[searchLevelNum];
            if (!TryGetItem(l, out result)) return null;

            // Example: with 3 levels and a start of 0, level 0 is found here, level 1 in its
            // children and level 2 in theirs, and that last item is returned. A miss at any depth
            // returns null.
            return searchLevelNum < levels.Count - 1 ? result.Children.FindItem(levels, searchLevelNum + 1) : result;
        }

        /// <summary>
        /// Запрашивает возможность поиска элемента по заданному пути.
        /// </summary>
        /// <param name="levels">Уровни поиска.</param>
        /// <returns>Найденный элемент, но если он не найден, то <b>null</b>.</returns>
        [CanBeNull]
        public Item<TIndex, TType, TContent> FindItem(SearchMultiTypeLevels<TIndex> levels)
        {
            // Same as the SearchLevels path search, but each level may match across several types.
            return FindItem(levels, 0);
        }

        /// <summary>
        /// Запрашивает возможность поиска элемента по заданному пути.
        /// </summary>
        /// <param name="levels">Уровни поиска.</param>
        /// <param name="searchLevelNum">Номер текущего уровня поиска с которого необходимо начинать поиск.</param>
        /// <returns>Найденный элемент, но если он не найден, то <b>null</b>.</returns>
        [CanBeNull]
        public Item<TIndex, TType, TContent> FindItem(SearchMultiTypeLevels<TIndex> levels, int searchLevelNum)
        {
            // Recursion follows the same rule as the SearchLevels overload: one level per depth,
            // and null as soon as a level is not found.
            Item<TIndex, TType, TContent> result;
            var l = levels[searchLevelNum];
            if (!TryGetItem(l, out result)) return null;

            // Only the last level returns an item itself. Earlier levels only choose which child's
            // children to search next.
            return searchLevelNum < levels.Count - 1 ? result.Children.FindItem(levels, searchLevelNum + 1) : result;
        }

        /// <summary>
        /// Запрашивает возможность поиска элемента по заданному пути.
        /// </summary>
        /// <param name="levels">Уровень поиска.</param>
        /// <returns>Найденный элемент, но если он не найден, то <b>null</b>.</returns>
        [CanBeNull]
        public Item<TIndex, TType, TContent> FindItem(SearchMultiTypeLevels<MultiIndex<TIndex>> levels)
        {
            // Path search whose levels carry multi-part indexes, starting at the first level.
            return FindItem(levels, 0);
        }

        /// <summary>
        /// Запрашивает возможность поиска элемента по заданному пути.
        /// </summary>
        /// <param name="levels">Уровни поиска.</param>
        /// <param name="searchLevelNum">Номер текущего уровня поиска с которого необходимо начинать поиск.</param>
        /// <returns>Найденный элемент, но если он не найден, то <b>null</b>.</returns>
        [CanBeNull]
        public Item<TIndex, TType, TContent> FindItem(SearchMultiTypeLevels<MultiIndex<TIndex>> levels, int searchLevelNum)
        {
            // Each step uses the MultiIndex TryGetItem overload, so every level matches one child
            // here.
            Item<TIndex, TType, TContent> result;
            var l = levels[searchLevelNum];
            if (!TryGetItem(l, out result)) return null;

            return searchLevelNum < levels.Count - 1 ? result.Children.FindItem(levels, searchLevelNum + 1) : result;
        }

        /// <summary>
        /// Passes Collection.TryGetItemMethod as the per-group lookup, so the general TryGetItem
        /// can apply it to each group collection.
        /// </summary>
        public bool TryGetItem(SearchMultiTypeLevel<MultiIndex<TIndex>> searchLevel, out Item<TIndex, TType, TContent> item)
        {
            return TryGetItem(searchLevel, Collection<TIndex, TType, TContent>.TryGetItemMethod, out item);
        }

        /// <summary>
        /// Same per-group lookup method as the MultiIndex overload, used for plain-index multi-type
        /// levels.
        /// </summary>
        public bool TryGetItem(SearchMultiTypeLevel<TIndex> searchLevel, out Item<TIndex, TType, TContent> item)
        {
            return TryGetItem(searchLevel, Collection<TIndex, TType, TContent>.TryGetItemMethod, out item);
        }

        /// <summary>
        /// Shortcut that looks up the group by its Index.
        /// </summary>
        [NotNull]
        public Collection<TIndex, TType, TContent> GetGroupCollection(GroupInfo group)
        {
            return GetGroupCollection(group.Index);
        }

        /// <summary>
        /// Возвращает коллекцию по индексу группы.
        /// </summary>
        /// <param name="groupIndex">Индекс группы.</param>
        /// <returns>Коллекция этой группы, но если она не найдена, то пустая коллекция.</returns>
        [NotNull]
        public Collection<TIndex, TType, TContent> GetGroupCollection(short groupIndex)
        {
            // A missing group returns the shared CollectionNull instance, so callers can read the
            // result without a null check.
            Collection<TIndex, TType, TContent> collection;
            return m_collections.TryGetValue(groupIndex, out collection) ? collection : CollectionNull<TIndex, TType, TContent>.Instance;
        }

        /// <summary>
        /// Возвращает элементы по совокупности групп, типов и подтипов.
        /// </summary>
        /// <param name="index">Индекс.</param>
        /// <returns>Элементы.</returns>
        [NotNull]
        public IEnumerable<Item<TIndex, TType, TContent>> GetItems(ItemsIndex index)
        {
            // Iterator: nothing is looked up until enumeration starts, and the dictionary state at
            // that time decides the result.
            Collection<TIndex, TType, TContent> collection;
            // An unknown group yields an empty sequence instead of failing.
            if (!m_collections.TryGetValue(index.Group, out collection)) yield break;

            // A group-only index passes the shared empty list instead of the index's type indexes.
            IList<int> typeIndexes = index.IsOnlyGroup ? NullList<int>.Instance : index.TypeIndexes;
            var yieldItems = collection.GetItems(typeIndexes);
            // With sub-indexes, the matched items are not returned. Only their descendants are
            // returned, each found by a recursive GetItems on that item's children.
            if (index.HasSubItemIndexes)
            {
                foreach (var i in yieldItems)
                {
                    // For each matched item, every sub-index is applied in order, so results are
                    // grouped first by item and then by sub-index.
                    foreach (var sub in index.SubItemIndexes)
                    {
                        foreach (var yi in i.Children.GetItems(sub))
                        {
                            yield return yi;
                        }
                    }
                }
            }
            else
            {
                // Without sub-indexes, the group's matching items are passed through unchanged.
                foreach (var i in yieldItems)
                {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// Возвращает элементы по заданному признаку фильтра.
        /// </summary>
        /// <param name="groupIndex">Индекс группы.</param>
        /// <param name="filterMask">Маска фильтра.</param>
        /// <returns>Элементы.</returns>
        [NotNull]
        public IEnumerable<Item<TIndex, TType, TContent>> GetItems(Int16 groupIndex, Int32 filterMask)
        {
            // Not an iterator: the group is looked up at call time, and a missing group returns
            // the shared empty enumerable.
            Collection<TIndex, TType, TContent> collection;
            return m_collections.TryGetValue(groupIndex, out collection)
                ? collection.GetItems(filterMask)
                : NullEnumerable<Item<TIndex, TType, TContent>>.Instance;
        }

        /// <summary>
        /// Возвращает элементы по заданному признаку фильтра.
        /// Перебираются все доступные группы.
        /// </summary>
        /// <param name="filterMask">Маска фильтра.</param>
        /// <returns>Элементы.</returns>
        [NotNull]
        public IEnumerable<Item<TIndex, TType, TContent>> GetItems(Int32 filterMask)
        {
            // Visits groups in dictionary order and takes from each group's collection the items
            // matching the mask.
            foreach (var collection in m_collections.Values)
            {
                foreach (var item in collection.GetItems(filterMask))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Возвращает элементы по заданным признакам фильтра.
        /// Перебираются все доступные группы.
        /// </summary>
        /// <param name="filterMasks">Маски фильтров.</param>
        /// <returns>Элементы.</returns>
        [NotNull]
        public IEnumerable<Item<TIndex, TType, TContent>> GetItems(params int[] filterMasks)
        {
            // Same traversal as the single-mask overload, with the whole mask array handed to each
            // group collection.
            foreach (var collection in m_collections.Values)
            {
                foreach (var item in collection.GetItems(filterMasks))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Возвращает все элементы, у которых родителем является родитель коллекции.
        /// </summary>
        /// <returns>Элементы.</returns>
        [NotNull]
        public IEnumerable<Item<TIndex, TType, TContent>> GetRealChildrenItems()
        {
            // Walks every group but keeps only items whose Parent is this owner.
            foreach (var coll in m_collections)
            {
                foreach (var item in coll.Value)
                {
                    // The check compares references, so an item held here whose parent is a
                    // different instance is skipped.
                    if (ReferenceEquals(item.Parent, m_ownerItem)) yield return item;
                }
            }
        }

        #endregion

        #region - Implementation of IEnumerable -

        /// <summary>
        /// Flattens all groups into one sequence in dictionary order. The dictionary must not
        /// change while this runs, or the enumerator throws.
        /// </summary>
        public IEnumerator<Item<TIndex, TType, TContent>> GetEnumerator()
        {
            foreach (var collection in m_collections)
            {
                foreach (var element in collection.Value)
                {
                    yield return element;
                }
            }
        }

        #endregion

        #region - Implementation of IEnumerable -

        /// <summary>
        /// The non-generic form reuses the generic iterator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region - Protected methods -

        /// <summary>
        /// Осуществляет проверку наличия заданных элементов коллекции.
        /// </summary>
        /// <param name="index">Индекс.</param>
        /// <returns>Признак наличия элементов.</returns>
        public bool HasSpecifiedItems(ItemsIndex index)
        {
            // A group-only check compares the group collection's Count with zero, and an absent
            // group gives the shared null collection. Otherwise one MoveNext on the lazy GetItems
            // stops at the first match instead of enumerating everything.
            return index.IsOnlyGroup ? GetGroupCollection(index.Group).Count != 0 : GetItems(index).GetEnumerator().MoveNext();
        }

        /// <summary>
        /// Выполняет действия над группами с поданным контекстом.
        /// </summary>
        /// <param name="groups">Группы.</param>
        /// <param name="actionContext">Контекст действия.</param>
        /// <exception cref="ArgumentNullException">В параметре <paramref name="groups"/> передана пустая ссылка.</exception>
        protected virtual void WorkWithGroups(List<GroupInfo> groups, ActionContext actionContext)
        {
            // Dispatches the action to each listed group that the owner's type supports, and
            // passes the rest up to the parent.
            if (ReferenceEquals(groups, null)) throw new ArgumentNullException("groups");

            // The handler is chosen once and then reused for every group handled at this level.
            ItemAction itemActionDelegate;
            switch (actionContext.ActionType)
            {
                case ItemActionTypes.Add:
                    itemActionDelegate = AddInternal;
                    break;
                case ItemActionTypes.Remove:
                    itemActionDelegate = RemoveInternal;
                    break;
                case ItemActionTypes.CheckIndexExists:
                    itemActionDelegate = CheckIndexExistsInternal;
                    break;
                case ItemActionTypes.ChangeTypeExtension:
                    itemActionDelegate = ChangeTypeExtensionInternal;
                    break;
                default:
                    // ChangeName and ChangeOrderIndex have no handler here, so they end in this
                    // exception.
                    throw new Exception("Not implemented work group action!");
            }

            // Map from group info to the SupportedGroup that the handler needs, and it decides
            // which groups this level handles.
            var typeSupportedGroups = OwnerItem.Type.SupportedGroups;
            // The index advances only when nothing is removed. After RemoveAt the next group has
            // moved into position i.
            for (int i = 0; i < groups.Count; /*Nothing*/)
            {
                var g = groups[i];
                SupportedGroup sg;
                if (typeSupportedGroups.TryGetValue(g, out sg))
                {
                    itemActionDelegate(sg, actionContext);
                    // The caller's list is changed in place, so handled groups are gone from it
                    // when the call returns. Example: with [A, B] and only B supported, A is
                    // skipped, B is handled, and [A] is left.
                    groups.RemoveAt(i);
                }
                else
                    ++i;
            }

            // Groups the owner's type does not support are handed to the parent level with the
            // same context object.
            if (groups.Count != 0)
            {
                // A root owner with groups still unhandled means no level in the chain supports
                // them, and an exception is thrown.
                if (ReferenceEquals(OwnerItem.Parent, null)) throw new Exception("Detected not supported child group!");

                // The same list and context continue upward, so an index-check result found by an
                // ancestor reaches the original caller.
                OwnerItem.Parent.Children.WorkWithGroups(groups, actionContext);
            }
        }

        /// <summary>
        /// Returns the group's collection and creates and registers it on first use. Only
        /// AddInternal needs to create one.
        /// </summary>
        private Collection<TIndex, TType, TContent> GetOrCreateGroupCollection(SupportedGroup group)
        {
            Collection<TIndex, TType, TContent> collection;
            if (!m_collections.TryGetValue(group.Group.Index, out collection))
            {
                // A group with no type-index masks gets the collection from the static factory,
                // and otherwise a mask collection is built from the group's masks.
                collection = group.TypeIndexMasks.Count == 0
                    ? CollectionMask<TIndex, TType, TContent>.CreateCollection(group.Group, m_comparer)
                    : new CollectionMask<TIndex, TType, TContent>(group.TypeIndexMasks, 0, group.Group, m_comparer);

                // Registered under the group's own index, which is the same key that lookups use.
                m_collections.Add(group.Group.Index, collection);
            }


            return collection;
        }

        /// <summary>
        /// Add handler: ensures that the group's collection exists, stores the item and takes
        /// ownership of it.
        /// </summary>
        private void AddInternal(SupportedGroup group, ActionContext actionContext)
        {
            var collection = GetOrCreateGroupCollection(group);
            // The item is stored first and its parent is set afterwards, so if Add throws the
            // parent is not changed.
            collection.Add(actionContext.Item);
            // The parent is this level's owner, which may be an ancestor of the collection where
            // the action started if the group was forwarded.
            actionContext.Item.SetParent(OwnerItem);
        }

        /// <summary>
        /// Remove handler: a group that was never created is ignored, and the item's parent link is
        /// not touched.
        /// </summary>
        private void RemoveInternal(SupportedGroup group, ActionContext actionContext)
        {
            Collection<TIndex, TType, TContent> collection;
            // The empty collection is kept after the last removal until RemoveEmptyCollections
            // runs.
            if (m_collections.TryGetValue(group.Group.Index, out collection))
                collection.Remove(actionContext.Item);
        }

        /// <summary>
        /// Index-check handler that stores its result in the shared context instead of returning
        /// it.
        /// </summary>
        private void CheckIndexExistsInternal(SupportedGroup group, ActionContext actionContext)
        {
            // The cast requires that a CheckIndexExists action carry a
            // CheckIndexExistsActionContext.
            var context = (CheckIndexExistsActionContext)actionContext;

            Collection<TIndex, TType, TContent> collection;
            // Once one group reports the index, later groups and ancestors skip their lookups.
            if (!context.IsExists && m_collections.TryGetValue(group.Group.Index, out collection))
                context.IsExists |= collection.CheckIndexExists(context.Index);
        }

        /// <summary>
        /// Type-change handler: passes the item and the new type to the group's collection.
        /// </summary>
        private void ChangeTypeExtensionInternal(SupportedGroup group, ActionContext actionContext)
        {
            var context = (ChangeTypeExtensionActionContext)actionContext;

            Collection<TIndex, TType, TContent> collection;
            // A group with no collection at this level is ignored without error.
            if (m_collections.TryGetValue(group.Group.Index, out collection))
                collection.ChangeTypeExtension(context.Item, context.NewType);
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// Удаление пустых коллекций.
        /// </summary>
        internal void RemoveEmptyCollections()
        {
            // Keys are collected first because removing from a Dictionary while it is enumerated
            // throws InvalidOperationException.
            var delGroups = new List<short>();
            foreach (var i in m_collections)
            {
                if (i.Value.Count == 0) delGroups.Add(i.Key);
            }

            // Deletes the keys in a second pass, after enumeration has finished.
            foreach (var key in delGroups)
            {
                m_collections.Remove(key);
            }
        }

        #endregion

        #region - Explicit implementation of ITreeItemChildren<TIndex> -

        /// <summary>
        /// The explicit interface members pass calls on to the typed methods. Item results are
        /// returned as ITreeItem.
        /// </summary>
        ITreeItem<TIndex> ITreeItemChildren<TIndex>.FindItem(SearchLevel<TIndex> level)
        {
            return FindItem(level);
        }

        ITreeItem<TIndex> ITreeItemChildren<TIndex>.FindItem(SearchLevels<TIndex> levels)
        {
            return FindItem(levels);
        }

        ITreeItem<TIndex> ITreeItemChildren<TIndex>.FindItem(SearchLevels<TIndex> levels, int searchLevelNum)
        {
            return FindItem(levels, searchLevelNum);
        }

        ITreeItem<TIndex> ITreeItemChildren<TIndex>.FindItem(SearchMultiTypeLevels<TIndex> levels)
        {
            return FindItem(levels);
        }

        ITreeItem<TIndex> ITreeItemChildren<TIndex>.FindItem(SearchMultiTypeLevels<TIndex> levels, int searchLevelNum)
        {
            return FindItem(levels, searchLevelNum);
        }

        ITreeItem<TIndex> ITreeItemChildren<TIndex>.FindItem(SearchMultiTypeLevels<MultiIndex<TIndex>> levels)
        {
            return FindItem(levels);
        }

        ITreeItem<TIndex> ITreeItemChildren<TIndex>.FindItem(SearchMultiTypeLevels<MultiIndex<TIndex>> levels, int searchLevelNum)
        {
            return FindItem(levels, searchLevelNum);
        }


        /// <summary>
        /// An out parameter cannot be converted implicitly, so the typed result goes through a
        /// local before it is assigned.
        /// </summary>
        bool ITreeItemChildren<TIndex>.TryGetItem(SearchLevel<TIndex> searchLevel, out ITreeItem<TIndex> item)
        {
            Item<TIndex, TType, TContent> i;
            var result = TryGetItem(searchLevel, out i);
            item = i;

            return result;
        }

        bool ITreeItemChildren<TIndex>.TryGetItem(SearchMultiTypeLevel<MultiIndex<TIndex>> searchLevel, out ITreeItem<TIndex> item)
        {
            Item<TIndex, TType, TContent> i;
            var result = TryGetItem(searchLevel, out i);
            item = i;

            return result;
        }

        bool ITreeItemChildren<TIndex>.TryGetItem(SearchMultiTypeLevel<TIndex> searchLevel, out ITreeItem<TIndex> item)
        {
            Item<TIndex, TType, TContent> i;
            var result = TryGetItem(searchLevel, out i);
            item = i;

            return result;
        }

        /// <summary>
        /// IEnumerable of items converts to IEnumerable of ITreeItem through covariance, so the
        /// typed sequence is returned without copying.
        /// </summary>
        IEnumerable<ITreeItem<TIndex>> ITreeItemChildren<TIndex>.GetItems(ItemsIndex itemsIndex)
        {
            return GetItems(itemsIndex);
        }

        IEnumerable<ITreeItem<TIndex>> ITreeItemChildren<TIndex>.GetItems(int filterMask)
        {
            return GetItems(filterMask);
        }

        IEnumerable<ITreeItem<TIndex>> ITreeItemChildren<TIndex>.GetItems(params int[] filterMasks)
        {
            return GetItems(filterMasks);
        }

        IEnumerable<ITreeItem<TIndex>> ITreeItemChildren<TIndex>.GetRealChildrenItems()
        {
            return GetRealChildrenItems();
        }

        #endregion
    }
}
