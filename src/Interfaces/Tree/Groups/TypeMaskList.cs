using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Quest.Schema.Common.Interfaces.Tree.Groups
{
    /// <summary>
    /// The type index masks that split the items of a group level by level.
    /// </summary>
    public sealed class TypeMaskList : ReadOnlyCollection<int>
    {
        public TypeMaskList(IList<int> masks)
            : base(masks)
        {
        }
    }
}
