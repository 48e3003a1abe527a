/*
 * Specialises the common PropertySetGenerator for model properties by fixing the item, property
 * and collection type arguments for one holder context. It always passes Base.NullContext.Value to
 * the base as the context. Its three explicit interface methods each return GetCommonObject(info),
 * so the object found for a TypeInfo is handed out under three views: the item-type setter, the
 * default setter and the context-enabled setter. Callers pick a view by using the generator
 * through the matching interface.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.Model;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.Default;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.GetHolderPropertyMethod;
using Quest.Schema.Common.Types.Properties.Common;

namespace Quest.Schema.Common.Types.Properties.Model
{
    public sealed class PropertySetGenerator<TDvsr, THolderContext>
        : Common.PropertySetGenerator
            <TDvsr, CommonMainType<TDvsr, THolderContext>,
            CommonItemType<TDvsr, ItemType<IProperty<THolderContext>, PropertyDeclarationCollection<IProperty<THolderContext>, THolderContext>>
                , ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, Base.NullContext>
                , IProperty<THolderContext>
                , PropertyDeclarationCollection<IProperty<THolderContext>, THolderContext>
                , Base.NullContext>
            , ItemType<IProperty<THolderContext>, PropertyDeclarationCollection<IProperty<THolderContext>, THolderContext>>
            , ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, Base.NullContext>
            , IProperty<THolderContext>
            , PropertyDeclarationCollection<IProperty<THolderContext>, THolderContext>
            , Base.NullContext>
            , IPropertyTypeSetGeneratorWithItemTypes<TDvsr, THolderContext>
            , IPropertyTypeSetGeneratorDefaultSetter<TDvsr>
            , IPropertySetGeneratorWithContextEnabled<TDvsr, THolderContext>
        where TDvsr : Divisor
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// Forwards capacity and Base.NullContext.Value to the base constructor.
        /// </summary>
        public PropertySetGenerator(int capacity, IList<TDvsr> divisors)
           : base(capacity, Base.NullContext.Value)
        {
        }

        /// <summary>
        /// Calls the base constructor that takes only the context.
        /// </summary>
        public PropertySetGenerator(IList<TDvsr> divisors)
          : base(Base.NullContext.Value)
        {
        }

        /// <summary>
        /// Whatever GetCommonObject returns must convert implicitly to
        /// IPropertyCommonMainTypeWithItemTypes&lt;TDvsr&gt;, and the compiler checks this.
        /// </summary>
        IPropertyCommonMainTypeWithItemTypes<TDvsr> IPropertyTypeSetGeneratorWithItemTypes<TDvsr, THolderContext>.GetMainTypeSetter(TypeInfo info)
        {
            return GetCommonObject(info);
        }

        /// <summary>
        /// Default-setter view of the same object returned for this TypeInfo.
        /// </summary>
        IPropertyCommonMainTypeDefaultSetter<TDvsr> IPropertyTypeSetGeneratorDefaultSetter<TDvsr>.GetMainTypeSetter(TypeInfo info)
        {
            return GetCommonObject(info);
        }

        /// <summary>
        /// Context-enabled view, whose THolderContext type argument ties the setter to the
        /// generator's holder context.
        /// </summary>
        IPropertyContextEnabledSetter<TDvsr, THolderContext> IPropertySetGeneratorWithContextEnabled<TDvsr, THolderContext>.GetSetter(TypeInfo info)
        {
            return GetCommonObject(info);
        }
    }
}
