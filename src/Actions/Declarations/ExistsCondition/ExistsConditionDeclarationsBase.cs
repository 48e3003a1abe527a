namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition
{
	/// <summary>
	/// Common ancestor of the <see cref="ActionLogicalDeclarationsBase"/> and <see cref="ActionStringDeclarationsBase"/>.
	/// </summary>
	public abstract class ExistsConditionDeclarationsBase
	{
		public const string ConditionNotSupported = "##NOT_SUPPORTED##";

		protected ExistsConditionDeclarationsBase()
		{
		}
	}
}
