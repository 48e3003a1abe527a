/*
 * WHERE-style clause part whose sub-parts are joined with " AND " by default and bracketed. The
 * leading word can be set through the constructor, and the joining text can be read or replaced
 * through AdditionSubPartsType, which writes the base class's Delemiter.
 */
using System.Diagnostics;

namespace Quest.Schema.Common.Scripts.ScriptFormatter.Parts
{
    public sealed class WhereScriptPart<T> : ScriptPart<T>, IWhereScriptPart
    {
        public WhereScriptPart(string beginWord)
            :base(beginWord, " AND ", true)
        {
        }

        public WhereScriptPart()
            : base("WHERE", " AND ", true)
        {
        }

        #region Implementation of IWhereScriptPart

        public string AdditionSubPartsType
        {
            [DebuggerStepThrough]
            get { return Delemiter; }
            [DebuggerStepThrough]
            set { Delemiter = value; }
        }

        /// <summary>
        /// Forces bracketed sub-parts for every WHERE part.
        /// </summary>
        protected  override bool WithBracketSubPart
        {
            [DebuggerStepThrough]
            get { return true; }
        }

        #endregion
    }
}
