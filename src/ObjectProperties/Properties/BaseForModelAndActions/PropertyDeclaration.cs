/*
 * Declares a typed property with an optional default value and an optional delegate that reports,
 * per holder and context, whether the property applies. Model-building code sets both through the
 * internal virtual setters. These funnel into the protected ProtectedSet methods, which keep each
 * field paired with its Has flag. Once null has been passed for the delegate, ContextEnabled calls
 * a static fallback that answers PropertyContextStates.DefaultValue. The nested DebugView exposes
 * these private fields to the debugger, and derived debug views reuse it.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Shared;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions
{
    [DebuggerTypeProxy(typeof(PropertyDeclaration<,>.DebugView))]
    public class PropertyDeclaration<TValue, THolderContext>: Common.Property<TValue>,
        IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// Fallback for context-enabled checks; it ignores holder and context and always answers
        /// DefaultValue.
        /// </summary>
        private static PropertyContextStates DefaultContextEnabledMethod(IPropertyHolder holder, THolderContext context)
        {
            return PropertyContextStates.DefaultValue;
        }

        /// <summary>
        /// Cached in a static field, so every null assignment reuses one delegate instance per
        /// closed generic type instead of allocating a new one.
        /// </summary>
        private static readonly ContextEnabledDelegate<THolderContext> DefaultContextEnabled 
            = DefaultContextEnabledMethod;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IPropertyValue<TValue> m_default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContextEnabledDelegate<THolderContext> m_contextEnabledMethod;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_hasDefault;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_hasContextEnabledMethod;

        public bool HasDefault
        {
            [DebuggerStepThrough]
            get { return m_hasDefault; }
        }

        public bool IsContextDepend
        {
            [DebuggerStepThrough]
            get { return m_hasContextEnabledMethod; }
        }

        public IPropertyValue<TValue> Default
        {
            get { return m_default; }
        }

        IPropertyValue IPropertyDeclaration.Default
        {
            [DebuggerStepThrough]
            get { return Default; }
        }

        /// <summary>
        /// Invokes whichever delegate was stored; IsContextDepend tells whether that is a
        /// caller-supplied delegate or the fallback.
        /// </summary>
        public PropertyContextStates ContextEnabled(IPropertyHolder holder, THolderContext context)
        {
            return m_contextEnabledMethod(holder, context);
        }

        //for build model
        internal virtual void SetDefault(IPropertyValue<TValue> value)
        {
            // A value flagged IsContextDefault is refused here; null passes the check and clears
            // the default, setting HasDefault to false.
            if (!ReferenceEquals(value, null) && value.IsContextDefault)
            {
                throw new ArgumentException("Try add context default as default", "value");
            }

            ProtectedSetDefault(value);
        }

        internal virtual void SetContextEnabledMethod(ContextEnabledDelegate<THolderContext> method)
        {
            ProtectedSetContextEnabledMethod(method);
        }

        protected void ProtectedSetDefault(IPropertyValue<TValue> value)
        {
            // HasDefault is derived from the reference, so it and m_default always change
            // together, and a null value means no default.
            m_hasDefault = !ReferenceEquals(value, null);
            m_default = value;
        }

        protected void ProtectedSetContextEnabledMethod(ContextEnabledDelegate<THolderContext> method)
        {
            // IsContextDepend records whether a real delegate was given, while the field falls
            // back to DefaultContextEnabled, so ContextEnabled never invokes null after this call.
            m_hasContextEnabledMethod = !ReferenceEquals(method, null);
            m_contextEnabledMethod = method ?? DefaultContextEnabled;
        }

        public override string ToString()
        {
            return string.Format("{0} Type:{1}", Name, ValueType);
        }

        /// <summary>
        /// Protected so that derived debug views, such as the one in the Actions Property, can wrap
        /// it to reach the private context-enabled delegate.
        /// </summary>
        protected sealed class DebugView
        {
            private readonly PropertyDeclaration<TValue, THolderContext> m_obj;

            public DebugView(PropertyDeclaration<TValue, THolderContext> obj)
            {
                m_obj = obj;
            }

            public PropertyInfo Info
            {
                [DebuggerStepThrough]
                get { return m_obj.Info; }
            }

            public string Name
            {
                [DebuggerStepThrough]
                get { return m_obj.Name; }
            }

            public Type ValueType
            {
                [DebuggerStepThrough]
                get { return m_obj.ValueType; }
            }

            public bool HasDefault
            {
                [DebuggerStepThrough]
                get { return m_obj.HasDefault; }
            }

            public IPropertyValue<TValue> Default
            {
                get { return m_obj.Default; }
            }

            public bool IsContextDepend
            {
                [DebuggerStepThrough]
                get { return m_obj.IsContextDepend; }
            }

            public ContextEnabledDelegate<THolderContext> ContextEnabledMethod
            {
                get { return m_obj.m_contextEnabledMethod; }
            }
        }
    }
}
