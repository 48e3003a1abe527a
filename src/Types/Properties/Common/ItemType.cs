/*
 * An item type that also owns a collection of property declarations. Properties stays null until
 * InitializeProperties runs. That method builds a new collection and initializes it with this
 * item's Index, the main type's extension properties and the supplied list. The main type must
 * already be set through SetMainType, because its ExtensionProperties are read here. A debugger
 * proxy shows Info, Set, MainType and Properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Types.Properties.Common
{
	[DocImage("{Index}", "TypeAnchor")]
	[DebuggerTypeProxy(typeof(ItemType<,>.DebugView))]
	public class ItemType<TIProperty, TPropertyCollectionDesc> : 
		global::Quest.Schema.Common.Types.WithItemTypes.ItemType<IPropertyMainType<TIProperty>>,
		ITypeWithProperties<TIProperty, TPropertyCollectionDesc> 
		where TIProperty : IPropertyDeclaration
        where TPropertyCollectionDesc : PropertyDeclarationCollectionBase<TIProperty>, new()
	{
		#region Internal Types Section
        /// <summary>
        /// Private to this class. The DebuggerTypeProxy above points here, so in the debugger it
        /// replaces the proxy declared on the base item type.
        /// </summary>
        private sealed class DebugView
        {
            #region Private Section
            [DocIgnore]
            private readonly ItemType<TIProperty, TPropertyCollectionDesc> m_obj;
            #endregion

            #region Constructors
            public DebugView(ItemType<TIProperty, TPropertyCollectionDesc> obj)
            {
                m_obj = obj;
            }
            #endregion

            #region Public Members
            [DocIgnore]
            public TypeInfo Info
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.Info;
                }
            }
            [DocIgnore]
            public ITypeSet Set
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.Set;
                }
            }
            [DocIgnore]
            public IPropertyMainType<TIProperty> MainType
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.MainType;
                }
            }
            [DocName("Properties")]
            [DocDescription("{Count}")]
            public TPropertyCollectionDesc Properties
            {
                [DebuggerStepThrough]
                get { return m_obj.Properties; }
            }
            #endregion
        }
        #endregion

        #region Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TPropertyCollectionDesc m_properties;
        #endregion

        #region ITypeWithProperties Interface
        public TPropertyCollectionDesc Properties
        {
            [DebuggerStepThrough]
            get { return m_properties; }
        }
        #endregion

        #region Internal Members
        /// <summary>
        /// Each call replaces any earlier collection with a new one. The list is passed to the
        /// collection's Initialize as given.
        /// </summary>
        internal void InitializeProperties(IList<TIProperty> properties)
        {
            m_properties = new TPropertyCollectionDesc();
            m_properties.Initialize(Index, MainType.ExtensionProperties, properties);
        }
        #endregion
	}
}
