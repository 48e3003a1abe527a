/*
 * Keeps a two-way mapping between database type indexes and integer model types. Add records each
 * database type against one model type. It also registers those database types under every model
 * type derived from it: the indexes of a group, the distinct masked combinations of an extended
 * type, or just the type itself. TryGetDatabaseTypes answers the reverse query and expands group
 * types at lookup time. GetModelType answers the forward query. Only lookups made after the
 * relevant Add calls see the mappings.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.ObjectSearch
{
    public sealed class ObjectTypeHelper<TTypeIndex>
    {
        private readonly TypeInfoDictionary m_typeDictionary;
        /// <summary>
        /// Forward map: each database type has exactly one model type, which Add enforces.
        /// </summary>
        private readonly Dictionary<TTypeIndex, int> m_databaseTypeToModelDict;
        /// <summary>
        /// Reverse map: a model type can collect database types from several Add calls, and the
        /// per-key list is grown in place.
        /// </summary>
        private readonly Dictionary<int, List<TTypeIndex>> m_modelTypeToDatabaseDict;

        public ObjectTypeHelper(TypeInfoDictionary typeDictionary)
        {
            m_typeDictionary = typeDictionary;
            m_databaseTypeToModelDict = new Dictionary<TTypeIndex, int>();
            m_modelTypeToDatabaseDict = new Dictionary<int, List<TTypeIndex>>();
        }

        #region properties

        public TypeInfoDictionary TypeDictionary
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_typeDictionary;
            }
        }

        #endregion


        public bool TryGetDatabaseTypes(int type, out List<TTypeIndex> databaseTypes)
        {
            TypeInfo ti;
            // For a group, the lists of its member indexes are concatenated, and a database type
            // shared by two members appears twice. The result is true only if at least one member
            // had entries.
            if (TypeDictionary.TryGetValue(type, out ti) && ti.IsGroup)
            {
                databaseTypes = new List<TTypeIndex>();
                List<TTypeIndex> outTypes;
                foreach (int i in ti.Group.Indexes)
                {
                    if (m_modelTypeToDatabaseDict.TryGetValue(i, out outTypes))
                    {
                        databaseTypes.AddRange(outTypes);
                    }

                }
                return !(databaseTypes.Count == 0);
            }
            // Types that are not groups, or are missing from the dictionary, fall back to a direct
            // reverse lookup.
            return m_modelTypeToDatabaseDict.TryGetValue(type, out databaseTypes);
            
        }

        public int GetModelType(TTypeIndex value)
        {
            // Throws KeyNotFoundException for a database type that was never added.
            return m_databaseTypeToModelDict[value];
        }

        public void Add(int modelType, params TTypeIndex[] databaseTypes)
        {
            int tryModelType;
            foreach (TTypeIndex databaseType in databaseTypes)
            {
                // Re-adding a database type with the same model type is allowed and skipped.
                // Mapping it to a different model type throws ArgumentException.
                if (m_databaseTypeToModelDict.TryGetValue(databaseType, out tryModelType))
                {
                    if (tryModelType != modelType)
                    {
                        throw new ArgumentException(string.Format("'{0}' already added", databaseType), "modelType");   
                    }
                }
                else
                {
                    m_databaseTypeToModelDict.Add(databaseType, modelType);
                }
            }

            List<int> modelTypes = new List<int>();
            // The type info is looked up with the strong-type bits only, while the full modelType
            // is used below.
            TypeInfo ti = TypeDictionary[modelType & SearchLevels.StrongTypeMask];
            if (ti.IsGroup)
            {
                modelTypes.AddRange(ti.Group.Indexes);
            }
            else if (ti.HasExtension)
            {
                // Each mask combination produces a key, duplicates are dropped, and each kept key
                // gets the database types. For example, with modelType 0x0105 and masks 0x00FF and
                // 0xFFFF, the keys are 0x05 and 0x0105.
                foreach (int mask in ti.ExtensionInfos.AllMaskCombination)
                {
                    int d = modelType & mask;
                    if (!modelTypes.Contains(d))
                    {
                        modelTypes.Add(d);    
                    }
                }
            }
            else
            {
                modelTypes.Add(modelType);
            }

            List<TTypeIndex> outTypes;
            foreach (int i in modelTypes)
            {
                if (!m_modelTypeToDatabaseDict.TryGetValue(i, out outTypes))
                {
                    // The first registration copies the argument array into a new list. Later
                    // registrations append only database types not already in the list.
                    outTypes = new List<TTypeIndex>(databaseTypes);
                    m_modelTypeToDatabaseDict.Add(i, outTypes);
                }
                else
                {
                    foreach (TTypeIndex databaseType in databaseTypes)
                    {
                        if (!outTypes.Contains(databaseType))
                        {
                            outTypes.Add(databaseType);
                        }
                    }
                }
            }
        }

    }
}
