/*
 * Generates object scripts by resolving property holders from a single model, whose divisor is
 * passed to the base.
 */
using System;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Model.ScriptGenerators
{
    public sealed class ModelObjectScriptGenerator : ObjectScriptGeneratorBase
    {

        private readonly ISingleModel m_model;
        public ModelObjectScriptGenerator(ISingleModel model)
            : base(model.Divisor)
        {
            if (ReferenceEquals(model, null))
            {
                throw new ArgumentNullException("model");
            }
            m_model = model;
        }

 


        /// <summary>
        /// Holder lookup is delegated to the model's GetObject with the same search levels, so this
        /// generator sees exactly the objects the model resolves.
        /// </summary>
        protected override IPropertyHolder GetHolder(SearchLevels<string> levels)
        {
            return m_model.GetObject(levels);
        }
    }
}
