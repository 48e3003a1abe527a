/*
 * Names the clause slots of a script, with None as zero.
 */
namespace Quest.Schema.Common.Scripts.ScriptFormatter
{
	public enum ScriptParts
	{
		None,
        Select,
        From,
        Where,
        GroupBy,
        OrderBy,
        Prefix,
        Postfix
	}
}
