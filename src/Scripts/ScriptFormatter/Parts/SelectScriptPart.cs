/*
 * SELECT clause part that hands ScriptPart the SELECT keyword and a comma as separator.
 */
namespace Quest.Schema.Common.Scripts.ScriptFormatter.Parts
{
  public sealed class SelectScriptPart : ScriptPart<string>
  {
    public SelectScriptPart()
      : base("SELECT", ",", false)
    {
    }
  }
}
