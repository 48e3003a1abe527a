/*
 * Tests object search end to end against a real in-memory SQLite database. NewPlatformScripts
 * declares three scripts on one generator: Tables, Objects (version 2 only) and two-level Columns.
 * Each script has WHERE parts, checkers and row extractors. GetSet picks the declarations that
 * match a Divisor. The Search helper runs every script whose checkers accept a
 * CompiledSearchInstance. It reports each hit as its dotted level path plus the target tag in hex.
 * The last test shows that a missing file name, checker or extractor for a divisor makes GetSet
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.Sqlite;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectSearch;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectSearch;
using Quest.Schema.Common.ObjectSearch.Declarations;
using Quest.Schema.Common.ObjectSearch.Strategies;
using Quest.Schema.Common.Scripts;
using Quest.Schema.Common.Scripts.ScriptFormatter;
using Quest.Shared;
using Quest.Shared.Resources;
using Xunit;

namespace Quest.Schema.Common.Tests
{
  public class ObjectSearchTests
  {
    /// <summary>
    /// Type indexes used as SearchLevel types and as tags; Search prints tags in hex, so a table
    /// hit ends in ":8000", a view in ":C000" and a column in ":10000".
    /// </summary>
    private const int Database = 0x4000, Table = 0x8000, View = 0xC000, Column = 0x10000, TablesAndViews = 0x14000;

    private static readonly Divisor V1 = new Divisor(ProviderPlatforms.SqlServer, new Version(1, 0));
    private static readonly Divisor V2 = new Divisor(ProviderPlatforms.SqlServer, new Version(2, 0));

    private static readonly ScriptInfo Tables = new ScriptInfo(1, "Tables");
    private static readonly ScriptInfo Objects = new ScriptInfo(2, "Objects");
    private static readonly ScriptInfo Columns = new ScriptInfo(3, "Columns");

    /// <summary>
    /// The caller's search context: a real in-memory SQLite database; found objects are rooted in database "main".
    /// </summary>
    private sealed class SqliteSearchContext : SearchObjectContext, IDisposable
    {
      /// <summary>
      /// An in-memory SQLite database lives only while this connection stays open, so it is opened
      /// once in the constructor and closed only by Dispose.
      /// </summary>
      private readonly SqliteConnection m_connection = new SqliteConnection("Data Source=:memory:");
      public readonly List<string> Scripts = new List<string>();

      public SqliteSearchContext()
      {
        m_connection.Open();
        using (var command = m_connection.CreateCommand())
        {
          // Seed rows the scripts are asserted against: sys_users is the one system object,
          // OrderTotals the one view ('V'), and only tables 1 and 2 own columns.
          command.CommandText =
            "CREATE TABLE objects (id INTEGER, name TEXT, type TEXT, is_system INTEGER);" +
            "INSERT INTO objects VALUES (1, 'Orders', 'U', 0), (2, 'Customers', 'U', 0), (3, 'sys_users', 'U', 1), (4, 'OrderTotals', 'V', 0);" +
            "CREATE TABLE columns (table_id INTEGER, name TEXT);" +
            "INSERT INTO columns VALUES (1, 'OrderId'), (2, 'CustomerId'), (2, 'Phone');";
          command.ExecuteNonQuery();
        }
      }

      public override DataSet RunQuery(string script)
      {
        // Every executed script is recorded in order so a test can inspect the SQL text the
        // generator built.
        Scripts.Add(script);
        var set = new DataSet();
        using (var command = m_connection.CreateCommand())
        {
          command.CommandText = script;
          using (var reader = command.ExecuteReader())
          {
            var table = new DataTable();
            // The reader's rows are loaded into the single table of the returned set.
            table.Load(reader);
            set.Tables.Add(table);
          }
        }
        return set;
      }

      public override SearchLevels<string> GetBaseLevels(byte parentTreeLevel)
      {
        // Every found path is rooted at a level named "main" of type Database, which is why
        // results read "main.Orders" rather than "Orders".
        return new SearchLevels<string>(parentTreeLevel, new SearchLevel<string>("main", Database));
      }

      public override object GetTargetTag(SearchLevels<string> levels)
      {
        // The tag is the type index of the deepest level, so a column hit is tagged Column, not
        // Table.
        return levels.LastLevelTypeIndex;
      }

      public void Dispose()
      {
        m_connection.Dispose();
      }
    }

    private static SearchObjSetGenerator<Divisor> NewGenerator()
    {
      // The script context draws script files from the test assembly under the
      // "Quest.Schema.Common.Tests.Sql" prefix; SetFileName below names files inside it.
      var extractor = new ResourceFileExtractor(typeof(ObjectSearchTests).Assembly, "Quest.Schema.Common.Tests.Sql");
      return new SearchObjSetGenerator<Divisor>(new ScriptContext<Divisor>(extractor));
    }

    private static SearchObjSetGenerator<Divisor> NewPlatformScripts()
    {
      // TablesAndViews is a group of Table and View, so resolving its database codes yields both
      // 'U' and 'V', as the version 2 search for "Order%" shows.
      var types = new ObjectTypeHelper<string>(new TypeInfoDictionary(new[]
      {
        new TypeInfo(ProviderPlatforms.SqlServer, "Table", Table), new TypeInfo(ProviderPlatforms.SqlServer, "View", View),
        new TypeInfo(ProviderPlatforms.SqlServer, "TablesAndViews", TablesAndViews, new TypeGroup(Table, View))
      }));
      types.Add(Table, "U");
      types.Add(View, "V");

      var generator = NewGenerator();
      var tables = generator.AddCommonObject(Condition<Divisor>.Full, Tables);
      tables.SetFileName(Condition<Divisor>.Full, "Tables");
      // The search text is pasted into the LIKE pattern, so SQL wildcards such as % pass straight
      // through.
      tables.AddScriptPart(ScriptParts.Where, Checkers.SearchInNameNotEmptyNames, instance => "o.name LIKE '" + instance.SearchNames[0] + "'");
      // Dropped when system objects are included; with "%er%" and no system objects this keeps
      // sys_users out of the results.
      tables.AddScriptPart(ScriptParts.Where, Checkers.ExcludeSystem, "o.is_system = 0");
      tables.AddChecker(Checkers.SearchInName);
      tables.AddChecker(Checkers.StrongType(Table));
      tables.AddExtractor(1, LevelExtr.NameType("name", Table));

      // version 2 only: tables and views, the type taken from a type column
      var objects = generator.AddCommonObject(new Condition<Divisor>(V2), Objects);
      objects.SetFileName(new Condition<Divisor>(V2), "Objects");
      objects.AddScriptPart(ScriptParts.Select, Checkers.True, "o.type");
      // Builds one IN list from the codes of every requested type; for a View filter it becomes
      // "o.type IN ('V')", and a type with no codes adds nothing.
      objects.AddScriptPart(ScriptParts.Where, Checkers.True, instance => "o.type IN ('" + String.Join("', '", instance.ObjFilter.SelectMany(
        filter => types.TryGetDatabaseTypes(filter.Type, out List<string> codes) ? codes : new List<string>())) + "')");
      objects.AddScriptPart(ScriptParts.Where, Checkers.SearchInNameNotEmptyNames, instance => "o.name LIKE '" + instance.SearchNames[0] + "'");
      objects.AddChecker(Checkers.Type(View, TablesAndViews));
      // Here the level type comes from the row's "type" column, mapped back through the code
      // table, so 'V' becomes View (0xC000).
      objects.AddExtractor(1, LevelExtr.NameType("name", "type", types));

      // two levels: the table, then the column with its type from a function
      var columns = generator.AddCommonObject(Condition<Divisor>.Full, Columns);
      columns.SetFileName(Condition<Divisor>.Full, "Columns");
      columns.AddScriptPart(ScriptParts.Where, Checkers.SearchInNameNotEmptyNames, instance => "c.name LIKE '" + instance.SearchNames[0] + "'");
      columns.AddChecker(Checkers.SearchInNameNotEmptyNames);
      columns.AddChecker(Checkers.StrongType(Column));
      // One row yields two levels: the owning table from "table_name", then the column, whose type
      // the function fixes to Column.
      columns.AddExtractor(1, LevelExtr.NameType("table_name", Table), LevelExtr.NameType("name", row => Column));
      return generator;
    }

    private static CompiledSearchInstance Instance(string name, bool includeSystem, params int[] types)
    {
      var options = new CompiledSearchInstance.SearchInstanceOptions { SearchTextOption = SearchOptions.SearchInNames, IncludeSystem = includeSystem };
      // The search text is the only search name, and each requested type index becomes one object
      // type filter.
      return new CompiledSearchInstance(options, new[] { name }, null, types.Select(type => new SearchObjType(type)).ToArray());
    }

    private static List<string> Search(SearchObjSet set, SearchObjectContext context, CompiledSearchInstance instance)
    {
      var found = new List<string>();
      foreach (SearchObjScript script in set.Objects.Where(script => script.IncludeToSearch(instance)))
      {
        // A script that finds nothing returns null rather than an empty list, so the check below
        // is required.
        List<SearchResult> results = script.Search(context, instance);
        if (results != null)
        {
          found.AddRange(results.Select(result => result.Levels + ":" + ((int)result.Tag).ToString("X")));
        }
      }
      // Ordinal order makes the assertions deterministic: "main.Customers.CustomerId" sorts before
      // "main.Customers:8000" because '.' precedes ':'.
      found.Sort(StringComparer.Ordinal);
      return found;
    }

    [Fact]
    public void SearchObjectsInDatabase()
    {
      var generator = NewPlatformScripts();
      using (var context = new SqliteSearchContext())
      {
        SearchObjSet v1 = generator.GetSet(V1);
        // Objects is declared for V2 only, so the V1 set holds just Tables and Columns.
        Assert.Equal(new[] { Tables, Columns }, v1.GetIndexes().OrderBy(info => info.Index));

        // With "%er%" and no system objects: Orders and Customers match as tables, sys_users is
        // excluded by is_system, OrderTotals by type 'U', and of the columns only OrderId and
        // CustomerId match, not Phone.
        Assert.Equal(new[] { "main.Customers.CustomerId:10000", "main.Customers:8000", "main.Orders.OrderId:10000", "main.Orders:8000" },
          Search(v1, context, Instance("%er%", false, Table, Column)));
        // The type filter from the script file comes first, and the declared WHERE parts follow,
        // joined by AND inside one pair of parentheses.
        Assert.Contains("WHERE o.type = 'U'\n\n AND (o.name LIKE '%er%' AND o.is_system = 0)", context.Scripts[0].Replace("\r\n", "\n"));

        // Each name appears once, so only the Objects script answered the TablesAndViews filter
        // here, with each row tagged by its own type.
        Assert.Equal(new[] { "main.OrderTotals:C000", "main.Orders:8000" },
          Search(generator.GetSet(V2), context, Instance("Order%", true, TablesAndViews)));
        Assert.Equal(new[] { "main.OrderTotals:C000" }, Search(generator.GetSet(V2), context, Instance("%", true, View)));
      }
    }

    [Fact]
    public void ScriptsTakePartByTheirCheckers()
    {
      var set = NewPlatformScripts().GetSet(V2);
      var byName = Instance("Ord%", false, Table);
      // For a Table filter, only Tables passes its checkers: Objects accepts only View or
      // TablesAndViews, and Columns requires Column.
      Assert.Equal(new[] { Tables }, set.Objects.Where(script => script.IncludeToSearch(byName)).Select(script => script.Index));

      byName.Options.SearchTextOption = SearchOptions.SearchInDeclaration;
      // Every script's checkers need a search in names, so switching to declaration search
      // excludes all of them.
      Assert.DoesNotContain(set.Objects, script => script.IncludeToSearch(byName));

      using (var context = new SqliteSearchContext())
      {
        // No row matches "Nothing%", and Search reports that as null.
        Assert.Null(set.GetObject(Tables).Search(context, Instance("Nothing%", true, Table)));
      }
    }

    [Fact]
    public void MissingDeclarationForDivisorThrowsOnGetSet()
    {
      var generator = NewGenerator();
      var noFile = generator.AddCommonObject(Condition<Divisor>.Full, Tables);
      noFile.SetFileName(new Condition<Divisor>(V1), "Tables");
      noFile.AddChecker(Checkers.True);
      noFile.AddExtractor(1, LevelExtr.NameType("name", Table));
      // A declaration limited to V1 still builds the V1 set; the same declaration has no file name
      // for V2, so GetSet(V2) throws.
      Assert.Equal(1, generator.GetSet(V1).Count);
      Assert.Throws<ArgumentNullException>(() => generator.GetSet(V2));

      generator = NewGenerator();
      var noChecker = generator.AddCommonObject(Condition<Divisor>.Full, Tables);
      noChecker.SetFileName(Condition<Divisor>.Full, "Tables");
      // The only checker is tied to V2, so the V1 set finds none and throws ArgumentException.
      noChecker.AddChecker(new Condition<Divisor>(V2), Checkers.True);
      noChecker.AddExtractor(1, LevelExtr.NameType("name", Table));
      Assert.Throws<ArgumentException>(() => generator.GetSet(V1));

      generator = NewGenerator();
      var noExtractor = generator.AddCommonObject(Condition<Divisor>.Full, Tables);
      noExtractor.SetFileName(Condition<Divisor>.Full, "Tables");
      noExtractor.AddChecker(Checkers.True);
      // No extractor was added, so building any set throws ArgumentNullException.
      Assert.Throws<ArgumentNullException>(() => generator.GetSet(V1));
    }
  }
}
