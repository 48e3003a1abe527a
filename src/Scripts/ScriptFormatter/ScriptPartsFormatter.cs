/*
 * Holds a SQL query as separate clause parts that can be filled from a script, edited one by one
 * and rendered back into a script. ReadFromString sends each clause text found by
 * ScriptParseHelper to the matching part, and keeps the prefix and postfix text as plain strings.
 * GetScript writes them back in a fixed clause order. Clone gives an independent copy whose parts
 * can change without touching the source.
 */
using System;
using System.Diagnostics;
using System.Text;
using Quest.Schema.Common.Scripts.ScriptFormatter.Parts;

namespace Quest.Schema.Common.Scripts.ScriptFormatter
{
  public sealed class ScriptPartsFormatter<TWherePart> : ICloneable
  {
    /// <summary>
    /// Parts missing from the script are not cleared, so they keep whatever an earlier read or edit
    /// set.
    /// </summary>
    public void ReadFromString(string script)
    {
      foreach (var scriptPart in ScriptParseHelper.GetScriptParts(script))
      {
        switch (scriptPart.Key)
        {
          case ScriptParts.Prefix:
            m_prefix = scriptPart.Value;
            break;
          case ScriptParts.Select:
            SelectPart.MainPart  = scriptPart.Value;
            break;
          case ScriptParts.From:
            FromPart.MainPart  = scriptPart.Value;
            break;
          case ScriptParts.Where:
            Where.MainPart  = scriptPart.Value;
            break;
          case ScriptParts.GroupBy:
            GroupByPart.MainPart  = scriptPart.Value;
            break;
          case ScriptParts.OrderBy:
            OrderByPart.MainPart  = scriptPart.Value;
            break;
          case ScriptParts.Postfix:
            m_postfix = scriptPart.Value;
            break;
          // Guards against a ScriptParts value that has no branch here.
          default:
            throw new NotSupportedException("Wrong logical branch");
        }
      }
    }

    public string GetScript()
    {
      // SELECT and FROM are required, while the other parts are always asked to write, with a line
      // break after each one up to ORDER BY.
      if (SelectPart.Empty || FromPart.Empty)
      {
        throw new Exception("Incorrect script formatter properties!");
      }

      var result = new StringBuilder();

      if (!string.IsNullOrEmpty(m_prefix))
      {
        result.Append(m_prefix);
        result.AppendLine();
      }

      SelectPart.GetScript(result);
      result.AppendLine();
      
      FromPart.GetScript(result);
      result.AppendLine();
      
      Where.GetScript(result); 
      result.AppendLine();

      GroupByPart.GetScript(result);
      result.AppendLine();

      // No line break is appended here, unlike after the earlier parts.
      OrderByPart.GetScript(result);

      if (!string.IsNullOrEmpty(m_postfix))
      {
        result.Append(m_postfix);
        result.AppendLine();
      }

      return result.ToString();
    }

    public SelectScriptPart SelectPart
    {
      [DebuggerStepThrough]
      get { return m_selectPart; }
    }

    public FromScriptPart FromPart
    {
      [DebuggerStepThrough]
      get { return m_fromPart; }
    }

    public WhereScriptPart<TWherePart> Where
    {
      [DebuggerStepThrough]
      get {return m_where; }
    }

    public GroupByScriptPart GroupByPart
    {
      [DebuggerStepThrough]
      get { return m_groupByPart; }
    }

    public OrderByScriptPart OrderByPart
    {
      [DebuggerStepThrough]
      get { return m_orderByPart; }
    }

    #region Clonable

    /// <summary>
    /// MemberwiseClone shares every field, so each part is replaced by its own copy, and the prefix
    /// and postfix strings can stay shared because strings are immutable.
    /// </summary>
    public object Clone()
    {
      var clone = (ScriptPartsFormatter<TWherePart>)MemberwiseClone();
      clone.m_selectPart = (SelectScriptPart)m_selectPart.Copy();
      clone.m_fromPart = (FromScriptPart)m_fromPart.Copy();
      clone.m_where = (WhereScriptPart<TWherePart>)m_where.Copy();
      clone.m_groupByPart = (GroupByScriptPart)m_groupByPart.Copy();
      clone.m_orderByPart = (OrderByScriptPart)m_orderByPart.Copy();
      return clone;
    }

    #endregion



    #region Fields

    private SelectScriptPart m_selectPart = new SelectScriptPart();
    private FromScriptPart m_fromPart = new FromScriptPart();
    private WhereScriptPart<TWherePart> m_where = new WhereScriptPart<TWherePart>();
    private GroupByScriptPart m_groupByPart = new GroupByScriptPart();
    private OrderByScriptPart m_orderByPart = new OrderByScriptPart();

    private string m_prefix;
    private string m_postfix;

    #endregion
  }

}
