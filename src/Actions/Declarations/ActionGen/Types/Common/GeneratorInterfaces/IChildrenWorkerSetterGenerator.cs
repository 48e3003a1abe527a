/*
 * Hands out an IChildrenWorkerSetter for a given TypeInfo, through which children workers are
 * registered for that type.
 */
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.MainInterfaces;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.GeneratorInterfaces
{
    public interface IChildrenWorkerSetterGenerator<TDvsr, TGenerationContext>
    {
        IChildrenWorkerSetter<TDvsr, TGenerationContext> GetSetter(TypeInfo info);
    }
}
