/*
 * FROM clause part of a formatted script, with its items separated by line breaks.
 */
namespace Quest.Schema.Common.Scripts.ScriptFormatter.Parts
{
    public sealed class FromScriptPart : ScriptPart<string>
    {
        public FromScriptPart()
            : base("FROM", "\r\n", false)
        {
        }
    }
}
