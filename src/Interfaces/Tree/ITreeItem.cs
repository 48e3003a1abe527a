using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Tree
{
    /// <summary>
    /// Item of an object tree, whatever its type and content are.
    /// </summary>
    public interface ITreeItem<TIndex>
    {
        TIndex Index { get; }

        byte Level { get; }

        bool HasChildren { get; }

        ItemContent<TIndex> Content { get; }

        ITreeItem<TIndex> Parent { get; }

        IEnumerable<ITreeItem<TIndex>> Aliases { get; }

        ITreeItemChildren<TIndex> Children { get; }
    }
}
