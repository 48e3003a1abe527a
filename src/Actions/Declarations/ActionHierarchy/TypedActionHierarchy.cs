using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Schema.Common.Actions.Declarations.ActionHierarchy.Concrete;
using Quest.Shared;
using Quest.Schema.Common.Tree;
using Quest.Schema.Common.Actions.Declarations.ActionHierarchy;
using Quest.Shared.Processing;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Messaging;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Actions.Declarations.ActionHierarchy
{
    /// <summary>
    /// Задает использование иерархии действий для типов. Является набором типов, содержащий все необходимые
    /// описания для для использования иерархии дейтсвий.
    /// </summary>
    public sealed class TypedActionHierarchy<TDvsr, TCommonContent> : TypeSet<MainType<ItemType, IMainType>, ItemType, IMainType>, ISet<int, IHierarchyDescriptor>
    {
        /// <summary>
        /// Неиспользуется, для соответствия <see cref="ISet"/>.
        /// </summary>
        /// <returns>Возвращает null для любого запроса.</returns>
        IHierarchyDescriptor ISet<int, IHierarchyDescriptor>.GetDefaultObject()
        {
            // Always null, so there is no default descriptor.
            return null;
        }
        /// <summary>
        /// Возвращает дескриптор иерархии по его коду.
        /// </summary>
        /// <param name="typeIndex">Код, идентифицирующий дескриптор иерархии.</param>
        /// <returns>Возвращает дескриптор иерархии для указанного кода.</returns>
        IHierarchyDescriptor ISet<int, IHierarchyDescriptor>.GetObject(int typeIndex)
        {
            // The main type is found from the strong-type bits of the code alone, and the item
            // type from the full code. Unlike TryGetObject, this path does not test for presence
            // before indexing.
            return this.GetObject(typeIndex & SearchLevels.StrongTypeMask).ItemTypes[typeIndex];
        }
        /// <summary>
        /// Пытается получить дескриптор иерархии по его коду.
        /// </summary>
        /// <param name="index">Код, идентифицирующий дескриптор иерархии.</param>
        /// <param name="value">Полученный дескриптор иерархии (или null, если выполнить запрос не удалось).</param>
        /// <returns>Если true, метод выполняется корректно, если false, метод выполняется с ошибкой.</returns>
        bool ISet<int, IHierarchyDescriptor>.TryGetObject(int index, out IHierarchyDescriptor value)
        {
            ItemType _itemType;
            // The out value is assigned on both branches and is null whenever false is returned.
            if (this.TryGetItemType(index, out _itemType))
            {
                value = _itemType;
                return true;
            }
            else
            {
                value = null;
                return false;
            }
        }
        /// <summary>
        /// Неиспользуется.
        /// Проверка наличия объекта по коду.
        /// </summary>
        /// <param name="index">Код, идентифицирующий объект.</param>
        /// <returns>Если true, объект с указанным кодом существует.</returns>
        bool ISet<int, IHierarchyDescriptor>.Contains(int index)
        {
            IHierarchyDescriptor _value;
            // Contains goes through TryGetObject, so both agree on which codes exist.
            return ((ISet<int, IHierarchyDescriptor>)this).TryGetObject(index, out _value);
        }
    }
}
