/*
 * Abstract base for a collection of property values that belongs to a holder and its context, with
 * the values kept in a storage object owned by the base class. The setter overloads look up the
 * declaration with GetPropertyDeclaration and convert raw values with GeneratePropertyValue. They
 * then call the virtual SetProperty, which stores the value, or removes the entry when the value
 * equals the declaration's default. Reads go through the abstract GetProperty, and the Try
 * variants first call CheckPropertyDeclaration. ToString and the debugger proxy both list entries
 * from GetAllProperties.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.ObjectProperties.Storage;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Shared.Diagnostics;
using System.Text;
using Quest.Shared.Decorators.Values;

namespace Quest.Schema.Common.ObjectProperties.Collection.Common
{
	[DebuggerTypeProxy(typeof(PropertyCollectionBase<,,,,>.DebugView))]
	public abstract partial class PropertyCollectionBase<THolder, TStorage, TIProperty, TPropDeclColl, THolderContext> : Interfaces.ObjectProperties.Collection.PropertyCollectionBase<TStorage>, IPropertyCollection<TIProperty, TPropDeclColl> 
		where THolder : Quest.Schema.Common.Interfaces.IPropertyHolder
		where TStorage : class, IPropertyStorage, new()
		where TIProperty : IPropertyDeclaration<THolderContext>
		where TPropDeclColl : PropertyDeclarationCollection<TIProperty, THolderContext>
		where THolderContext : Interfaces.ObjectProperties.PropertyHolderContextBase 

	{
		private readonly THolder m_holder;
		private readonly THolderContext m_holderContext;

		protected THolder Holder
		{
			[DebuggerStepThrough]
			get { return m_holder; }
		}

		protected THolderContext HolderContext
		{
			[DebuggerStepThrough]
			get { return m_holderContext; }
		}

		public abstract ITypeWithProperties<TIProperty, TPropDeclColl> Type { get; }

		public int Count
		{
			[DebuggerStepThrough]
			get
			{
				return Storage.Count;
			}
		}

		public bool RemoveProperty(PropertyInfo info)
		{
			return Storage.RemoveProperty(info);
		}

		/// <summary>
		/// Passes default(TStorage), which is null because TStorage is class-constrained, so the
		/// base class receives no storage instance.
		/// </summary>
		protected PropertyCollectionBase(
			THolder holder, 
			THolderContext holderContext, 
			ITypeWithProperties<TIProperty, TPropDeclColl> type)
			: this(holder, holderContext, type, default(TStorage))
		{
		}

		/// <summary>
		/// Type is checked before holder, so when both are null the exception names type.
		/// holderContext is not checked, so this constructor accepts a null context.
		/// </summary>
		protected PropertyCollectionBase(
			THolder holder, 
			THolderContext holderContext, 
			ITypeWithProperties<TIProperty, TPropDeclColl> type, 
			TStorage storage)
			: base(storage)
		{
			if (ReferenceEquals(type, null))
			{
				throw new ArgumentNullException("type");
			}
			if (ReferenceEquals(holder, null))
			{
				throw new ArgumentNullException("holder");
			}
			m_holder = holder;
			m_holderContext = holderContext;
		}

		/// <summary>
		/// Copy constructor: the copy shares the original's holder and context references, and
		/// base(original) deals with the storage.
		/// </summary>
		protected PropertyCollectionBase(PropertyCollectionBase<THolder, TStorage, TIProperty, TPropDeclColl, THolderContext> original)
			: base(original)
		{
			m_holder = original.m_holder;
			m_holderContext = original.m_holderContext;
		}

		/// <summary>
		/// Writes one line per record as "Info:value". A record with no value object shows "null
		/// value", while a value object whose Value is null shows "&lt;null&gt;".
		/// </summary>
		public override string ToString()
		{
			var stringBuilder = new StringBuilder();
			foreach (var propertyRecord in GetAllProperties())
			{
				string value;
				if (ReferenceEquals(propertyRecord.Value, null))
				{
					value = "null value";
				}
				else if (ReferenceEquals(propertyRecord.Value.Value, null))
				{
					value = "<null>";
				}
				else
				{
					value = propertyRecord.Value.ToString();
				}
				stringBuilder.AppendFormat("{0}:{1}", propertyRecord.Info, value);
				stringBuilder.AppendLine();
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Keeps the default out of storage: if the declaration's Default is 0 and the value is 0,
		/// the entry is removed instead of written. A null value throws ArgumentNullException, and
		/// extension properties throw ApplicationException before any storage change.
		/// </summary>
		protected virtual void SetProperty(TIProperty property, IPropertyValue value)
		{
			if (ReferenceEquals(value, null))
			{
				throw new ArgumentNullException("value");
			}
			if (property.Info.IsExtension) 
			{
				throw new ApplicationException("Try to set extension property!");
			}
			if(value.Equals(property.Default))
			{
				Storage.RemoveProperty(property.Info);
			}
			else
			{
				Storage.SetPropertyValue(property.Info, value);
			}
		}

		/// <summary>
		/// The declaration is looked up before GeneratePropertyValue converts the raw object.
		/// </summary>
		public void SetProperty(PropertyInfo property, object value)
		{
			var declaration = GetPropertyDeclaration(property);
			SetProperty(declaration, property.GeneratePropertyValue(value));
		}

		public void SetProperty<TValue>(PropertyInfo<TValue> property, TValue value)
		{
			var declaration = GetPropertyDeclaration(property);
			SetProperty(declaration, property.GeneratePropertyValue(value));
		}

		public void SetProperty(PropertyInfo property, IPropertyValue value)
		{
			var declaration = GetPropertyDeclaration(property);
			SetProperty(declaration, value);
		}

		/// <summary>
		/// Unlike RemoveProperty, which passes the info straight to storage, this goes through the
		/// declaration lookup and removes by the declaration's Info.
		/// </summary>
		public void ClearProperty(PropertyInfo property)
		{
            var declaration = GetPropertyDeclaration(property);
            Storage.RemoveProperty(declaration.Info);
		}

		public abstract IPropertyValue GetProperty(PropertyInfo property);

		/// <summary>
		/// True only when the property is declared and GetProperty returns a non-null value.
		/// </summary>
		public bool Contains(PropertyInfo property)
		{
			return CheckPropertyDeclaration(property) && ! ReferenceEquals(GetProperty(property), null);
		}
		
		/// <summary>
		/// Returns true for any declared property, even when GetProperty yields null.
		/// TryGetNotNullProperty also rejects null.
		/// </summary>
		public bool TryGetProperty(PropertyInfo property, out IPropertyValue value)
		{
			if (!CheckPropertyDeclaration(property))
			{
				value = null;
				return false;
			}

			value = GetProperty(property);
			return true;
		}

		/// <summary>
		/// GetProperty(property) binds to the generic overload below, so its cast applies here as
		/// well.
		/// </summary>
		public bool TryGetProperty<TValue>(PropertyInfo<TValue> property, out IPropertyValue<TValue> value)
		{
			if (!CheckPropertyDeclaration(property))
			{
				value = null;
				return false;
			}

			value = GetProperty(property);
			return true;
		}

		public bool TryGetNotNullProperty(PropertyInfo property, out IPropertyValue value)
		{
			return TryGetProperty(property, out value) && !ReferenceEquals(value, null);
		}

		public bool TryGetNotNullProperty<TValue>(PropertyInfo<TValue> property, out IPropertyValue<TValue> value)
		{
			return TryGetProperty(property, out value) && !ReferenceEquals(value, null);
		}

		/// <summary>
		/// The cast throws InvalidCastException when the stored value does not implement
		/// IPropertyValue&lt;TValue&gt;. A null result passes through as null.
		/// </summary>
		public IPropertyValue<TValue> GetProperty<TValue>(PropertyInfo<TValue> property)
		{
			return (IPropertyValue<TValue>)GetProperty((PropertyInfo)property);
		}

		public abstract bool IsPropertyDefault(PropertyInfo property);

		public abstract IPropertyCollection Clone();

		#region DebugView
		/// <summary>
		/// Debugger proxy that wraps the list GetAllProperties returns when the proxy is created.
		/// Items is marked RootHidden, so the records appear directly under the collection.
		/// </summary>
		private sealed class DebugView : Shared.Diagnostics.IDebugViewCollection
		{
#pragma warning disable 169
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private readonly DebugViewCollection<System.Collections.Generic.IList<PropertyRecord>, PropertyRecord> m_view;
#pragma warning restore 169

			public DebugView(PropertyCollectionBase<THolder, TStorage, TIProperty, TPropDeclColl, THolderContext> value)
			{
				m_view = new DebugViewCollection<System.Collections.Generic.IList<PropertyRecord>, PropertyRecord>(value.GetAllProperties());
			}

			[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
			public Shared.Diagnostics.DebugItem[] Items
			{
				[DebuggerStepThrough]
				get { return m_view.Items; }
			}
		}
		#endregion
	}
}
