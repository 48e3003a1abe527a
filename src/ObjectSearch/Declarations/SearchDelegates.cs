/*
 * ADO.NET-based extraction shapes: one turns a single DataRow into a SearchLevel<string>, and the
 * other turns a whole DataSet into a list of SearchResult.
 */
using System.Collections.Generic;
using System.Data;
using Quest.Schema.Common.Interfaces.ObjectSearch;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.ObjectSearch.Declarations
{
    public delegate SearchLevel<string> ExtractLevelDelegate(SearchObjectContext context, DataRow row);
    public delegate List<SearchResult> ExtractResultDelegate(SearchObjectContext context, DataSet set);    
}
