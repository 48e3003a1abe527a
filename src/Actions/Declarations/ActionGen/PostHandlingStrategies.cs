/*
 * Static callbacks with one shared signature for a created action edit: one leaves the edit
 * unchanged, the other sets a configuration flag on it.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Records;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen
{
	/// <summary>
	/// Разные стратегии обработки созданного, но не добавлденного действия
	/// </summary>
	public abstract class PostHandlingStrategies<TGenerationContext>
	{
		/// <summary>
		/// Идентичность
		/// </summary>
		public static void Default(DDLPropActionEdit edit, IPropertyHolder obj, TGenerationContext context)
		{
		}

		/// <summary>
		/// Sets BeginAndEndGroup to true on the edit and ignores the object and the context.
		/// </summary>
		public static void SetBeginAndEndGroup(DDLPropActionEdit edit, IPropertyHolder obj, TGenerationContext context)
		{
			edit.SetConfiguration(ActionConfigurations.BeginAndEndGroup, true);
		}
	}
}
