/*
 * Model-side common property. Besides defaults and context-enabled delegates, it registers
 * GetHolderValueDelegate<TValue> methods, with or without a Condition, for concrete
 * Model.IProperty objects.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.ObjectProperties.Properties.Model
{
    public interface ICommonProperty<TDvsr, TValue, THolderContext>
        : ICommonPropertyBase<TDvsr, TValue, IProperty<THolderContext>, THolderContext, NullContext>
        where THolderContext : PropertyHolderContextBase
    {

        void AddGetHolderValueMethod(GetHolderValueDelegate<TValue> value);
        void AddGetHolderValueMethod(Condition<TDvsr> condition, GetHolderValueDelegate<TValue> value);
    }
}
