using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectScript;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Model.ScriptGenerators
{
    /// <summary>
    /// Scripts an object found by <see cref="GetHolder"/> for a divisor, through the platform's <see cref="SchemaService"/>.
    /// </summary>
    public abstract class ObjectScriptGeneratorBase : ObjectScriptGenerator
    {
        private readonly Divisor m_divisor;

        protected ObjectScriptGeneratorBase(Divisor divisor)
        {
            m_divisor = divisor;
        }

        public override string GetScript(SearchLevels<string> levels)
        {
            var holder = GetHolder(levels);
            if (ReferenceEquals(holder, null))
            {
                return null;
            }
            var divisor = GetDivisor();
            return GlobalServices.Get<SchemaService>(divisor.Platform).GetObjectScript(holder, divisor);
        }

        /// <summary>
        /// The divisor the script is made for.
        /// </summary>
        protected virtual Divisor GetDivisor()
        {
            return m_divisor;
        }

        protected abstract IPropertyHolder GetHolder(SearchLevels<string> levels);
    }
}
