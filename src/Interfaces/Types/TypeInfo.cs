/*
 * Describes one main type of a platform: its name and main index, plus either the extensions its
 * item types can combine or, through the second constructor, a TypeGroup of member types. Equality
 * and the hash code use only the platform and the index, so descriptors that differ in name,
 * extensions or group compare equal. Because of this, keyed collections treat such descriptors as
 * one type. The extension collection is always built, and is empty when no extensions are given,
 * so ExtensionMask and HasExtension need no null check.
 */
using System;
using System.Diagnostics;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Types
{
    /// <summary>
    /// Descriptor of a main type: its name, main index (the bits of the strong type mask),
    /// the extensions its item types combine, or the member types of a group type.
    /// Two descriptors of one platform with one main index are equal.
    /// </summary>
    [DebuggerDisplay("{Name} {Index}")]
    public sealed class TypeInfo : IEquatable<TypeInfo>
    {
        #region Fields
        private readonly ProviderPlatforms m_platform;
        private readonly string m_name;
        private readonly int m_index;
        private readonly ExtensionInfoCollection m_extensionInfos;
        private readonly TypeGroup m_group;
        #endregion

        #region Constructors
        public TypeInfo(ProviderPlatforms platform, string name, int index, params ExtensionInfo[] extensionInfos)
        {
            // Only the name is checked; a null name throws before any field is set.
            if (ReferenceEquals(name, null))
            {
                throw new ArgumentNullException("name");
            }
            m_platform = platform;
            m_name = name;
            m_index = index;
            // A null extension array becomes an empty collection, with Mask 0 and
            // AllExtensionIndexes holding just 0.
            m_extensionInfos = new ExtensionInfoCollection(extensionInfos ?? new ExtensionInfo[0]);
        }

        /// <summary>
        /// Chains to the first constructor with no extensions, so a group type has an empty
        /// extension collection and an ExtensionMask of 0.
        /// </summary>
        public TypeInfo(ProviderPlatforms platform, string name, int index, TypeGroup group)
            : this(platform, name, index)
        {
            m_group = group;
        }
        #endregion

        #region Properties
        public ProviderPlatforms Platform
        {
            [DebuggerStepThrough]
            get { return m_platform; }
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }

        public int Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public ExtensionInfoCollection ExtensionInfos
        {
            [DebuggerStepThrough]
            get { return m_extensionInfos; }
        }

        public int ExtensionMask
        {
            [DebuggerStepThrough]
            get { return m_extensionInfos.Mask; }
        }

        public bool HasExtension
        {
            [DebuggerStepThrough]
            get { return m_extensionInfos.Count != 0; }
        }

        public bool IsGroup
        {
            // A descriptor is a group type exactly when it was built with a non-null TypeGroup.
            [DebuggerStepThrough]
            get { return !ReferenceEquals(m_group, null); }
        }

        public TypeGroup Group
        {
            [DebuggerStepThrough]
            get { return m_group; }
        }
        #endregion

        #region Equality
        public bool Equals(TypeInfo other)
        {
            // Name, extensions and group play no part in equality.
            return !ReferenceEquals(other, null) && other.m_index == m_index && other.m_platform == m_platform;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TypeInfo);
        }

        public override int GetHashCode()
        {
            // The platform value is scaled and XORed with the index. Equal descriptors give equal
            // hashes because both values come from the same two fields Equals compares.
            return ((int)m_platform * 397) ^ m_index;
        }
        #endregion

        public override string ToString()
        {
            return m_name;
        }
    }
}
