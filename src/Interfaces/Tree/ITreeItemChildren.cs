/*
 * Declares how a tree item's children are reached. FindItem follows a path of search levels,
 * TryGetItem matches a single level, and GetItems selects children by an items index or by type
 * index filter masks. The overloads take single-type levels, multi-type levels, or multi-type
 * levels whose index is a MultiIndex, so each path form has its own entry point.
 * GetRealChildrenItems is a separate listing that takes no filter at all.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Tree.Search.MultiIndexes;

namespace Quest.Schema.Common.Interfaces.Tree
{
    /// <summary>
    /// Children of a tree item: search by path and selection by group and type.
    /// </summary>
    public interface ITreeItemChildren<TIndex>
    {
        ITreeItem<TIndex> FindItem(SearchLevel<TIndex> level);

        ITreeItem<TIndex> FindItem(SearchLevels<TIndex> levels);

        ITreeItem<TIndex> FindItem(SearchLevels<TIndex> levels, int searchLevelNum);

        ITreeItem<TIndex> FindItem(SearchMultiTypeLevels<TIndex> levels);

        ITreeItem<TIndex> FindItem(SearchMultiTypeLevels<TIndex> levels, int searchLevelNum);

        ITreeItem<TIndex> FindItem(SearchMultiTypeLevels<MultiIndex<TIndex>> levels);

        ITreeItem<TIndex> FindItem(SearchMultiTypeLevels<MultiIndex<TIndex>> levels, int searchLevelNum);

        /// <summary>
        /// Each TryGetItem takes a single level rather than a whole path, and returns its result as
        /// a bool with the item in the out parameter.
        /// </summary>
        bool TryGetItem(SearchLevel<TIndex> searchLevel, out ITreeItem<TIndex> item);

        bool TryGetItem(SearchMultiTypeLevel<MultiIndex<TIndex>> searchLevel, out ITreeItem<TIndex> item);

        bool TryGetItem(SearchMultiTypeLevel<TIndex> searchLevel, out ITreeItem<TIndex> item);

        IEnumerable<ITreeItem<TIndex>> GetItems(ItemsIndex itemsIndex);

        IEnumerable<ITreeItem<TIndex>> GetItems(int filterMask);

        IEnumerable<ITreeItem<TIndex>> GetItems(params int[] filterMasks);

        IEnumerable<ITreeItem<TIndex>> GetRealChildrenItems();
    }
}
