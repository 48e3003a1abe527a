using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Searching
{
  /// <summary>
  /// A found object: its path in the object tree and the tag the search context gave it.
  /// </summary>
  public sealed class SearchResult
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly SearchLevels<string> m_levels;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object m_tag;

    public SearchResult(SearchLevels<string> levels, object tag)
    {
      m_levels = levels;
      m_tag = tag;
    }

    public SearchLevels<string> Levels
    {
      [DebuggerStepThrough]
      get { return m_levels; }
    }

    public object Tag
    {
      [DebuggerStepThrough]
      get { return m_tag; }
    }

    public override string ToString()
    {
      return m_levels.ToString();
    }
  }
}
