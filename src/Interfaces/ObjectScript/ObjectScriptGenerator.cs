using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.ObjectScript
{
    /// <summary>
    /// Gives the script of an object of a model.
    /// </summary>
    public abstract class ObjectScriptGenerator
    {
        /// <summary>
        /// The script of the object at the path, null if there is no object.
        /// </summary>
        public abstract string GetScript(SearchLevels<string> levels);
    }
}
