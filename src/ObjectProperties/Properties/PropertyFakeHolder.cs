using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.ObjectProperties.Properties
{
    public class PropertyFakeHolder : IModelCommonObject
    {
        /// <summary>
        /// Resolver used for all level resolution; this holder does none itself.
        /// </summary>
        private readonly ISearchLevelsResolver m_resolver;
        /// <summary>
        /// Identity of the object this holder stands for, returned as is by GetSearchLevels and
        /// ToString.
        /// </summary>
        private readonly SearchLevels<string> m_levels;

        public PropertyFakeHolder(ISearchLevelsResolver resolver, SearchLevels<string> levels)
        {
            m_resolver = resolver;
            m_levels = levels;
        }

        /// <summary>
        /// The name is the Index of the last level, so it depends on m_levels having at least one
        /// level.
        /// </summary>
        public string Name => m_levels.LastLevel.Index;

        [DebuggerDisplay(@"{Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels.ResolveTypeIndex(TypeIndex)}")]
        public int TypeIndex => m_levels.LastLevel.TypeIndex;

        /// <summary>
        /// A null parent means strategies that dereference Parent, such as ParentObject, cannot run
        /// against this holder.
        /// </summary>
        public IPropertyHolder Parent => null;

        [DebuggerDisplay(@"{Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels.ResolveTypeIndex(ParentTypeIndex)}")]
        public int ParentTypeIndex => 0;

        public bool IsBroken
        {
            [DebuggerStepThrough]
            get => false;
        }

        /// <summary>
        /// Both resolve methods ignore m_levels and only forward the given levels to the resolver.
        /// </summary>
        public SearchLevels<string> ResolveLevels(SearchLevels levels)
        {
            return m_resolver.ResolveLevels(levels);
        }

        public SearchLevels<string> ResolveLevelsToStrong(SearchLevels levels)
        {
            return m_resolver.ResolveLevelsToStrong(levels);
        }

        public SearchLevels<string> GetSearchLevels()
        {
            return m_levels;
        }

        /// <summary>
        /// The strong form is recomputed from m_levels on each call, not cached.
        /// </summary>
        public SearchLevels<string> GetStrongSearchLevels()
        {
            return m_levels.ToStrongTyped();
        }

        public bool IsFake
        {
            [DebuggerStepThrough]
            get => true;
        }

        /// <summary>
        /// Properties throws instead of returning an empty collection, so any property strategy run
        /// on a fake holder fails immediately.
        /// </summary>
        public IPropertyCollection Properties
        {
            [DebuggerStepThrough]
            get => throw new System.ApplicationException(@"Trying use properties from fake holder!");
        }

        public IEnumerable<IPropertyHolder> GetChildren()
        {
            throw new System.ApplicationException(@"Trying use children from fake holder!");
        }

        /// <summary>
        /// Throws regardless of the filters passed, the same as the parameterless overload.
        /// </summary>
        public IEnumerable<IPropertyHolder> GetChildren(params int[] filters)
        {
            throw new System.ApplicationException(@"Trying use children from fake holder!");
        }

        public override string ToString()
        {
            return m_levels.ToString();
        }
    }
}
