using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// A property holder that stands for an object of a model (or a placeholder for its path):
    /// it also gives its path with strong (main) type indexes.
    /// </summary>
    public interface IModelCommonObject : IPropertyHolder
    {
        SearchLevels<string> GetStrongSearchLevels();
    }
}
