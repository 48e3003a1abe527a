using System;
using Quest.Schema.Common.Interfaces.ObjectProperties;

namespace Quest.Schema.Common.ObjectProperties.Collection.Common
{
	public abstract partial class PropertyCollectionBase<THolder, TStorage, TIProperty, TPropDeclColl, THolderContext>
	{
		/// <summary>
		/// The declaration of the property in the holder's type; throws if the type does not declare it.
		/// </summary>
		protected TIProperty GetPropertyDeclaration(PropertyInfo info)
		{
			TIProperty declaration;
			if (!Type.Properties.TryGetValue(info, out declaration))
			{
				throw new ArgumentException(string.Format("Property {0} is not declared for the type", info), "info");
			}
			return declaration;
		}

		/// <summary>
		/// Checks the declaration without throwing. Contains and TryGetProperty rely on this check.
		/// </summary>
		protected bool CheckPropertyDeclaration(PropertyInfo info)
		{
			return Type.Properties.Contains(info);
		}

		/// <summary>
		/// Throws ArgumentException when the holder's type does not declare the property.
		/// </summary>
		public PropertyContextStates GetPropertyContextState(PropertyInfo property)
		{
			return GetPropertyDeclaration(property).ContextEnabled(Holder, HolderContext);
		}
	}
}
