using System.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.ObjectSearch
{
  /// <summary>
  /// The caller's side of an object search: runs the composed scripts on its connection
  /// and roots the found objects in its object tree.
  /// </summary>
  public abstract class SearchObjectContext
  {
    /// <summary>
    /// Runs a search script; the rows of the first table are the found objects.
    /// </summary>
    public abstract DataSet RunQuery(string script);

    /// <summary>
    /// Returns a new path (the caller may add levels to it) of the parent of the found objects.
    /// </summary>
    public abstract SearchLevels<string> GetBaseLevels(byte parentTreeLevel);

    /// <summary>
    /// Returns the tag of the search result with the given path.
    /// </summary>
    public abstract object GetTargetTag(SearchLevels<string> levels);
  }
}
