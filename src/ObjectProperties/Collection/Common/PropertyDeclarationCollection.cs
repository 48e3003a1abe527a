/*
 * Indexes a holder type's property declarations by property index and sorts them into
 * context-independent, context-dependent and extension groups. It also keeps one precomputed value
 * per extension property. Initialize must run before any lookup, because every dictionary is
 * created there. Regular properties are added to the common dictionary and split by
 * IsContextDepend. Extension properties are added to the common dictionary last, so they count in
 * Count, enumeration and the indexer, but sit in neither context group.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Shared.Collections;
using Quest.Shared.Diagnostics;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.ObjectProperties.Collection.Common
{
    [DebuggerTypeProxy(typeof (PropertyDeclarationCollection<,>.DebugView))]
    public class PropertyDeclarationCollection<TIProperty, THolderContext> : PropertyDeclarationCollectionBase<TIProperty>
        where TIProperty : IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
		/// <summary>
		/// One value per extension property, keyed by property index and built in Initialize from
		/// the property type index.
		/// </summary>
		private IDictionary<int, IPropertyValue<int>> m_extensionValues;
		/// <summary>
		/// Holds regular and extension properties together; Count, Contains, TryGetValue, the
		/// indexer and enumeration all read this dictionary.
		/// </summary>
		private Dictionary<int, TIProperty> m_commonDict;

        /// <summary>
        /// May be the very same instance as m_commonDict; see Initialize.
        /// </summary>
        private Dictionary<int, TIProperty> m_contextIndependDict;
        private IDictionary<int, TIProperty> m_contextDependDict;
        private IDictionary<int, TIProperty> m_extensionDict;

        #region Overrides of PropertyDeclarationCollectionBase<TIProperty>

        public override int Count
        {
            [DebuggerStepThrough]
            get { return m_commonDict.Count; }
        }


		public ICollection<TIProperty> ExtensionProperties
        {
            [DebuggerStepThrough]
            get { return m_extensionDict.Values; }
        }

		public ICollection<TIProperty> ContextIndepended
        {
            [DebuggerStepThrough]
            get { return m_contextIndependDict.Values; }
        }

		public ICollection<TIProperty> ContextDepended
        {
            [DebuggerStepThrough]
            get { return m_contextDependDict.Values; }
        }

		/// <summary>
		/// The short index widens to the int key.
		/// </summary>
		public override bool Contains(short propertyIndex)
		{
			return m_commonDict.ContainsKey(propertyIndex);
		}

		public override bool TryGetValue(PropertyInfo info, out TIProperty property)
		{
			return m_commonDict.TryGetValue(info.Index, out property);
		}

		public override TIProperty this[PropertyInfo info]
        {
            [DebuggerStepThrough]
			get { return m_commonDict[info.Index]; }
		}

        public bool TryGetContextDepend(PropertyInfo info, out TIProperty property)
        {
            return m_contextDependDict.TryGetValue(info.Index, out property);
        }

		public IPropertyValue GetExtensionValue(PropertyInfo info)
		{
			if (ReferenceEquals(info, null))
			{
				throw new System.ArgumentNullException("info");
			}

			if (!info.IsExtension)
			{
				throw new System.ArgumentException("Try get extension value for not extension info", "info");
			}
			// Returns the value precomputed in Initialize for this extension.
			return m_extensionValues[info.Index];
		}


        public override IEnumerator<TIProperty> GetEnumerator()
        {
            foreach (var _pair in m_commonDict)
            {
                yield return _pair.Value;
            }
        }

		public override void Initialize(int propertyTypeIndex, ICollection<TIProperty> extensionProperties, ICollection<TIProperty> properties)
		{
			// Only properties is null-checked; extensionProperties is read without a check.
			if (ReferenceEquals(properties, null))
			{
				throw new System.ArgumentNullException("properties");
			}

			if (extensionProperties.Count == 0)
			{
				// With no extensions, the shared NullDictionary instances stand in for the two
				// extension maps.
				m_extensionValues = NullDictionary<int, IPropertyValue<int>>.Instance;
				m_extensionDict = NullDictionary<int, TIProperty>.Instance;
			}
			else
			{
                m_extensionValues = new Dictionary<int, IPropertyValue<int>>(extensionProperties.Count);
                m_extensionDict = new Dictionary<int, TIProperty>(extensionProperties.Count);
				foreach (TIProperty property in extensionProperties)
				{
                    // The cast throws if an extension declaration's Info is not an
                    // ExtensionPropertyInfo.
                    var extInfo = (ExtensionPropertyInfo)property.Info;
					// Only the masked bits reach the value, e.g. type index 0b1011 with mask
					// 0b0011 passes 0b0011.
					m_extensionValues.Add(extInfo.Index, extInfo.GeneratePropertyValue(propertyTypeIndex & extInfo.ExtensionMask));
					m_extensionDict.Add(extInfo.Index, property);
				}
			}
			m_commonDict = new Dictionary<int, TIProperty>(properties.Count);
            {

				int contextDependedCount = 0;
				foreach (var property in properties)
				{
                    // Repeated indexes among regular properties throw. A regular property sharing
                    // an index with an extension one would instead fail in Dictionary.Add in the
                    // final loop.
                    if(m_commonDict.ContainsKey(property.Info.Index))
                        throw new System.ApplicationException("Try add property to declaration twice!");
                    if (property.IsContextDepend)
                    {
                        contextDependedCount++;
                    }
					
					m_commonDict.Add(property.Info.Index, property);
				}

				if (contextDependedCount==0)
				{
                    m_contextDependDict = NullDictionary<int, TIProperty>.Instance;
                    // With no extensions, aliasing m_commonDict is enough. Otherwise the copy must
                    // be taken now, before the extensions are added below, or they would show up
                    // as context-independent.
                    if (extensionProperties.Count == 0)
                        m_contextIndependDict = m_commonDict;
                    else
                        m_contextIndependDict = new Dictionary<int, TIProperty>(m_commonDict);  
				}
				else
				{
                    // Both capacities are exact, since the counts were taken in the loop above.
                    m_contextIndependDict = new Dictionary<int, TIProperty>(properties.Count - contextDependedCount);
                    m_contextDependDict = new Dictionary<int, TIProperty>(contextDependedCount);
					foreach (var property in properties)
					{
						if (property.IsContextDepend)
						{
							m_contextDependDict.Add(property.Info.Index, property);
						}
						else
						{
							m_contextIndependDict.Add(property.Info.Index, property);
						}
					}
				}

				// Added after the split so that extensions stay out of both context groups.
				foreach (var property in extensionProperties)
				{
					m_commonDict.Add(property.Info.Index, property);
				}
			}
		}

        #endregion

        /// <summary>
        /// Debugger display that lists the collection's items.
        /// </summary>
        private sealed class DebugView: IDebugViewCollection
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DocIgnore]
            private readonly PropertyDeclarationCollection<TIProperty, THolderContext> m_obj;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DocIgnore]
            private readonly DebugViewCollection<PropertyDeclarationCollection<TIProperty, THolderContext>, TIProperty> m_view;

            public DebugView(PropertyDeclarationCollection<TIProperty, THolderContext> obj)
            {
                m_obj = obj;
                m_view = new DebugViewCollection<PropertyDeclarationCollection<TIProperty, THolderContext>, TIProperty>(m_obj);
            }


        	[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public DebugItem[] Items
            {
                [DebuggerStepThrough]
                get { return m_view.Items; }
            }
        }
    }
}
