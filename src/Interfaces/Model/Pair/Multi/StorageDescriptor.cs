/*
 * Identifies the targets of a multi-pair comparison. StorageIndex wraps an int with value
 * equality, so it can key dictionaries such as the per-storage overview, and StorageDescriptor
 * pairs one index with the name shown for it.
 */
using System;
using Quest.Schema.Common.Interfaces.Model;

namespace Quest.Schema.Common.Interfaces.Model.Pair.Multi
{
    /// <summary>
    /// Identifies a storage (a target of a multi-pair model).
    /// </summary>
    public struct StorageIndex : IEquatable<StorageIndex>
    {
        /// <summary>
        /// A default StorageIndex holds 0.
        /// </summary>
        private readonly int m_value;

        public StorageIndex(int value)
        {
            m_value = value;
        }

        public int Value
        {
            get { return m_value; }
        }

        public bool Equals(StorageIndex other)
        {
            return m_value == other.m_value;
        }

        /// <summary>
        /// A boxed StorageIndex compares by value, while null or any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is StorageIndex && Equals((StorageIndex)obj);
        }

        /// <summary>
        /// The int itself is the hash, which agrees with Equals: equal values always give equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return m_value;
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }

    /// <summary>
    /// A storage with the name shown for it.
    /// </summary>
    public sealed class StorageDescriptor
    {
        private readonly StorageIndex m_index;
        private readonly FriendlyName m_friendlyName;

        public StorageDescriptor(StorageIndex index, FriendlyName friendlyName)
        {
            m_index = index;
            m_friendlyName = friendlyName;
        }

        public StorageIndex Index
        {
            get { return m_index; }
        }

        public FriendlyName FriendlyName
        {
            get { return m_friendlyName; }
        }
    }
}
