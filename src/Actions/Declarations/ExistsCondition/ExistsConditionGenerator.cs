/*
 * Builds the exists-condition type set by fixing the model type-set generator to its
 * exists-condition main and item types with a NullContext. Common main types are looked up by
 * TypeInfo. FillNoneItemTypes adds a none item type to each listed type that is already
 * registered, while GetSetter returns the common main type for a type as its exists-condition
 * setter.
 */
using Quest.Schema.Common.Actions.Declarations.ExistsCondition.Types;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Types.TreeTypes;
using Quest.Schema.Common.Types.Model;
using System.Collections.Generic;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition
{
    public sealed class ExistsConditionGenerator<TDvsr> : TypeSetGenerator<
            TDvsr,
            CommonMainType<TDvsr>, 
            Quest.Schema.Common.Types.Model.MainType<Actions.Declarations.ExistsCondition.Types.ItemType>, 
            CommonItemType<TDvsr>, 
            Actions.Declarations.ExistsCondition.Types.ItemType, 
            NullContext>, 
        ISetGeneratorFiller<TypeInfo,IExistsConditionSetter<TDvsr>>
            
            where TDvsr: Interfaces.Divisor

    {
        public ExistsConditionGenerator()
            :base(NullContext.Value)
        {
        }

        public void FillNoneItemTypes(IEnumerable<TypeInfo> typeInfos)
        {
            CommonMainType<TDvsr> setter;
            foreach (var info in typeInfos)
            {
                // Type infos with no registered common object are skipped silently.
                if (TryGetCommonObject(info, out setter))
                {
                    setter.AddNoneItemType();
                }
            }
        }

        public IExistsConditionSetter<TDvsr> GetSetter(TypeInfo index)
        {
            return GetCommonObject(index);
        }
    }
}
