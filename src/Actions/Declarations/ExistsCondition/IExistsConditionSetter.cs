using Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition;
using Quest.Schema.Common.Types;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition
{
    /// <summary>
    /// Задает условия exists типам элементов: строкой-шаблоном или готовым условием.
    /// </summary>
    public interface IExistsConditionSetter<TDvsr> : ISetterWithItemTypes<TDvsr, string>, ISetterWithItemTypes<TDvsr, ConditionHolder>
    {
    }
}
