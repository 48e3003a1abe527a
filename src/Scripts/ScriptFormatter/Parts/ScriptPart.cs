/*
 * Builds script text from a main line and a list of sub-parts. GetScript writes either the
 * MainPart followed by the sub-parts, starting with a delimiter, or the BeginWord followed by the
 * sub-parts. Sub-parts are separated by Delemiter and may be wrapped in brackets. AddSubPart turns
 * off the begin word on nested parts, so only the outer part writes its keyword.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Quest.Schema.Common.Scripts.ScriptFormatter.Parts
{
    public abstract class ScriptPart<T> : IScriptPart, IEnumerable<T>
    {
        #region Fields
        private readonly bool m_AddBracketsOption;
        /// <summary>
        /// The constructor always overwrites this initializer, so BeginWord can still be null;
        /// GetScript checks for that with IsNullOrEmpty.
        /// </summary>
        private readonly string m_BeginWord = String.Empty;
        private List<T> m_SubParts = new List<T>();
        private string m_delimiter = String.Empty;
        private string m_mainPart = String.Empty;
        /// <summary>
        /// Starts as true; AddSubPart sets it to false on any part that becomes nested.
        /// </summary>
        private bool m_withBeginWord = true;
        #endregion
        protected ScriptPart(string beginWord, string delemiter, bool addBracketsOption)
        {
            m_BeginWord = beginWord;
            m_delimiter = delemiter;
            m_AddBracketsOption = addBracketsOption;
        }
        #region Public properties.
        private bool AddBracketsOption
        {
            [DebuggerStepThrough]
            get
            {
                return m_AddBracketsOption;
            }
        }
        public bool Empty
        {
            [DebuggerStepThrough]
            get
            {
                // A part counts as empty only when it has no main text and no sub-parts; such a
                // part writes nothing.
                return String.IsNullOrEmpty(MainPart) && (SubParts.Count == 0);
            }
        }
        public T this[int index]
        {
            [DebuggerStepThrough]
            get
            {
                return SubParts[index];
            }
        }
        public string MainPart
        {
            [DebuggerStepThrough]
            get
            {
                return m_mainPart;
            }
            [DebuggerStepThrough]
            set
            {
                m_mainPart = value;
                // Null is stored as an empty string, so MainPart never returns null.
                if (ReferenceEquals(m_mainPart, null))
                {
                    m_mainPart = String.Empty;
                }
            }
        }
        public bool WithBeginWord
        {
            [DebuggerStepThrough]
            get
            {
                return m_withBeginWord;
            }
            [DebuggerStepThrough]
            set
            {
                m_withBeginWord = value;
            }
        }
        public string BeginWord
        {
            [DebuggerStepThrough]
            get
            {
                return m_BeginWord;
            }
        }
        public string Delemiter
        {
            [DebuggerStepThrough]
            get
            {
                return m_delimiter;
            }
            [DebuggerStepThrough]
            protected set
            {
                m_delimiter = value;
            }
        }
        /// <summary>
        /// Derived parts override this to put brackets around each nested script part.
        /// </summary>
        protected virtual bool WithBracketSubPart
        {
            [DebuggerStepThrough]
            get
            {
                return false;
            }
        }
        #endregion
        #region Public methods.
        public void ClearSubParts()
        {
            m_SubParts.Clear();
        }
        internal ScriptPart<T> Copy()
        {
            // The list is copied, but the sub-part objects are not, so changes made inside a
            // nested part show through in both the copy and the original.
            var copy = (ScriptPart<T>)MemberwiseClone();
            copy.m_SubParts = new List<T>(m_SubParts);
            return copy;
        }
        public string GetScript()
        {
            StringBuilder build = new StringBuilder();
            GetScript(build);
            return build.ToString();
        }
        #endregion
        #region Public methods.
        public void GetScript(StringBuilder sb)
        {
            // When main text is present, BeginWord is skipped, and the sub-parts follow a leading
            // delimiter: MainPart "X", delimiter ", " and sub-parts "a" and "b" with brackets on
            // give "X", a new line, then ", (a, b)".
            if (!String.IsNullOrEmpty(MainPart))
            {
                sb.AppendLine(MainPart);
                GetSubPart(sb, true);
                return;
            }
            // With neither main text nor sub-parts, nothing is written, not even the begin word.
            if (m_SubParts.Count == 0)
            {
                return;
            }
            if (WithBeginWord && !String.IsNullOrEmpty(BeginWord))
            {
                sb.AppendLine(BeginWord);
            }
            GetSubPart(sb, false);
        }
        public bool AddSubPart(T subPart)
        {
            // Empty strings are turned down and reported with false; a null sub-part is not a
            // String, so it is still added.
            if (subPart is String && String.IsNullOrEmpty((subPart as String)))
            {
                return false;
            }
            if (subPart is IScriptPart)
            {
                var scriptPart = (IScriptPart)subPart;
                // Nested parts must not repeat their keyword inside the parent's output.
                scriptPart.WithBeginWord = false;
            }
            m_SubParts.Add(subPart);
            return true;
        }
        #endregion
        protected List<T> SubParts
        {
            [DebuggerStepThrough]
            get
            {
                return m_SubParts;
            }
        }
        #region Private methods.
        /// <summary>
        /// Writes the sub-parts with the delimiter between them, an optional delimiter in front,
        /// and optional outer brackets; with no sub-parts it writes nothing at all, brackets
        /// included.
        /// </summary>
        private void GetSubPart(StringBuilder sb, bool addFirstDelimiter)
        {
            if (SubParts.Count == 0)
            {
                return;
            }
            if (addFirstDelimiter)
            {
                sb.Append(Delemiter);
            }
            if (AddBracketsOption)
            {
                sb.Append("(");
            }
            // Despite its name, this flag becomes true once one item has been written, so a
            // delimiter goes before every item except the first.
            bool first = false;
            foreach (T subPart in SubParts)
            {
                if (first)
                {
                    sb.Append(Delemiter);
                }
                else
                {
                    first = true;
                }
                if (subPart is IScriptPart)
                {
                    if (WithBracketSubPart)
                    {
                        sb.Append("(");
                    }
                    ((IScriptPart)subPart).GetScript(sb);
                    if (WithBracketSubPart)
                    {
                        sb.Append(")");
                    }
                }
                else
                {
                    // Items that are not script parts are written with Append(object), which
                    // writes their ToString text.
                    sb.Append(subPart);
                }
            }
            if (AddBracketsOption)
            {
                sb.Append(")");
            }
        }
        #endregion
        public IEnumerator<T> GetEnumerator()
        {
            return SubParts.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
