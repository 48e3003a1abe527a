/*
 * A model-side common property that extends the base with getter delegates for holder values. The
 * delegates are stored together with divisor conditions, and when a concrete property is built for
 * some divisors, it is given the getter that the collection selects after the base initialization
 * has run. A nested view shows the stored data in the debugger.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.Common;

namespace Quest.Schema.Common.ObjectProperties.Properties.Model
{
    /// <summary>
    /// The debugger shows DebugView in place of the raw fields.
    /// </summary>
    [DebuggerTypeProxy(typeof(CommonProperty<,,>.DebugView))]
    public sealed class CommonProperty<TDvsr, TValue, THolderContext> : CommonPropertyBase<TDvsr, TValue, Property<TValue, THolderContext>, IProperty<THolderContext>, THolderContext, NullContext>, ICommonProperty<TDvsr, TValue, THolderContext> 
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// Stores holder-value getters against conditions; the collection is built with this
        /// property as its owner.
        /// </summary>
        private readonly CommonContentCollection<TDvsr, GetHolderValueDelegate<TValue>> m_getValueHolderPropertyMethods;
        public CommonProperty()
        {
            m_getValueHolderPropertyMethods = new CommonContentCollection<TDvsr, GetHolderValueDelegate<TValue>>(this, true);
        }
        public void AddGetHolderValueMethod(GetHolderValueDelegate<TValue> value)
        {
            // With no condition given, the getter is stored under this property's own Condition.
            AddGetHolderValueMethod(Condition, value);
        }

        public void AddGetHolderValueMethod(Condition<TDvsr> condition, GetHolderValueDelegate<TValue> value)
        {
            m_getValueHolderPropertyMethods.Add(condition, value);
        }
        /// <summary>
        /// The interface version just forwards to the class's own GetConcreteObject, so both ways
        /// of calling it build the object the same way.
        /// </summary>
        IProperty<THolderContext> ICommonObjectBase<TDvsr, PropertyInfo, IProperty<THolderContext>, NullContext>.GetConcreteObject(NullContext context, TDvsr[] divisors)
        {
            return GetConcreteObject(context, divisors);
        }
        protected override void CustomInitialize(Property<TValue, THolderContext> concreteObj, NullContext context, TDvsr[] divisors)
        {
            // The base setup runs first; the holder-value getter is set after it.
            base.CustomInitialize(concreteObj, context, divisors);
            concreteObj.SetGetHolderValueMethod(m_getValueHolderPropertyMethods.GetFirstConcreteForDivisor(divisors));
        }

        /// <summary>
        /// Used only by the debugger, through the proxy attribute; it combines the base view's
        /// entries with this class's getter collection.
        /// </summary>
        private sealed class DebugView
        {
            private readonly CommonProperty<TDvsr, TValue, THolderContext> m_obj;
            private readonly CommonPropertyBase<TDvsr, TValue, Property<TValue, THolderContext>, IProperty<THolderContext>, THolderContext, NullContext>.DebugView m_view;
            public DebugView(CommonProperty<TDvsr, TValue, THolderContext> obj)
            {
                m_obj = obj;
                // The base class view is reused so that Defaults and ContextEnabledMethods look
                // the same as for other properties.
                m_view = new CommonPropertyBase<TDvsr, TValue, Property<TValue, THolderContext>, IProperty<THolderContext>, THolderContext, NullContext>.DebugView(m_obj);
            }

            public PropertyInfo Index
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.Index;
                }
            }
            public object Defaults
            {
                [DebuggerStepThrough]
                get
                {
                    return m_view.Defaults;
                }
            }
            public object ContextEnabledMethods
            {
                [DebuggerStepThrough]
                get
                {
                    return m_view.ContextEnabledMethods;
                }
            }
            public object GetValueHolderPropertyMethods
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.m_getValueHolderPropertyMethods;
                }
            }
        }
    }
}
