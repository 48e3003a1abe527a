/*
 * A set of search-object scripts keyed by ScriptInfo; it adds nothing to its Set base beyond a
 * parameterless constructor.
 */
#region using

using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;

#endregion

namespace Quest.Schema.Common.ObjectSearch.Declarations
{
    public class SearchObjSet : Set<ScriptInfo, SearchObjScript>
    {

        #region construction

        public SearchObjSet()
        {

        }

        #endregion



    }




}
