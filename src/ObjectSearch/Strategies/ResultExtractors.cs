/*
 * Turns the first table of a search DataSet into one SearchResult per row. Each row's levels are
 * the context's base levels followed by one level from each extractor.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.ObjectSearch.Declarations;
using Quest.Schema.Common.Interfaces.ObjectSearch;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;
using System.Data;
using System.Data.Common;

namespace Quest.Schema.Common.ObjectSearch.Strategies
{
  public static class ResultExtractors
  {
    public static ExtractResultDelegate GetPartly(byte parentTreeLevel, params ExtractLevelDelegate[] levelExtractors)
    {
      // An empty extractor list is rejected when the delegate is built, not when it runs.
      if (levelExtractors.Length == 0)
        throw new ArgumentException("Collection is empty", "levelExtractors");
      return delegate(SearchObjectContext context, DataSet set)
               {
                 // No table or no rows yields null, not an empty list, and tables after the first
                 // are never read.
                 if (set.Tables.Count == 0 || set.Tables[0].Rows.Count == 0)
                   return null;
                 DataTable dataTable = set.Tables[0];
                 var results = new List<SearchResult>(dataTable.Rows.Count);
                 foreach (DataRow row in
                   dataTable.Rows)
                 {
                   // Base levels are requested again for every row. With two extractors and three
                   // rows, three results are produced, each holding the base levels followed by
                   // two levels in extractor order.
                   SearchLevels<string> levels = context.GetBaseLevels(parentTreeLevel);
                   foreach (var levExt in
                     levelExtractors)
                   {
                     levels.Add(levExt(context, row));
                   }
                   results.Add(new SearchResult(levels, context.GetTargetTag(levels)));
                 }
                 return results;
               };
    }
  }
}
