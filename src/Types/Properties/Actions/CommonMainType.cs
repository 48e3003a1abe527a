/*
 * Concrete main type for action properties that carry no property context, with NullContext as the
 * context type. For each value type it creates a CommonProperty, and it adds setters for context
 * defaults. Each setter asks GetProperties for the properties that match the given info and
 * extension masks, then applies the default to every one of them, either without a condition or
 * under the given condition.
 */
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Properties.Actions;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextDefaults;
using Quest.Schema.Common.Types.Properties.BaseForModelAndActions;

namespace Quest.Schema.Common.Types.Properties.Actions
{
    /// <summary>
    /// The debugger shows this type through its DebugView, which reuses the base class view.
    /// </summary>
    [DebuggerTypeProxy(typeof(CommonMainType<,>.DebugView))]
    public sealed class CommonMainType<TDvsr, THolderContext>
        : CommonMainTypeBase<TDvsr, ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>, IProperty<THolderContext>, THolderContext, NullContext>
          , IPropertyContextDefaultsSetter<TDvsr>
         where THolderContext :PropertyHolderContextBase
    {
        #region Overrides

        /// <summary>
        /// Factory the base type calls to create the property object for a given value type; every
        /// property of this type is therefore a CommonProperty.
        /// </summary>
        protected override ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext> ProtectedGenerateCommonProperty<TValue>()
        {
            return new CommonProperty<TDvsr, TValue, THolderContext>();
        }

        #endregion

        #region Implementation of IPropertyContextDefaultsSetter<TDvsr>

        /// <summary>
        /// Filters with this type's own Condition and adds the default without a condition. The
        /// cast throws InvalidCastException if a returned property does not implement
        /// ICommonProperty for these type arguments.
        /// </summary>
        void IPropertyContextDefaultsSetter<TDvsr>.AddContextDefault<TValue>(PropertyInfo<TValue> info, ContextDefaultInfo<TValue> value, params int[] extensionMask)
        {
            foreach (var curProp in GetProperties(Condition, info, extensionMask))
                ((ICommonProperty<TDvsr, TValue, THolderContext>)curProp).AddContextDefaultInfo(value);
        }

        /// <summary>
        /// The given condition is used twice: to select the properties and to record the default on
        /// each one.
        /// </summary>
        void IPropertyContextDefaultsSetter<TDvsr>.AddContextDefault<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, ContextDefaultInfo<TValue> value, params int[] extensionMask)
        {
            foreach (var curProp in GetProperties(condition, info, extensionMask))
                ((ICommonProperty<TDvsr, TValue, THolderContext>)curProp).AddContextDefaultInfo(condition, value);
        }

        #endregion


        #region Debuger

        /// <summary>
        /// Wraps the base view so the debugger can show Types and ExtensionProperties alongside
        /// Info.
        /// </summary>
        sealed class DebugView
        {
            private readonly CommonMainType<TDvsr, THolderContext> m_obj;
            private readonly CommonMainTypeBase<TDvsr, ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>, IProperty<THolderContext>, THolderContext, NullContext>.DebugView m_view;

            public DebugView(CommonMainType<TDvsr, THolderContext> obj)
            {
                m_obj = obj;
                m_view = new CommonMainTypeBase<TDvsr, ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>, IProperty<THolderContext>, THolderContext, NullContext>.DebugView(m_obj);
            }

            public TypeInfo Info {[DebuggerStepThrough]get { return m_obj.Index; } }

            public object Types {[DebuggerStepThrough]get { return m_view.Types; } }

            public object ExtensionProperties {[DebuggerStepThrough]get { return m_view.ExtensionProperties; } }
        }

        #endregion
    }
}
