/*
 * Generation-side concrete property that copies one property of a holder into a DDLPropActionEdit
 * through a move strategy. The default strategy is chosen once for each closed generic type:
 * SearchLevels values use the reference-field variant and all other types use the plain default.
 * FillProperty reads the holder's context state for this property's Info. It skips Missing and
 * Formula, runs the strategy for the four active states and writes any non-null result, and throws
 * for any other state.
 */
using System;

using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete
{
    internal sealed class Property<TValue, THolderContext, TGenerationContext> : ObjectProperties.Properties.Common.Property<TValue>, IProperty<THolderContext, TGenerationContext>, IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
        where TGenerationContext : GenerationContextBase

    {
        private MovePropertyDelegate<TValue, THolderContext, TGenerationContext> m_moveStrategy;

        private static MovePropertyDelegate<TValue, THolderContext, TGenerationContext> GetDefault()
        {
            // Type objects are unique for each type at runtime, so reference equality detects
            // TValue being SearchLevels.
            if (ReferenceEquals(typeof(TValue), typeof(Interfaces.Tree.Search.SearchLevels)))
            {
                return MovePropertyStrategies<THolderContext,TGenerationContext>.DefaultRefField;
            }
            return MovePropertyStrategies<THolderContext, TGenerationContext>.Default;
        }

        /// <summary>
        /// A static field of a generic class, so each TValue/THolderContext/TGenerationContext
        /// combination computes its default once.
        /// </summary>
        private static readonly MovePropertyDelegate<TValue, THolderContext, TGenerationContext> ms_default = GetDefault();

        public Property()
        {
            m_moveStrategy = ms_default;
        }

        #region IProperty Members
        public void FillProperty(DDLPropActionEdit edit, Interfaces.IPropertyHolder obj, ItemType<THolderContext, TGenerationContext> type, TGenerationContext context)
        {
            var state = obj.Properties.GetPropertyContextState(Info);

            switch (state)
            {
                // Missing or formula-driven properties are left out of the edit entirely.
                case PropertyContextStates.Missing:
                case PropertyContextStates.Formula:
                    return;
                case PropertyContextStates.Normal:
                case PropertyContextStates.Changed:
                case PropertyContextStates.All:
                case PropertyContextStates.Internal:
                    // Info is cast to PropertyInfo<TValue>, so this property's Info must carry the
                    // same TValue.
                    var valueDeclaration = m_moveStrategy((PropertyInfo<TValue>)Info, type,obj,context);
                    // A null result from the strategy means nothing is written, so the edit keeps
                    // whatever it had for this property.
                    if (!ReferenceEquals(valueDeclaration,null))
                    {
                        edit.Properties.SetProperty(Info, valueDeclaration);
                    }

                    break;
                default:
                    // Reached only by a PropertyContextStates value not listed above.
                    throw new ApplicationException("Wrong logical branch.");
            }
        }

        bool Interfaces.ObjectProperties.IPropertyDeclaration.HasDefault
        {
            get { return false; }
        }

        bool IPropertyDeclaration<THolderContext>.IsContextDepend
        {
            get { return false; }
        }

        Interfaces.ObjectProperties.PropertyValues.IPropertyValue Interfaces.ObjectProperties.IPropertyDeclaration.Default
        {
            get { return null; }
        }

        PropertyContextStates IPropertyDeclaration<THolderContext>.ContextEnabled(Interfaces.IPropertyHolder holder,
                                                                                   THolderContext context)
        {
            return PropertyContextStates.All;
        }

        #endregion

        internal void SetMoveMethod(MovePropertyDelegate<TValue,THolderContext,TGenerationContext> method)
        {
            // Null restores the per-type default chosen by GetDefault.
            m_moveStrategy = method??ms_default;
        }
    }
}
