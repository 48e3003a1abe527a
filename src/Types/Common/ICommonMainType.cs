/*
 * An interface with no access modifier, so it is internal, and it exposes only a TypeInfo.
 */
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Common
{
	interface ICommonMainType
	{
		TypeInfo Info { get; }
	}
}
