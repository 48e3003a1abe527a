/*
 * The flag values are distinct powers of two, so options combine with bitwise OR; None is zero.
 */
using System;

namespace Quest.Schema.Common.OnionMechanism.Modules
{
	[Flags]
	public enum ModuleConfigurations
	{
		None = 0,
		
		AllowAddActions = 1,
		AllowAddActionMessages = 2,		
		AllowAddScriptLocations = 4,
		AllowAddSpecConditions = 8,
		
		AllowAddObjectMessages = 16
	}
}
