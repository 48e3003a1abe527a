/*
 * Builds ExtractLevelDelegate instances that turn one DataRow into a SearchLevel<string>. The name
 * is always the text of columnName, and the overloads differ only in how the integer type is
 * found: a fixed value, a type column mapped through an ObjectTypeHelper, or a callback.
 */
using System;
using System.Data;
using Quest.Schema.Common.Interfaces.ObjectSearch;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ObjectSearch.Declarations;

namespace Quest.Schema.Common.ObjectSearch.Strategies
{
  public static class LevelExtr
  {
    public static ExtractLevelDelegate NameType(string columnName, int typeIndex)
    {
      return (context, row) => new SearchLevel<string>(row[columnName].ToString(), typeIndex);
    }

    public static ExtractLevelDelegate NameType(string columnName, string columnType, ObjectTypeHelper<int> typeHelper)
    {
      // Convert.ToInt32 runs each time the delegate is called, so a DBNull or non-numeric type
      // cell fails then, not when the delegate is built.
      return (context, row) => new SearchLevel<string>(row[columnName].ToString(),
        typeHelper.GetModelType(Convert.ToInt32(row[columnType])));
    }

    public static ExtractLevelDelegate NameType(
      string columnName,
      string columnType,
      ObjectTypeHelper<string> typeHelper)
    {
      return (context, row) => new SearchLevel<string>(row[columnName].ToString(),
        typeHelper.GetModelType(row[columnType].ToString().TrimEnd(new char[] { })));
    }

    public static ExtractLevelDelegate NameType(string columnName, Func<DataRow, int> typeFunc)
    {
      return (context, row) => new SearchLevel<string>(row[columnName].ToString(), typeFunc(row));
    }

    public static ExtractLevelDelegate NameType(string columnName,
      Func<SearchObjectContext, DataRow, int> typeFunc)
    {
      return (context, row) => new SearchLevel<string>(row[columnName].ToString(), typeFunc(context, row));
    }
  }
}
