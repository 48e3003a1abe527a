/*
 * Sealed common property that, on top of CommonPropertyBase, keeps context-default entries and
 * validate delegates, each added under a condition over TDvsr. When a concrete Property is
 * initialized for a set of divisors, CustomInitialize runs the base initialization first. It then
 * passes the property the result of GetConcreteForDivisor on the context defaults and of
 * GetFirstConcreteForDivisor on the validate methods. The debugger proxy combines the base debug
 * view with these two collections.
 */
using System;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Shared.Diagnostics;
using System.Diagnostics;

namespace Quest.Schema.Common.ObjectProperties.Properties.Actions
{
	[DebuggerTypeProxy(typeof(CommonProperty<,,>.DebugView))]
	public sealed class CommonProperty<TDvsr, TValue, THolderContext>:
		CommonPropertyBase<TDvsr, TValue, Property<TValue, THolderContext>, IProperty<THolderContext>, THolderContext, NullContext>,
		ICommonProperty<TDvsr, TValue, THolderContext>
		where THolderContext : Interfaces.ObjectProperties.PropertyHolderContextBase
	{
		/// <summary>
		/// Context-default entries keyed by condition, read in CustomInitialize.
		/// </summary>
		private readonly CommonContentCollection<TDvsr, ContextDefaultInfo<TValue>> m_contextDefaults;
		/// <summary>
		/// Validate delegates keyed by condition. Only one is handed to a concrete property.
		/// </summary>
		private readonly CommonContentCollection<TDvsr, ValidateDelegate<TValue, THolderContext>> m_validateMethods;

		public CommonProperty()
		{
			// Both collections get this object as owner and differ only in the boolean passed.
			m_contextDefaults = new CommonContentCollection<TDvsr, ContextDefaultInfo<TValue>>(this, false);
			m_validateMethods = new CommonContentCollection<TDvsr, ValidateDelegate<TValue, THolderContext>>(this, true);
		}

		/// <summary>
		/// Overload without a condition: it registers the value under this property's own
		/// Condition.
		/// </summary>
		void ICommonProperty<TDvsr, TValue, THolderContext>.AddContextDefaultInfo(ContextDefaultInfo<TValue> value)
		{
			m_contextDefaults.Add(Condition, value);
		}

		void ICommonProperty<TDvsr, TValue, THolderContext>.AddContextDefaultInfo(Condition<TDvsr> condition, ContextDefaultInfo<TValue> value)
		{ 
			m_contextDefaults.Add(condition, value);
		}
		
		/// <summary>
		/// Explicit interface implementation that forwards to GetConcreteObject with the same
		/// context and divisors.
		/// </summary>
		IProperty<THolderContext> ICommonObjectBase<TDvsr, PropertyInfo, IProperty<THolderContext>, NullContext>.GetConcreteObject(NullContext context, TDvsr[] divisors)
		{
			return GetConcreteObject(context, divisors);
		}

		/// <summary>
		/// Base initialization runs before the context defaults and validate method are attached,
		/// and all three steps use the same divisors array.
		/// </summary>
		protected override void  CustomInitialize(Property<TValue, THolderContext> concreteObj, NullContext context, params TDvsr[] divisors)
		{
			 base.CustomInitialize(concreteObj, context, divisors);
            concreteObj.SetContextDefaults(m_contextDefaults.GetConcreteForDivisor(divisors));
            concreteObj.SetValidateMethod(m_validateMethods.GetFirstConcreteForDivisor(divisors));
		}

        #region DebugView
        /// <summary>
        /// Debugger proxy that takes Defaults and ContextEnabledMethods from the base class's view
        /// and reads the two private collections of the property directly.
        /// </summary>
        private sealed class DebugView
        {
            private readonly CommonProperty<TDvsr, TValue, THolderContext> m_obj;
#pragma warning disable 169
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly CommonPropertyBase<TDvsr, TValue, Property<TValue, THolderContext>, IProperty<THolderContext>, THolderContext, NullContext>.DebugView m_view;
#pragma warning restore 169

            public DebugView(CommonProperty<TDvsr, TValue, THolderContext> obj)
            {
                m_obj = obj;
                m_view = new CommonPropertyBase<TDvsr, TValue, 
                    Property<TValue, THolderContext>,
                IProperty<THolderContext>,
                THolderContext, NullContext>.DebugView(m_obj);
            }

            public PropertyInfo Index
            {
                [DebuggerStepThrough]
                get { return m_obj.Index; }
            }

            public object Defaults
            {
                [DebuggerStepThrough]
                get { return m_view.Defaults; }
            }

            public object ContextEnabledMethods
            {
                [DebuggerStepThrough]
                get { return m_view.ContextEnabledMethods; }
            }

            public object ValidateMethods
            {
                [DebuggerStepThrough]
                get { return m_obj.m_validateMethods; }
            }

            public object ContextDefaults
            {
                [DebuggerStepThrough]
                get { return m_obj.m_contextDefaults; }
            }
        }
        #endregion
	}
}
