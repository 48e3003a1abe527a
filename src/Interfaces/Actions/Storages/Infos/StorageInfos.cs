/*
 * Fixed storage kinds with indexes 1 to 4, plus a read-only dictionary of them keyed and sorted by
 * index, which a StorageCollection can take as the kinds it accepts.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Quest.Schema.Common.Interfaces.Actions.Storages.Infos
{
    /// <summary>
    /// Storages of the common modules
    /// </summary>
    public static class StorageInfos
    {
        /// <summary>
        /// Indexes must stay unique: the SortedList initializer throws on a repeated key, which
        /// fails the type's static initialization.
        /// </summary>
        public static readonly StorageInfo ScriptLocations = new StorageInfo(1, "ScriptLocations");

        public static readonly StorageInfo ActionMessages = new StorageInfo(2, "ActionMessages");

        public static readonly StorageInfo ObjectMessages = new StorageInfo(3, "ObjectMessages");

        public static readonly StorageInfo SpecConditions = new StorageInfo(4, "SpecConditions");

        /// <summary>
        /// All of them by index
        /// </summary>
        public static readonly IDictionary<int, StorageInfo> Dictionary = new ReadOnlyDictionary<int, StorageInfo>(new SortedList<int, StorageInfo>
        {
            { ScriptLocations.Index, ScriptLocations },
            { ActionMessages.Index, ActionMessages },
            { ObjectMessages.Index, ObjectMessages },
            { SpecConditions.Index, SpecConditions }
        });
    }
}
