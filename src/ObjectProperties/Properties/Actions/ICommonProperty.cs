/*
 * Action-side common property with a typed value. It inherits default and context-enabled
 * registration from ICommonPropertyBase, with Actions.IProperty as the concrete objects, and adds
 * ContextDefaultInfo<TValue> entries, optionally under a Condition.
 */
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;

namespace Quest.Schema.Common.ObjectProperties.Properties.Actions
{
    public interface ICommonProperty<TDvsr, TValue, THolderContext>
        : ICommonPropertyBase<TDvsr, TValue, IProperty<THolderContext>, THolderContext, NullContext>
        where THolderContext : PropertyHolderContextBase
    {

        void AddContextDefaultInfo(ContextDefaultInfo<TValue> value);
        void AddContextDefaultInfo(Interfaces.Declarations.Condition<TDvsr> condition, ContextDefaultInfo<TValue> value);
    }
}
