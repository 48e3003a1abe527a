/*
 * Builds typed property sets for the action converter on top of PropertySetGenerator, with
 * NullContext as the generator context. It also exposes the same per-type objects through several
 * narrower interfaces. Both explicit GetSetter members return the object GetCommonObject yields
 * for a TypeInfo, so a caller filling convert-method setters and one filling item-type
 * pre-handling strategies work on one shared object per type. GetSet(divisor) builds the base
 * PropertySet and wraps it in a ConverterTypedSet, so consumers only see an ISet keyed by int that
 * yields SavingActionPreHandlingStrategy values.
 */
#region using decl

using System.Collections.Generic;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Common;
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Properties.Common;

#endregion

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types
{
    public class ConverterTypedSetGenerator<TDvsr, THolderContext, TConvertContext> :
    PropertySetGenerator
    <
        TDvsr, 
        CommonMainType<TDvsr, THolderContext, TConvertContext>, 
        CommonItemType<TDvsr, THolderContext, TConvertContext>,
        Concrete.ItemType<THolderContext, TConvertContext>, 
        ICommonProperty<TDvsr, THolderContext, TConvertContext>,
        IProperty<THolderContext, TConvertContext>,
        PropertyDeclarationCollection<IProperty<THolderContext, TConvertContext>, THolderContext>,
        NullContext
        >,
        ISetGeneratorFiller<TypeInfo, IConvertPropertyMethodSetter<TDvsr, TConvertContext>>,
        ISetGeneratorWithItemTypesFiller<TDvsr, TypeInfo, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>,
        ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>>,
        ISetGenerator<TDvsr, ISet<int, SavingActionPreHandlingStrategy<TConvertContext>>>
        where TDvsr : Divisor
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// The context type argument is NullContext, so the base always receives NullContext.Value
        /// and no per-generator context exists.
        /// </summary>
        public ConverterTypedSetGenerator()
            : base(NullContext.Value)
        {
        }

        /// <summary>
        /// Forwards the capacity to the base with the same NullContext.Value.
        /// </summary>
        public ConverterTypedSetGenerator(int capacity)
            : base(capacity, NullContext.Value)
        {

        }

        #region Implementation of ISetGeneratorFiller<TypeInfo,IConvertPropertyMethodSetter<TDvsr,TConvertContext>>

        IConvertPropertyMethodSetter<TDvsr, TConvertContext> ISetGeneratorFiller<TypeInfo, IConvertPropertyMethodSetter<TDvsr, TConvertContext>>.GetSetter(TypeInfo index)
        {
            // Returns the same object the other GetSetter returns for this TypeInfo, so settings
            // applied through either interface land on one instance.
            return GetCommonObject(index);
        }

        #endregion
        #region Implementation of ISetGeneratorFiller<TypeInfo,ISetterWithItemTypes<TDvsr,SavingActionPreHandlingTypedStrategy<THolderContext,TConvertContext>>>

        ISetterWithItemTypes<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>> ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>>.GetSetter(TypeInfo index)
        {
            // Viewed here as an item-type setter; it is the object the convert-method setter view
            // also receives for the same index.
            return GetCommonObject(index);
        }

        #endregion
        #region Implementation of ISetGenerator<TDvsr,ISet<int,SavingActionPreHandlingStrategy<TConvertContext>>>

        ISet<int, SavingActionPreHandlingStrategy<TConvertContext>> ISetGenerator<TDvsr, ISet<int, SavingActionPreHandlingStrategy<TConvertContext>>>.GetSet(TDvsr divisor)
        {
            // The base builds the concrete set for this divisor; it is then wrapped so callers get
            // the narrower ISet view instead of the full generic PropertySet.
            PropertySet<Concrete.ItemType<THolderContext, TConvertContext>, IProperty<THolderContext, TConvertContext>, PropertyDeclarationCollection<IProperty<THolderContext, TConvertContext>, THolderContext>> set = GetSet(divisor);
            return new ConverterTypedSet<TDvsr, THolderContext, TConvertContext>(set);
        }

        #endregion
    }
}
