using System;
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Tree.Base;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.ObjectProperties.Properties.Model
{
	/// <summary>
	/// Общий текущий параметризованный объект.
	/// </summary>
	[DebuggerTypeProxy(typeof(Property<,>.DebugView))]
	[DocName("{Info.Name}({Info.ValueType.Name})")]
	public sealed class Property<TValue, THolderContext>
		: PropertyDeclaration<TValue, THolderContext>, IProperty<THolderContext>
		where THolderContext : PropertyHolderContextBase
	{
		/// <summary>
		/// The m get holder value method
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private GetHolderValueDelegate<TValue> m_getHolderValueMethod;
		/// <summary>
		/// The m has get holder value method
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_hasGetHolderValueMethod;

		/// <summary>
		/// Defaults the get holder value method.
		/// </summary>
		/// <param name="holder">The holder.</param>
		/// <returns>TValue.</returns>
		private static TValue DefaultGetHolderValueMethod(IPropertyHolder holder)
		{
			throw new NotSupportedException("Try call not supported method!");
		}

		/// <summary>
		/// Признак холдерного.
		/// </summary>
		/// <returns><c>true</c> если холдерное, <c>false</c> если нет.</returns>
		public bool IsHolderProperty
		{
			[DebuggerStepThrough]
			get { return m_hasGetHolderValueMethod; }
		}

		/// <summary>
		/// Gets the holder value.
		/// </summary>
		/// <param name="holder">The holder.</param>
		/// <returns>IPropertyValue&lt;TValue&gt;.</returns>
		public IPropertyValue<TValue> GetHolderValue(IPropertyHolder holder)
		{
			return Index.GeneratePropertyValue(m_getHolderValueMethod(holder));
		}

		/// <summary>
		/// Gets the holder value.
		/// </summary>
		/// <param name="holder">The holder.</param>
		/// <returns>IPropertyValue.</returns>
		IPropertyValue IProperty<THolderContext>.GetHolderValue(IPropertyHolder holder)
		{
			return GetHolderValue(holder);
		}

		/// <summary>
		/// Sets the default.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <exception cref="System.ArgumentException">Try set context default as default for model property;value</exception>
		internal override void SetDefault(IPropertyValue<TValue> value)
		{
			if (!ReferenceEquals(value, null) && value.IsContextDefault)
			{
				throw new ArgumentException("Try set context default as default for model property", "value");
			}
			base.SetDefault(value);
		}

		/// <summary>
		/// Initializes GetHolderValueMethod
		/// </summary>
		/// <param name="method">The method.</param>
		internal void SetGetHolderValueMethod(GetHolderValueDelegate<TValue> method)
		{
			m_hasGetHolderValueMethod = !ReferenceEquals(method, null);
			if (m_hasGetHolderValueMethod)
			{
				m_getHolderValueMethod = method;
			}
			else
			{
				m_getHolderValueMethod = DefaultGetHolderValueMethod;
			}
		}


		public override string ToString()
		{
			return string.Format("{0} Type:{1}", Name, ValueType);
		}

		/// <summary>
		/// Debuger proxy for the object <see cref="Property{TValue, THolderContext}"/>
		/// </summary>
		private new sealed class DebugView
		{
			/// <summary>
			/// The object itself
			/// </summary>
			[DocIgnore] private readonly Property<TValue, THolderContext> m_obj;

			/// <summary>
			/// The view of base properties
			/// </summary>
			[DocIgnore] private readonly PropertyDeclaration<TValue, THolderContext>.DebugView m_view;

			/// <summary>
			/// Initializes a new instance of the <see cref="DebugView"/> class.
			/// </summary>
			/// <param name="obj">The object.</param>
			public DebugView(Property<TValue, THolderContext> obj)
			{
				m_obj = obj;
				m_view = new PropertyDeclaration<TValue, THolderContext>.DebugView(m_obj);
			}
			#region Base properties
			/// <summary>
			/// Info object
			/// </summary>
			[DocIgnore] public PropertyInfo Info { [DebuggerStepThrough] get { return m_obj.Info; } }
			/// <summary>
			/// Name of the property
			/// </summary>
			[DocIgnore] public string Name { [DebuggerStepThrough] get { return m_obj.Name; } }
			/// <summary>
			/// Gets the type of the value.
			/// </summary>
			/// <value>The type of the value.</value>
			[DocIgnore] public Type ValueType { [DebuggerStepThrough] get { return m_obj.ValueType; } }
			/// <summary>
			/// Признак наличия дефолтного значения
			/// </summary>
			[DocIgnore] public bool HasDefault { [DebuggerStepThrough] get { return m_obj.HasDefault; } }
			/// <summary>
			/// Признак зависимости от контекста
			/// </summary>
			[DocIgnore] public bool IsContextDepend { [DebuggerStepThrough] get { return m_obj.IsContextDepend; } }
			/// <summary>
			/// Признак холдерного свойства
			/// </summary>
			[DocIgnore] public bool IsHolderProperty { [DebuggerStepThrough] get { return m_obj.IsHolderProperty; } }
			#endregion
			/// <summary>
			/// Метод предоставляет значение по указанному контесту
			/// </summary>
			[DocName("ContextEnabledMethod")]
			public ContextEnabledDelegate<THolderContext> ContextEnabledMethod { get { return m_view.ContextEnabledMethod; } }
			/// <summary>
			/// Значение по умолчанию. 
			/// </summary>
			[DocName("Default:{Value}")]
			public IPropertyValue<TValue> Default { get { return m_obj.Default; } }
			/// <summary>
			/// Метод получения значения холдерного объекта
			/// </summary>
			[DocName("ContextEnabledMethod")]
			public GetHolderValueDelegate<TValue> GetHolderValueMethod { get { return m_obj.m_getHolderValueMethod; } }
		}
	}
}
