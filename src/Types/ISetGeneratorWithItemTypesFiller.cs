using Quest.Schema.Common.Base;

namespace Quest.Schema.Common.Types
{
	/// <summary>Filler whose setters set values of <typeparamref name="TValue"/> on the item types chosen by extension masks.</summary>
	public interface ISetGeneratorWithItemTypesFiller<TDvsr, TIndex, TValue> : ISetGeneratorFiller<TIndex, ISetterWithItemTypes<TDvsr, TValue>>
	{
	}
}
