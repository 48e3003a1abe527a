using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Searching;

namespace Quest.Schema.Common.Interfaces.ObjectSearch
{
  /// <summary>
  /// A search script: tells if it takes part in a search and runs it.
  /// </summary>
  public interface IObjectSearcher
  {
    bool IncludeToSearch(CompiledSearchInstance instance);
    List<SearchResult> Search(SearchObjectContext context, CompiledSearchInstance instance);
  }
}
