/*
 * Stores a property's defaults and context-enabled methods, each with or without a condition, in
 * two collections tied to this declaration. Add calls fill these collections. When a concrete
 * property is built for a set of divisors, CustomInitialize takes one entry from each collection
 * for those divisors and gives it to the concrete object. The collections are read only at that
 * point, so entries must be added before concrete properties are initialized. DebugView lets the
 * debugger show the index and both collections.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions
{
    /// <summary>
    /// A model or action property declared under a condition, with its defaults and context-enabled methods per condition;
    /// the concrete property of a divisor gets the ones whose condition holds for it.
    /// </summary>
    [DebuggerTypeProxy(typeof(CommonPropertyBase<,,,,,>.DebugView))]
    public abstract class CommonPropertyBase<TDvsr, TValue, TProperty, TIProperty, THolderContext, TContext>
        : Common.CommonProperty<TDvsr, TValue, TProperty, TIProperty, TContext>,
        ICommonPropertyBase<TDvsr, TValue, TIProperty, THolderContext, TContext>
        where TProperty : PropertyDeclaration<TValue, THolderContext>, TIProperty, new()
        where TIProperty : IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// Hidden from the debugger's normal view; the DebugView proxy shows these collections
        /// instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CommonContentCollection<TDvsr, IPropertyValue<TValue>> m_defaults;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CommonContentCollection<TDvsr, ContextEnabledDelegate<THolderContext>> m_contextEnabledMethods;

        protected CommonPropertyBase()
        {
            // Both collections are created with this declaration as owner and the same flag, so
            // defaults and methods are handled the same way.
            m_defaults = new CommonContentCollection<TDvsr, IPropertyValue<TValue>>(this, true);
            m_contextEnabledMethods = new CommonContentCollection<TDvsr, ContextEnabledDelegate<THolderContext>>(this, true);
        }

        /// <summary>
        /// The overload without a condition adds an entry with no condition attached; the next
        /// overload adds one under a condition on the divisors.
        /// </summary>
        public void AddDefault(IPropertyValue<TValue> value)
        {
            m_defaults.Add(value);
        }

        public void AddDefault(Condition<TDvsr> condition, IPropertyValue<TValue> value)
        {
            m_defaults.Add(condition, value);
        }

        public void AddContextEnabledMethod(ContextEnabledDelegate<THolderContext> value)
        {
            m_contextEnabledMethods.Add(value);
        }

        public void AddContextEnabledMethod(Condition<TDvsr> condition, ContextEnabledDelegate<THolderContext> value)
        {
            m_contextEnabledMethods.Add(condition, value);
        }

        protected override void CustomInitialize(TProperty concreteObj, TContext context, TDvsr[] divisors)
        {
            // Base initialization runs first; only then are the default and the context-enabled
            // method set on the concrete object.
            base.CustomInitialize(concreteObj, context, divisors);
            // The same divisors array is used for both lookups, so the default and the method are
            // picked for the same divisors.
            concreteObj.SetDefault(m_defaults.GetFirstConcreteForDivisor(divisors));
            concreteObj.SetContextEnabledMethod(m_contextEnabledMethods.GetFirstConcreteForDivisor(divisors));
        }

        protected sealed class DebugView
        {
            private readonly CommonPropertyBase<TDvsr, TValue, TProperty, TIProperty, THolderContext, TContext> m_obj;

            public DebugView(CommonPropertyBase<TDvsr, TValue, TProperty, TIProperty, THolderContext, TContext> obj)
            {
                m_obj = obj;
            }

            public PropertyInfo Index
            {
                [DebuggerStepThrough]
                get { return m_obj.Index; }
            }

            /// <summary>
            /// Typed as object so the debugger shows the collection as it is.
            /// </summary>
            public object Defaults
            {
                [DebuggerStepThrough]
                get { return m_obj.m_defaults; }
            }

            public object ContextEnabledMethods
            {
                [DebuggerStepThrough]
                get { return m_obj.m_contextEnabledMethods; }
            }
        }
    }
}
