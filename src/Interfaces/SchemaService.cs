using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// The schema service of a platform: names of object paths and the scripts of objects.
    /// </summary>
    public abstract class SchemaService : GlobalService
    {
        public abstract ISearchLevelsLocalizer SearchLevelsNameResolver { get; }

        /// <summary>
        /// The script (DDL text) of the object for the server version of the divisor.
        /// </summary>
        public abstract string GetObjectScript(IPropertyHolder holder, Divisor divisor);
    }
}
