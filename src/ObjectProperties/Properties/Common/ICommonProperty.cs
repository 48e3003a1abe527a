using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;

namespace Quest.Schema.Common.ObjectProperties.Properties.Common
{
    /// <summary>
    /// A property declared under a condition; gives the concrete property of a divisor.
    /// </summary>
    public interface ICommonProperty<TDvsr, out TIProperty, in TContext> : ICommonObjectBase<TDvsr, PropertyInfo, TIProperty, TContext>
        where TIProperty : IProperty
    {
    }
}
