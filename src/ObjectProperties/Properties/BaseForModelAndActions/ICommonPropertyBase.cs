/*
 * Shared base for model and action common properties. The first interface only requires that
 * concrete objects be IPropertyDeclaration<THolderContext>. The second adds TValue, so defaults
 * are registered as typed IPropertyValue<TValue> values, along with context-enabled delegates.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Base;

namespace Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions
{

    public interface ICommonPropertyBase<TDvsr, TIProperty, THolderContext, TContext> : ICommonProperty<TDvsr, TIProperty, TContext>
        where TIProperty : IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
    }

    public interface ICommonPropertyBase<TDvsr, TValue, TIProperty, THolderContext, TContext> : ICommonPropertyBase<TDvsr, TIProperty, THolderContext, TContext>
         where TIProperty : IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        void AddDefault(IPropertyValue<TValue> value);
        void AddDefault(Interfaces.Declarations.Condition<TDvsr> condition, IPropertyValue<TValue> value);

        /// <summary>
        /// The delegate's context type is THolderContext, the same type that
        /// IPropertyDeclaration.ContextEnabled receives.
        /// </summary>
        void AddContextEnabledMethod(ContextEnabledDelegate<THolderContext> value);
        void AddContextEnabledMethod(Interfaces.Declarations.Condition<TDvsr> condition, ContextEnabledDelegate<THolderContext> value);
    }
}
