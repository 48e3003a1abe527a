namespace Quest.Schema.Common.Base
{
	/// <summary>
	/// Класс, новые экземпляры которого не могут создаваться извне.
	/// Используется как контекст для тех объектовб у которых не предусмотрен какой либо контекст.
	/// </summary>
	public sealed class NullContext
	{
		/// <summary>
		/// Экземпляр класса.
		/// </summary>
		public static readonly NullContext Value = new NullContext();

		/// <summary>
		/// Конструктор.
		/// Недоступен извне. Запрещает создавать новые экземпляры.
		/// </summary>
		private NullContext()
		{
		}

		/// <summary>
		/// Gives debugger views and log output a readable label instead of the type name.
		/// </summary>
		public override string ToString()
		{
			return "Null context";
		}
	}
}
