using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Types
{
    /// <summary>
    /// One extension of a main type: the bits it sets in an item type index and its name.
    /// </summary>
    [DebuggerDisplay("{Name} {Mask}")]
    public sealed class ExtensionInfo
    {
        private readonly int m_mask;
        private readonly string m_name;

        public ExtensionInfo(int mask, string name)
        {
            m_mask = mask;
            m_name = name;
        }

        public int Mask
        {
            [DebuggerStepThrough]
            get { return m_mask; }
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }
    }

    /// <summary>
    /// The extensions of a main type, with every index its item types can combine from them.
    /// </summary>
    public sealed class ExtensionInfoCollection : ReadOnlyCollection<ExtensionInfo>
    {
        private readonly int m_mask;
        private readonly IList<int> m_allExtensionIndexes;

        public ExtensionInfoCollection(IList<ExtensionInfo> list)
            : base(list)
        {
            var indexes = new SortedSet<int> { 0 };
            foreach (ExtensionInfo info in list)
            {
                m_mask |= info.Mask;
                foreach (int index in new List<int>(indexes))
                {
                    indexes.Add(index | info.Mask);
                }
            }
            m_allExtensionIndexes = new List<int>(indexes).AsReadOnly();
        }

        /// <summary>All the extension bits.</summary>
        public int Mask
        {
            [DebuggerStepThrough]
            get { return m_mask; }
        }

        /// <summary>Every combination of the extensions (0, the bare main type, first).</summary>
        public IList<int> AllExtensionIndexes
        {
            [DebuggerStepThrough]
            get { return m_allExtensionIndexes; }
        }

        /// <summary>
        /// For each combination of the extensions a mask that keeps the main index and that combination
        /// of an item type index.
        /// </summary>
        public IEnumerable<int> AllMaskCombination
        {
            get
            {
                foreach (int extension in m_allExtensionIndexes)
                {
                    yield return ~m_mask | extension;
                }
            }
        }

        /// <summary>The names of the extensions set in <paramref name="extension"/>, as a suffix of the type name.</summary>
        public string ConvertToString(int extension)
        {
            var names = new List<string>();
            foreach (ExtensionInfo info in this)
            {
                if (info.Mask != 0 && (extension & info.Mask) == info.Mask)
                {
                    names.Add(info.Name);
                }
            }
            return names.Count == 0 ? String.Empty : String.Format(" ({0})", String.Join(", ", names));
        }
    }
}
