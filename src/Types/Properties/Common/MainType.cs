/*
 * Main type for property-carrying types, adding a list of extension properties to the item-type
 * handling it inherits. The documentation attributes name the type and its anchor image after its
 * Info, and a nested view shows the type's index, set, item types and extension properties in the
 * debugger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Scripts.ScriptFormatter.Parts;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Shared.Collections;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Types.Properties.Common
{
    [DocName("{Info}")]
    [DocImage("{Info}", DocImageForAnchor.TypeInfoAnchor)]
    [DebuggerTypeProxy(typeof(MainType<,,>.DebugView))]
    public class MainType<TType, TIProperty, TPropDeclColl> : WithItemTypes.MainType<TType, IPropertyMainType<TIProperty>>, 
        IPropertyMainType<TIProperty> where TIProperty : IPropertyDeclaration
        where TPropDeclColl : PropertyDeclarationCollectionBase<TIProperty>, new()
        where TType : ItemType<TIProperty, TPropDeclColl>
    {
        /// <summary>
        /// Hidden from the debugger; DebugView shows it as the "Extension properties" entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IList<TIProperty> m_extensionProperties;

        /// <summary>
        /// Returns null until SetExtensionProperties has been called; after that it is never null.
        /// </summary>
        public IList<TIProperty> ExtensionProperties
        {
            [DebuggerStepThrough]
            get
            {
                return m_extensionProperties;
            }
        }
        protected internal void SetExtensionProperties(IList<TIProperty> extensionProperties)
        {
            // A null argument is replaced by the shared NullList instance, so after the call
            // readers can use the list without checking for null.
            m_extensionProperties = extensionProperties ?? NullList<TIProperty>.Instance;
        }

        #region Nested type: DebugView
        /// <summary>
        /// The debugger proxy; its Doc attributes also set the names and the count descriptions
        /// used when the type is documented.
        /// </summary>
        private sealed class DebugView
        {
            [DocIgnore]
            private readonly MainType<TType, TIProperty, TPropDeclColl> m_obj;
            public DebugView(MainType<TType, TIProperty, TPropDeclColl> obj)
            {
                m_obj = obj;
            }
            [DocIgnore]
            public TypeInfo Info
            {
                [DebuggerStepThrough]
                get
                {
                    // Info shows the type's Index under the name that the documentation attributes
                    // refer to.
                    return m_obj.Index;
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
            [DocName("Item types")]
            [DocDescription("Count = {Count}")]
            public ItemTypeCollection<TType> ItemTypes
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.ItemTypes;
                }
            }
            [DocName("Extension properties")]
            [DocDescription("Count = {Count}")]
            public IList<TIProperty> ExtensionProperties
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.ExtensionProperties;
                }
            }
        }
        #endregion
    }
}
