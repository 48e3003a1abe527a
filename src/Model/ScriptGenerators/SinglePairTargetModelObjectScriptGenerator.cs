/*
 * Single-pair script generator that gives the base class each pair object's Target as its property
 * holder; model and divisor pass straight to the base constructor.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;

namespace Quest.Schema.Common.Model.ScriptGenerators {
    public sealed class SinglePairTargetModelObjectScriptGenerator : PairModelObjectScriptGeneratorBase {
        public SinglePairTargetModelObjectScriptGenerator(ISinglePairModel model, Divisor divisor) : base(model, divisor){}

        protected override IPropertyHolder GetHolder(IPairModelObject pairObj) {
            return pairObj.Target;
        }
    }
}
