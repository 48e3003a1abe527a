/*
 * Two byte-backed enums; only ChildrenTypes is marked [Flags], and its values are powers of two so
 * they combine.
 */
using System;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete
{
	public enum SubObjectIndexTypes : byte
	{
		None,
		FromHolderChildren,
		FromExtraChildrenStrategy
	}

	[Flags]
	public enum ChildrenTypes : byte
	{
		None = 0,
		Required = 1,
		StubRequired = 2,
		Extra = 4
	}
}
