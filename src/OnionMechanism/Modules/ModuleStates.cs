/*
 * Byte-backed states; None is the first member and so the default zero value.
 */
namespace Quest.Schema.Common.OnionMechanism.Modules
{
	public enum ModuleStates : byte
	{
		None,
		DefaultInitialized,
		Initialized,
		Running,
		Completed,
		Canceled,
		ExceptionOccurred
	}
}
