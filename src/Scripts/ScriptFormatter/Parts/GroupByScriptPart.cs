/*
 * Script part for GROUP BY clauses, joining items with commas.
 */
namespace Quest.Schema.Common.Scripts.ScriptFormatter.Parts
{
  public sealed class GroupByScriptPart: ScriptPart<string>
  {
    public GroupByScriptPart()
      : base("GROUP BY", ",", false)
    { }
  }
}
