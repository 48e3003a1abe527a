/*
 * Adapts a typed property set into an int-indexed set of SavingActionPreHandlingStrategy objects.
 * Each lookup asks the wrapped set for the item type at that index and wraps that item type's
 * HandlingStrategy in a new strategy object. Nothing is cached, and there is no default object.
 */
using System;
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.Common.ObjectProperties.Collection.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types
{
    internal sealed class ConverterTypedSet<TDvsr, THolderContext, TConvertContext> : ISet<int, SavingActionPreHandlingStrategy<TConvertContext>> where THolderContext : PropertyHolderContextBase
    {
        private readonly PropertySet<Concrete.ItemType<THolderContext, TConvertContext>, IProperty<THolderContext, TConvertContext>, PropertyDeclarationCollection<IProperty<THolderContext, TConvertContext>, THolderContext>> m_set;

        public ConverterTypedSet(PropertySet<Concrete.ItemType<THolderContext, TConvertContext>, IProperty<THolderContext, TConvertContext>, PropertyDeclarationCollection<IProperty<THolderContext, TConvertContext>, THolderContext>> set)
        {
            // The wrapped set is required, because every lookup goes through it.
            if (ReferenceEquals(set,null))
            {
                throw new ArgumentNullException("set");
            }
            m_set = set;
        }
        /// <summary>
        /// There is no fallback strategy, so callers always get null from this method.
        /// </summary>
        public SavingActionPreHandlingStrategy<TConvertContext> GetDefaultObject()
        {
            return null;
        }
        public SavingActionPreHandlingStrategy<TConvertContext> GetObject(int index)
        {
            // GetItemType can return null for an index it does not know; that null is passed on to
            // the caller instead of throwing.
            Concrete.ItemType<THolderContext, TConvertContext> itemType = m_set.GetItemType(index);
            if (ReferenceEquals(itemType, null))
            {
                return null;
            }
            return new SavingActionPreHandlingStrategy<TConvertContext>(itemType.HandlingStrategy);
        }
        public bool TryGetObject(int index, out SavingActionPreHandlingStrategy<TConvertContext> value)
        {
            Concrete.ItemType<THolderContext, TConvertContext> itemType;
            // Each successful call builds a new wrapper, so two lookups of the same index return
            // different instances that share one HandlingStrategy.
            if (m_set.TryGetItemType(index, out itemType))
            {
                value = new SavingActionPreHandlingStrategy<TConvertContext>(itemType.HandlingStrategy);
                return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Only whether the index exists matters here, so the item type that comes back is thrown
        /// away.
        /// </summary>
        public bool Contains(int index)
        {
            Concrete.ItemType<THolderContext, TConvertContext> itemType;
            return m_set.TryGetItemType(index, out itemType);
        }
    }
}
