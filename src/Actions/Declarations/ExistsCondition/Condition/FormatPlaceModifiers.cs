/*
 * Internal byte-sized flags with values 1, 2, 4 and 8, so they combine; None is zero.
 */
using System;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition
{
	[Flags]
	internal enum FormatPlaceModifiers : byte
	{
		None = 0,
		Bracked = 1,
		StringLiteral = 2,
        DotAfterName = 4,
		Required = 8
	}	
}
