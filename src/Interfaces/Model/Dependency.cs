using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Model
{
    /// <summary>
    /// Which dependencies of an object to look for.
    /// </summary>
    [Flags]
    public enum DependencyModifiers
    {
        None = 0,
        /// <summary>The objects that use the object.</summary>
        UsedBy = 1,
        /// <summary>The objects the object uses.</summary>
        Uses = 2,
        /// <summary>Also the dependencies of the object's children.</summary>
        Childrens = 4
    }

    /// <summary>
    /// One dependency between two objects: <see cref="Target"/> uses <see cref="Source"/>.
    /// </summary>
    public sealed class Dependency
    {
        private readonly SearchLevels<string> m_source;
        private readonly SearchLevels<string> m_target;

        public Dependency(SearchLevels<string> source, SearchLevels<string> target)
        {
            m_source = source;
            m_target = target;
        }

        public SearchLevels<string> Source
        {
            get { return m_source; }
        }

        public SearchLevels<string> Target
        {
            get { return m_target; }
        }
    }

    /// <summary>
    /// The dependencies between two standalone objects of a schema: <see cref="Target"/> uses <see cref="Source"/>.
    /// </summary>
    public sealed class SchemaDependency
    {
        private readonly SearchLevels<string> m_source;
        private readonly SearchLevels<string> m_target;
        private readonly List<Dependency> m_dependencies = new List<Dependency>();

        public SchemaDependency(SearchLevels<string> source, SearchLevels<string> target)
        {
            m_source = source;
            m_target = target;
        }

        public SearchLevels<string> Source
        {
            get { return m_source; }
        }

        public SearchLevels<string> Target
        {
            get { return m_target; }
        }

        /// <summary>
        /// The dependencies between the two objects and their children.
        /// </summary>
        public ICollection<Dependency> Dependencies
        {
            get { return m_dependencies; }
        }
    }

    /// <summary>
    /// Gives the dependencies of an object of a schema.
    /// </summary>
    public abstract class DependencyManager
    {
        public abstract IEnumerable<SchemaDependency> GetDependencies(SearchLevels<string> root, DependencyModifiers modifier);
    }
}
