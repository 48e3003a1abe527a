namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>
    /// Turns a stored path (of any index type) into the object names of a model.
    /// </summary>
    public interface ISearchLevelsResolver
    {
        SearchLevels<string> ResolveLevels(SearchLevels levels);

        SearchLevels<string> ResolveLevelsToStrong(SearchLevels levels);
    }
}
