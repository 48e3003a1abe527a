namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>
    /// Gives the display name of an object path on a platform (models use it to name their view nodes).
    /// </summary>
    public interface ISearchLevelsLocalizer
    {
        string GetName(SearchLevels<string> levels);
    }
}
