/*
 * Item-type declaration that also keeps a collection of common property declarations keyed by
 * PropertyInfo. Properties are added and looked up before initialization. CustomInitialize then
 * runs the base chain, which sets the main type, and gives the concrete item type the concrete
 * properties resolved for the context and divisors.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection;

namespace Quest.Schema.Common.Types.Properties.Common
{
	[DebuggerTypeProxy(typeof(CommonItemType<, , , , ,>.DebugView))]
	public class CommonItemType<TDvsr, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext> : WithItemTypes.CommonItemType<TDvsr, TItemType, IPropertyMainType<TIProperty>, TContext>
		where TItemType : ItemType<TIProperty, TPropDeclColl>, new()
		where TICProperty : ICommonObjectBase<TDvsr, PropertyInfo, TIProperty, TContext>
		where TIProperty : IPropertyDeclaration
		where TPropDeclColl : PropertyDeclarationCollectionBase<TIProperty>, new()
	{
		#region Fields
		private readonly CommonObjectCollection<PropertyInfo, TICProperty, TDvsr, TIProperty, TContext> m_properties;
		#endregion

		#region Constructors
		public CommonItemType()
		{
			m_properties = new CommonObjectCollection<PropertyInfo, TICProperty, TDvsr, TIProperty, TContext>();
		}
		#endregion

		public void AddProperty(TICProperty property)
		{
			// ReferenceEquals works for the unconstrained TICProperty; a value-type argument is
			// boxed and never counts as null.
			if (ReferenceEquals(property, null)) { throw new ArgumentNullException("property"); }
			m_properties.Add(property);
		}

		#region Public Members

		public bool TryGetProperty(PropertyInfo info, out TICProperty property)
		{
			return m_properties.TryGetValue(info, out property);
		}

		public TICProperty GetProperty(PropertyInfo info)
		{
			return m_properties[info];
		}
		#endregion

		protected override void CustomInitialize(TItemType concreteObj, WithItemTypes.ItemTypeContext<IPropertyMainType<TIProperty>, TContext> context, TDvsr[] divisors)
		{
			base.CustomInitialize(concreteObj, context, divisors);

			// The inner context.Context and the same divisors used for the item type are passed
			// on, so properties resolve against the same divisor set.
			concreteObj.InitializeProperties(m_properties.GetConcreteObjects(context.Context, divisors));
		}

		private sealed class DebugView
		{
			private readonly CommonItemType<TDvsr, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext> m_obj;

			public DebugView(CommonItemType<TDvsr, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext> obj)
			{
				m_obj = obj;
			}

			public int Index
			{
				[DebuggerStepThrough]
				get { return m_obj.Index; }
			}

			public object Properties
			{
				[DebuggerStepThrough]
				get { return m_obj.m_properties; }
			}
		}
	}
}
