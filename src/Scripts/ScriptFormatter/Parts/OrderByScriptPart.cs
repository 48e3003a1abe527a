/*
 * Script part for ORDER BY clauses, joining items with commas.
 */
namespace Quest.Schema.Common.Scripts.ScriptFormatter.Parts
{
  public sealed class OrderByScriptPart: ScriptPart<string>
  {
    public OrderByScriptPart() : base("ORDER BY", ",", false)
    {}
  }
}
