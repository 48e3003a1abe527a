namespace Quest.Schema.Common.Base.Static
{
	/// <summary>
	/// Стратегия получения объекта "по-умолчанию", не зависящего от дивизора.
	/// </summary>
	public abstract class StaticSetStrategy<TSet>
	{
		public abstract TSet GetSet();
	}
}
