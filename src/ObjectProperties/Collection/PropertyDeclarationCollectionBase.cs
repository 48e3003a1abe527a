/*
 * Abstract base for typed collections of property declarations. Derived classes supply the count,
 * the indexer, lookup by info or short index, enumeration and Initialize. The base maps the typed
 * members onto the non-generic IPropertyDeclarationCollection and IEnumerable views, and adds
 * lookup by PropertyInfo and text output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Schema.Common.Interfaces.ObjectProperties;

namespace Quest.Schema.Common.ObjectProperties.Collection
{
    public abstract class PropertyDeclarationCollectionBase<TIProperty> : IEnumerable<TIProperty>, IPropertyDeclarationCollection where TIProperty : IPropertyDeclaration
    {
        /// <summary>
        /// Lookup by info reduces to its Index, so two infos with the same index are treated as the
        /// same property.
        /// </summary>
        public bool Contains(PropertyInfo info)
        {
            return Contains(info.Index);
        }

        public abstract int Count { get; }

        public abstract TIProperty this[PropertyInfo info] { get; }

        /// <summary>
        /// Writes one line per declaration in enumeration order; an empty collection gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (TIProperty prop in this)
            {
                builder.AppendLine(prop.ToString());
            }
            return builder.ToString();
        }

        public abstract void Initialize(int propertyTypeIndex, ICollection<TIProperty> extensionProperties, ICollection<TIProperty> properties);

        public abstract bool Contains(short propertyIndex);

        /// <summary>
        /// The non-generic enumerator routes to the abstract typed GetEnumerator, so derived
        /// classes implement enumeration once.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        IPropertyDeclaration IPropertyDeclarationCollection.this[PropertyInfo property] => this[property];

        public abstract bool TryGetValue(PropertyInfo info, out TIProperty property);

        /// <summary>
        /// The typed declaration is assigned to the IProperty out parameter even when the lookup
        /// fails, so the caller gets whatever the typed TryGetValue left there.
        /// </summary>
        bool IPropertyDeclarationCollection.TryGetValue(PropertyInfo info, out IProperty property)
        {
            bool res = TryGetValue(info, out TIProperty declaration);
            property = declaration;
            return res;
        }

        public abstract IEnumerator<TIProperty> GetEnumerator();
    }
}
