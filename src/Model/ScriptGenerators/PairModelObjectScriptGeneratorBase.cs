/*
 * Base for script generators that find property holders through a pair model. The sealed
 * GetHolder(levels) looks up the pair object for the search levels in the model supplied at
 * construction. It returns null when nothing is found and otherwise defers to the derived
 * GetHolder(pairObj).
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Model.ScriptGenerators
{
    public abstract class PairModelObjectScriptGeneratorBase : ObjectScriptGeneratorBase
    {
        private readonly ISinglePairModel m_model;

        protected PairModelObjectScriptGeneratorBase(ISinglePairModel model, Divisor divisor)
            : base(divisor)
        {
            // The model is required, since every holder lookup goes through it.
            if (object.ReferenceEquals(model, null))
            {
                throw new ArgumentNullException("model");
            }

            m_model = model;
        }

        #region Overrides of ObjectScriptGeneratorBase

        protected sealed override IPropertyHolder GetHolder(SearchLevels<string> levels)
        {
            var pairObj = m_model.FindObject(levels);


            if (object.ReferenceEquals(pairObj, null))
            {
                return null;
            }
            return GetHolder(pairObj);
        }

        #endregion

        /// <summary>
        /// Only called with a non-null pair object found in the model.
        /// </summary>
        protected abstract IPropertyHolder GetHolder(IPairModelObject pairObj);
    }
}
