/*
 * Action-side property declaration that adds an optional list of context defaults and a validation
 * delegate to PropertyDeclaration. Builder code fills it through the internal setters SetDefault,
 * SetValidateMethod and SetContextDefaults. Readers then use HasContextDefaults and
 * SupportContextDefault to check whether a given context default belongs to this property. Unlike
 * the base class, SetDefault here accepts values marked as context defaults.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Shared;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.ObjectProperties.Properties.Actions
{
    [DebuggerTypeProxy(typeof(Property<,>.DebugView))]
    public sealed class Property<TValue, THolderContext> : PropertyDeclaration<TValue, THolderContext>,
        IProperty<THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// Fallback validator used until SetValidateMethod replaces it; it ignores its arguments
        /// and returns the shared empty NullList instance, so callers get no messages.
        /// </summary>
        private static System.Collections.Generic.IList<Message> DefaultValidateMethod(IPropertyValue<TValue> value, IPropertyHolder holder, THolderContext context)
        {
            return NullList<Message>.Instance;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_hasContextDefaults;
      
        private ValidateDelegate<TValue, THolderContext> m_validateMethod = DefaultValidateMethod;
     
        private System.Collections.Generic.IList<ContextDefaultInfo<TValue>> m_contextDefaults;

        public bool HasContextDefaults
        {
            [DebuggerStepThrough]
            get { return m_hasContextDefaults; }
        }

        /// <summary>
        /// Forwards to the typed overload by casting, so the info must be a
        /// ContextDefaultInfo&lt;TValue&gt; for this property's value type.
        /// </summary>
        public bool SupportContextDefault(ContextDefaultInfo info)
        {
            return SupportContextDefault((ContextDefaultInfo<TValue>)info);
        }

        public bool SupportContextDefault(ContextDefaultInfo<TValue> info)
        {
            // The flag is checked first because m_contextDefaults stays null until
            // SetContextDefaults receives a non-empty list; membership follows the list's own
            // Contains equality.
            return m_hasContextDefaults && m_contextDefaults.Contains(info);
        }

        /// <summary>
        /// Overrides the base SetDefault to skip its IsContextDefault check, so this property may
        /// take a context default as its default; null clears HasDefault.
        /// </summary>
        internal override void SetDefault(IPropertyValue<TValue> value)
        {
            ProtectedSetDefault(value);
        }

        internal void SetValidateMethod(ValidateDelegate<TValue, THolderContext> value)
        {
            m_validateMethod = value;
        }

        internal void SetContextDefaults(System.Collections.Generic.IList<ContextDefaultInfo<TValue>> list)
        {
            // A null or empty list is ignored rather than clearing state, so an earlier non-empty
            // list stays in effect and HasContextDefaults keeps its value.
            if (!ReferenceEquals(list, null) && list.Count != 0)
            {
                m_hasContextDefaults = true;
                // The list is stored by reference, so later changes made by the caller are seen by
                // SupportContextDefault.
                m_contextDefaults = list;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} Type:{1}", Name, ValueType);
        }

        /// <summary>
        /// Debugger proxy named in the DebuggerTypeProxy attribute; it wraps the base DebugView to
        /// reach ContextEnabledMethod, whose field is private to PropertyDeclaration.
        /// </summary>
        private sealed class DebugView
        {
            private readonly Property<TValue, THolderContext> m_obj;

            private readonly PropertyDeclaration<TValue, THolderContext>.DebugView m_view;

            public DebugView(Property<TValue, THolderContext> obj)
            {
                m_obj = obj;
                m_view = new PropertyDeclaration<TValue, THolderContext>.DebugView(m_obj);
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
                get { return m_view.ContextEnabledMethod; }
            }

            public bool HasContextDefaults
            {
                [DebuggerStepThrough]
                get { return m_obj.HasContextDefaults; }
            }

            public System.Collections.Generic.IList<ContextDefaultInfo<TValue>> ContextDefaults
            {
                get { return m_obj.m_contextDefaults; }
            }

            public ValidateDelegate<TValue, THolderContext> ValidateMethod
            {
                get { return m_obj.m_validateMethod; }
            }
        }
    }
}
