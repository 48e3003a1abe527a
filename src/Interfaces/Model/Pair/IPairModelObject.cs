using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Model.Pair
{
    /// <summary>
    /// An object of a compared pair of models: its source side and its target side.
    /// </summary>
    public interface IPairModelObject
    {
        /// <summary>
        /// The object in the source (a fake holder or null when only the target has it).
        /// </summary>
        IPropertyHolder Source { get; }

        /// <summary>
        /// The object in the target (a fake holder or null when only the source has it).
        /// </summary>
        IPropertyHolder Target { get; }

        SearchLevels<string> GetSearchLevels();

        /// <summary>
        /// The descendants of the given types.
        /// </summary>
        IEnumerable<IPairModelObject> GetChildren(params int[] types);
    }
}
