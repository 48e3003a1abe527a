using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Model
{
    /// <summary>
    /// An object of a loaded model.
    /// </summary>
    public interface IModelObject : IPropertyHolder
    {
        /// <summary>
        /// The dependencies on objects that use this one (the dependency's Source is this object).
        /// </summary>
        IEnumerable<Dependency> GetUsedByDepends();

        /// <summary>
        /// The dependencies on objects this one uses (the dependency's Target is this object).
        /// </summary>
        IEnumerable<Dependency> GetUsesDepends();
    }
}
