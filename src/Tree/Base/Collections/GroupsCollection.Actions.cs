using System;
using System.Collections.Generic;

using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Tree.Base.Collections
{
    /// <summary>
    /// Добавление, удаление, поиск и изменение типа элементов коллекции групп.
    /// </summary>
    public partial class GroupsCollection<TIndex, TType, TContent>
    {
        #region - Internal methods -

        /// <summary>
        /// Добавляет элемент в коллекции его групп (группы, не поддерживаемые владельцем, уходят к предкам).
        /// </summary>
        /// <param name="item">Элемент.</param>
        internal void Add(Item<TIndex, TType, TContent> item)
        {
            // Each action gets its own copy of the type's group list.
            WorkWithGroups(new List<GroupInfo>(item.Type.TreeGroups), new ActionContext(ItemActionTypes.Add, item));
            // Runs after the groups are updated. SetParent only takes effect while the item has no
            // parent, so an already attached item keeps its parent.
            item.SetParent(OwnerItem);
        }

        /// <summary>
        /// Удаляет элемент из коллекций его групп.
        /// </summary>
        /// <param name="item">Элемент.</param>
        internal void Remove(Item<TIndex, TType, TContent> item)
        {
            WorkWithGroups(new List<GroupInfo>(item.Type.TreeGroups), new ActionContext(ItemActionTypes.Remove, item));
        }

        /// <summary>
        /// Проверяет наличие элемента с заданным индексом в группах заданного типа.
        /// </summary>
        /// <param name="index">Индекс.</param>
        /// <param name="objectType">Индекс типа элемента.</param>
        /// <returns>Признак наличия.</returns>
        internal bool CheckIndexExists(TIndex index, int objectType)
        {
            var context = new CheckIndexExistsActionContext(index);
            // The groups come from the object type in the owner's type set, not from an existing
            // item.
            WorkWithGroups(new List<GroupInfo>(OwnerItem.Type.Set.GetGroupsType(objectType).TreeGroups), context);
            return context.IsExists;
        }

        /// <summary>
        /// Переносит элемент в коллекции нового типа (расширения).
        /// </summary>
        /// <param name="item">Элемент.</param>
        /// <param name="newType">Новый тип.</param>
        internal void ChangeTypeExtension(Item<TIndex, TType, TContent> item, TType newType)
        {
            WorkWithGroups(new List<GroupInfo>(item.Type.TreeGroups), new ChangeTypeExtensionActionContext(item, newType));
        }

        #endregion

        #region - Private methods -

        /// <summary>
        /// Searches every group collection and stops at the first hit. The hit's RealItem is
        /// returned rather than the stored entry; for a plain Item these are the same object.
        /// </summary>
        private bool TryGetItem<T>(SearchMultiTypeLevel<T> searchLevel, Collection<TIndex, TType, TContent>.TryGetItemDelegate<T> tryGetItem,
            out Item<TIndex, TType, TContent> item)
            where T : IEquatable<T>
        {
            foreach (var collection in m_collections.Values)
            {
                if (tryGetItem(collection, searchLevel.Index, searchLevel.TypeIndexes, out item))
                {
                    item = item.RealItem;
                    return true;
                }
            }

            item = null;
            return false;
        }

        #endregion
    }
}
