/*
 * Script generators that find an object in either the source model or one chosen target model of a
 * multi-pair model and pass it to the base scripting step. The base class keeps the multi-pair
 * model and asks subclasses, through GetModel, which single model to search. GetHolder looks the
 * object up by its levels in that model, and GetDivisor falls back to that model's divisor when
 * none was given. The target generator chooses its model through TargetIndex, which must be set
 * before scripting: with the default -1 no model is chosen, GetHolder yields null and no script is
 * made.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Model.ScriptGenerators
{
    public abstract class MultiPairModelObjectScriptGeneratorBase : ObjectScriptGeneratorBase
    {
        private readonly IMultiPairModel m_model;

        protected MultiPairModelObjectScriptGeneratorBase(IMultiPairModel model, Divisor divisor)
            : base(divisor)
        {
            // Null is rejected here because every lookup goes through this model.
            if (ReferenceEquals(model, null))
            {
                throw new ArgumentNullException("model");
            }
            m_model = model;
        }

        protected sealed override IPropertyHolder GetHolder(SearchLevels<string> levels)
        {
            var model = GetModel(m_model);
            if (ReferenceEquals(model, null))
            {
                return null;
            }
            return model.GetObject(levels);
        }

        /// <summary>
        /// The divisor given, else the divisor of the scripted model.
        /// </summary>
        protected override Divisor GetDivisor()
        {
            return base.GetDivisor() ?? GetModel(m_model).Divisor;
        }

        protected abstract ISingleModel GetModel(IMultiPairModel model);
    }

    public sealed class MultiPairSourceModelObjectScriptGenerator : MultiPairModelObjectScriptGeneratorBase
    {
        public MultiPairSourceModelObjectScriptGenerator(IMultiPairModel model, Divisor divisor) : base(model, divisor) { }

        protected override ISingleModel GetModel(IMultiPairModel model)
        {
            return model.Source;
        }
    }

    public sealed class MultiPairTargetModelObjectScriptGenerator : MultiPairModelObjectScriptGeneratorBase
    {
        private int m_targetIndex = -1;

        public MultiPairTargetModelObjectScriptGenerator(IMultiPairModel model, Divisor divisor) : base(model, divisor) { }

        /// <summary>
        /// The real index of the target to script, -1 for none.
        /// </summary>
        public int TargetIndex
        {
            get { return m_targetIndex; }
            set { m_targetIndex = value; }
        }

        protected override ISingleModel GetModel(IMultiPairModel model)
        {
            return m_targetIndex < 0 ? null : model.GetTarget(m_targetIndex);
        }
    }
}
