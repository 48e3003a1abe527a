/*
 * Tests ScriptPartsFormatter, which reads a SQL script into clauses, lets callers edit them and
 * composes the script again, and ScriptParseHelper's parsing and GO-batch splitting. The tests
 * also check that clones are independent, that empty or unsplittable input is refused, and how GO
 * lines are matched.
 */
using System;
using Quest.Schema.Common.Scripts.ScriptFormatter;
using Xunit;

namespace Quest.Schema.Common.Tests
{
  public class ScriptFormatterTests
  {
    [Fact]
    public void ReadEditAndComposeScript()
    {
      var formatter = new ScriptPartsFormatter<string>();
      // Text before SELECT and the trailing GO are kept around the clauses; the composed script
      // shows both.
      formatter.ReadFromString("DECLARE @a int\nSELECT name\nFROM sysobjects\nWHERE type = 'U'\nORDER BY name\nGO\n");

      Assert.Equal("SELECT name\n", formatter.SelectPart.MainPart);
      Assert.Equal("FROM sysobjects\n", formatter.FromPart.MainPart);
      Assert.Equal("ORDER BY name\n", formatter.OrderByPart.MainPart);

      formatter.SelectPart.AddSubPart("id");
      formatter.Where.MainPart = null;
      formatter.Where.AddSubPart("type = 'U'");
      formatter.Where.AddSubPart("type = 'V'");
      // With MainPart cleared, the sub-parts joined by this separator form the whole WHERE in
      // parentheses; an empty sub-part is refused with false.
      formatter.Where.AdditionSubPartsType = " OR ";
      Assert.False(formatter.Where.AddSubPart(string.Empty));

      var script = formatter.GetScript().Replace("\r\n", "\n");
      // Each composed part ends with a blank line, and a SELECT sub-part is written on its own
      // line prefixed with a comma.
      Assert.Equal("DECLARE @a int\n\nSELECT name\n\n,id\nFROM sysobjects\n\n\nWHERE\n(type = 'U' OR type = 'V')\n\nORDER BY name\n\nGO\n\n", script);

      formatter.Where.ClearSubParts();
      Assert.True(formatter.Where.Empty);
      Assert.DoesNotContain("WHERE", formatter.GetScript());

      // a clone's parts are its own
      var clone = (ScriptPartsFormatter<string>)formatter.Clone();
      clone.SelectPart.MainPart = "SELECT id\n";
      clone.Where.AddSubPart("id > 0");
      Assert.Equal("SELECT name\n", formatter.SelectPart.MainPart);
      Assert.True(formatter.Where.Empty);
    }

    [Fact]
    public void EmptyOrIncompleteScriptsAreRefused()
    {
      // A formatter that has read nothing refuses GetScript; null or empty text throws
      // ArgumentNullException; text without a SELECT clause throws ApplicationException.
      Assert.Throws<Exception>(() => new ScriptPartsFormatter<string>().GetScript());
      Assert.Throws<ArgumentNullException>(() => ScriptParseHelper.GetScriptParts(null));
      Assert.Throws<ArgumentNullException>(() => ScriptParseHelper.GetScriptParts(string.Empty));
      Assert.Throws<ApplicationException>(() => ScriptParseHelper.GetScriptParts("UPDATE t SET a = 1"));
    }

    [Fact]
    public void BatchIsSplitOnGoLines()
    {
      // GO matches in either case when it forms a whole line, so three batches result.
      var parts = ScriptParseHelper.SplitByDelemiter("SELECT 1\nGO\nSELECT 2\ngo\nSELECT 3");
      Assert.Equal(3, parts.Length);
      Assert.Contains("SELECT 2", parts[1]);
      // a line that only starts with the letters GO is no separator
      Assert.Single(ScriptParseHelper.SplitByDelemiter("SELECT a,\ngoods\nFROM t"));
      // Lines starting with "good" are not GO lines, so they stay in the WHERE part.
      Assert.Equal("WHERE a = 1\ngood = 1\n", ScriptParseHelper.GetScriptParts("SELECT a\nFROM t\nWHERE a = 1\ngood = 1\n")[ScriptParts.Where]);
    }
  }
}
