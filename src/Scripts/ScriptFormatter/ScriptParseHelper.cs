/*
 * Splits a SQL script into named clause texts with one regular expression, and splits batches on
 * lines that start with GO.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Quest.Schema.Common.Scripts.ScriptFormatter
{
  public static class ScriptParseHelper
  {
    /// <summary>
    /// The pattern matches right to left, with ^ anchored at line starts and dot crossing newlines,
    /// so each clause runs from its keyword up to the next clause and any text before SELECT
    /// becomes Prefix.
    /// </summary>
    public static Regex SplitScriptRegEx = new Regex(@"(?<Prefix>.+)?(?<Select>^SELECT.+)(?<From>^FROM.+)(?<Where>^WHERE.*)?(?<GroupBy>^GROUP BY.*)?(?<OrderBy>^ORDER BY.*)?(?<Postfix>^GO\b.*)?", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.RightToLeft);
    public static Regex splitterRegEx = new Regex(@"^GO\b", RegexOptions.Compiled | RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    private static readonly ScriptParts[] ms_scriptPartsArray = new[] {ScriptParts.Prefix, ScriptParts.Select, ScriptParts.From, ScriptParts.Where, ScriptParts.GroupBy, ScriptParts.OrderBy, ScriptParts.Postfix};

    public static IDictionary<ScriptParts, string> GetScriptParts(string script)
    {
      // An empty script also raises ArgumentNullException.
      if (string.IsNullOrEmpty(script))
      {
        throw new System.ArgumentNullException("script");
      }

      var match = SplitScriptRegEx.Match(script);

      var dict = new Dictionary<ScriptParts, string>(ms_scriptPartsArray.Length);

      if (match.Success)
      {
        foreach (var part in ms_scriptPartsArray)
        {
          var group = match.Groups[part.ToString()];
          if (group.Success)
          {
            dict.Add(part, group.Value);
          }
        }
      }

      // A failed match leaves the dictionary empty, so it gives the same exception as a missing
      // SELECT or FROM.
      if (!dict.ContainsKey(ScriptParts.Select) || !dict.ContainsKey(ScriptParts.From))
      {
        throw new System.ApplicationException("Incorrect script");
      }

      return dict;
    }

    /// <summary>
    /// Only the GO word itself is removed, and the rest of its line starts the next piece.
    /// </summary>
    public static string[] SplitByDelemiter(string value)
    {
      return splitterRegEx.Split(value);
    }
  }
}
