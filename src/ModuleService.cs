using Quest.Schema.Common.OnionMechanism.Modules;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions.Layers;

namespace Quest.Schema.Common
{
	/// <summary>
	/// Служба разного рода информации о типах, юниверсах, дивизорах.
	/// Внимание - службы умеют существовать независимо одна от другой и
	/// с ними всегда необходимо думать о том, что запрошнная информация
	/// может еще не полностью создаться. В такой ситуации исключения быть 
	/// не может, т.к. такая механика -- несрабатывание условия будет 
	/// нормально, т.к. объекты с определенной информацией создадутся, вероятно позднее
	/// </summary>
	public abstract class ModuleService : GlobalService
	{
		/// <summary>
		/// Получение модуля
		/// </summary>
		public abstract Module GetModule(ModuleInfo moduleInfo);
	}
}
