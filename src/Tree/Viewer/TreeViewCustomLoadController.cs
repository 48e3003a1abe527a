/*
 * Base hook for custom child loading in a tree view, keyed by a byte load code; both methods throw
 * NotImplementedException, so a subclass must override each one it relies on.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Tree.Base;

namespace Quest.Schema.Common.Tree.Viewer {
    public class TreeViewCustomLoadController<TIndex, TType, TContent> 
            where TIndex : System.IEquatable<TIndex>
            where TType : ITreeType
            where TContent : ItemContent<TIndex>
    {
        public virtual bool HasItems(Item<TIndex, TType, TContent> treeItem, byte load) {
            throw new System.NotImplementedException("Need implement custom load");
        }
        public virtual IList<Item<TIndex, TType, TContent>> GetItems(Item<TIndex, TType, TContent> treeItem, byte load) {
            throw new System.NotImplementedException("Need implement custom load");
        }
    }
}
