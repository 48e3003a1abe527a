/*
 * Concrete converter-side property that converts a value by calling a replaceable strategy
 * delegate. It starts with the default strategy, and SetConvertMethod swaps it, usually from
 * CommonProperty.CustomInitialize. Its declaration members report no default value, no context
 * dependence and the All context state for any holder.
 */
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete
{
    internal sealed class Property<TValue, THolderContext, TConvertContext> : ObjectProperties.Properties.Common.Property<TValue>, IProperty<THolderContext, TConvertContext>, IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        private SavingActionPropertyPreHandling<TValue, TConvertContext> m_convertStrategy;

        public Property()
        {
            // Without a configured method, conversion uses the default handling strategy.
            m_convertStrategy = HandlingPropertyStrategies<TConvertContext>.Default;
        }
        #region IProperty Members
        public SavingActionPropertyStatuses ConvertProperty(IPropertyValue value, ActionOwner owner, TConvertContext context)
        {
            // The value must be an IPropertyValue<TValue>; a value of another type throws
            // InvalidCastException before the strategy runs.
            return m_convertStrategy((IPropertyValue<TValue>)value, owner, context);
        }

        bool Interfaces.ObjectProperties.IPropertyDeclaration.HasDefault
        {
            get { return false; }
        }

        bool IPropertyDeclaration<THolderContext>.IsContextDepend
        {
            get { return false; }
        }

        IPropertyValue Interfaces.ObjectProperties.IPropertyDeclaration.Default
        {
            get { return null; }
        }

        PropertyContextStates IPropertyDeclaration<THolderContext>.ContextEnabled(Interfaces.IPropertyHolder holder, THolderContext context)
        {
            // Returns All whatever the holder and context are.
            return PropertyContextStates.All;
        }

        internal void SetConvertMethod(SavingActionPropertyPreHandling<TValue, TConvertContext> method)
        {
            // Passing null restores the default strategy for TValue, so m_convertStrategy is never
            // left null.
            m_convertStrategy = method ?? new SavingActionPropertyPreHandling<TValue, TConvertContext>(HandlingPropertyStrategies<TConvertContext>.Default<TValue>);
        }
        #endregion
    }

}
