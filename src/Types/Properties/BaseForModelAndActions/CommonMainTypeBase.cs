/*
 * Shared base for main types whose items hold property declarations. It implements two setter
 * interfaces, one that attaches context-enabled methods and one that attaches default values. Each
 * setter asks GetProperties for the properties that match a PropertyInfo and the extension masks,
 * then applies the value to each of them, either under this type's own Condition or under the
 * condition given. The overloads that take a raw value wrap it with GeneratePropertyValue and
 * forward to the IPropertyValue overloads.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.Default;
using Quest.Schema.Common.Types.Properties.Common;

namespace Quest.Schema.Common.Types.Properties.BaseForModelAndActions
{
    /// <summary>
    /// The debugger shows this type through the nested DebugView.
    /// </summary>
    [DebuggerTypeProxy(typeof(CommonMainTypeBase<,,,,>.DebugView))]
    public abstract class CommonMainTypeBase<TDvsr, TICProperty, TIProperty, THolderContext, TContext>
        : CommonMainType<TDvsr, CommonItemType<TDvsr, ItemType<TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>, TICProperty, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>, TContext>, ItemType<TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>, TICProperty, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>, TContext>
          , IPropertyContextEnabledSetter<TDvsr, THolderContext>
          , IPropertyCommonMainTypeDefaultSetter<TDvsr>
          where TICProperty : ICommonPropertyBase<TDvsr, TIProperty, THolderContext, TContext>
          where TIProperty : IPropertyDeclaration<THolderContext>
          where THolderContext : PropertyHolderContextBase
    {

        #region Implementation of IPropertyContextEnabledSetter<TDvsr,THolderContext>

        /// <summary>
        /// Without a condition argument, properties are selected with the type's own Condition and
        /// the method is added unconditionally. Each match is cast to ICommonPropertyBase for
        /// TValue, and the cast throws InvalidCastException if a property does not implement it.
        /// </summary>
        void IPropertyContextEnabledSetter<TDvsr, THolderContext>.AddContextEnabledMethod<TValue>(PropertyInfo<TValue> info, ContextEnabledDelegate<THolderContext> value, params int[] extensionMask)
        {
            foreach (var curProp in GetProperties(Condition, info, extensionMask))
                ((ICommonPropertyBase<TDvsr, TValue, TIProperty, THolderContext, TContext>)curProp).AddContextEnabledMethod(value);
        }

        /// <summary>
        /// The caller's condition selects the properties and is also stored with the method on each
        /// one.
        /// </summary>
        void IPropertyContextEnabledSetter<TDvsr, THolderContext>.AddContextEnabledMethod<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, ContextEnabledDelegate<THolderContext> value, params int[] extensionMask)
        {
            foreach (var curProp in GetProperties(condition, info, extensionMask))
                ((ICommonPropertyBase<TDvsr, TValue, TIProperty, THolderContext, TContext>)curProp).AddContextEnabledMethod(condition, value);
        }

        #endregion

        #region Implementation of IPropertyCommonMainTypeDefaultSetter<TDvsr>

        /// <summary>
        /// Explicit interface members can only be called through the interface, so the cast on this
        /// is needed to reach the IPropertyValue overload after wrapping the raw value.
        /// </summary>
        void IPropertyCommonMainTypeDefaultSetter<TDvsr>.AddDefault<TValue>(PropertyInfo<TValue> info, TValue value, params int[] extensionMask)
        {
            ((IPropertyCommonMainTypeDefaultSetter<TDvsr>)this).AddDefault<TValue>(info, info.GeneratePropertyValue(value), extensionMask);
        }

        /// <summary>
        /// Same wrapping as the overload above, with the condition passed through unchanged.
        /// </summary>
        void IPropertyCommonMainTypeDefaultSetter<TDvsr>.AddDefault<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, TValue value, params int[] extensionMask)
        {
            ((IPropertyCommonMainTypeDefaultSetter<TDvsr>)this).AddDefault<TValue>(condition, info, info.GeneratePropertyValue(value), extensionMask);
        }

        /// <summary>
        /// Applies the default to every property that GetProperties returns for this info and these
        /// masks; if nothing matches, nothing changes.
        /// </summary>
        void IPropertyCommonMainTypeDefaultSetter<TDvsr>.AddDefault<TValue>(PropertyInfo<TValue> info, IPropertyValue<TValue> value, params int[] extensionMask)
        {
            foreach (var curProp in GetProperties(Condition, info, extensionMask))
                ((ICommonPropertyBase<TDvsr, TValue, TIProperty, THolderContext, TContext>)curProp).AddDefault(value);
        }

        /// <summary>
        /// The condition selects the properties and is also stored with the default on each one.
        /// </summary>
        void IPropertyCommonMainTypeDefaultSetter<TDvsr>.AddDefault<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, IPropertyValue<TValue> value, params int[] extensionMask)
        {
            foreach (var curProp in GetProperties(condition, info, extensionMask))
                ((ICommonPropertyBase<TDvsr, TValue, TIProperty, THolderContext, TContext>)curProp).AddDefault(condition, value);
        }

        #endregion

        #region Debuger

        /// <summary>
        /// Protected so derived types can build on it, as CommonMainType's view does, reusing this
        /// view's Types and ExtensionProperties.
        /// </summary>
        protected sealed class DebugView
        {
            private readonly CommonMainTypeBase<TDvsr, TICProperty, TIProperty, THolderContext, TContext> m_obj;
            private readonly CommonMainType<TDvsr, CommonItemType<TDvsr, ItemType<TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>, TICProperty, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>, TContext>, ItemType<TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>, TICProperty, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>, TContext>.DebugView m_view;

            public DebugView(CommonMainTypeBase<TDvsr, TICProperty, TIProperty, THolderContext, TContext> obj)
            {
                m_obj = obj;
                m_view = new CommonMainType<TDvsr, CommonItemType<TDvsr, ItemType<TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>, TICProperty, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>, TContext>, ItemType<TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>, TICProperty, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>, TContext>.DebugView(m_obj);
            }

            public TypeInfo Info {[DebuggerStepThrough]get { return m_obj.Index; } }

            public object Types {[DebuggerStepThrough]get { return m_view.Types; } }

            public object ExtensionProperties {[DebuggerStepThrough]get { return m_view.ExtensionProperties; } }
        }

        #endregion

    }
}
