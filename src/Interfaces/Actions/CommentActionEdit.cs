using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// A comment put among the actions.
    /// </summary>
    [DebuggerDisplay("{Type}: {Text}")]
    public class CommentActionEdit : IActionEdit
    {
        private readonly ActionInfo m_info;

        public CommentActionEdit(ActionInfo info)
        {
            if (ReferenceEquals(info, null))
            {
                throw new ArgumentNullException("info");
            }
            m_info = info;
        }

        public ActionInfo Info { [DebuggerStepThrough] get { return m_info; } }

        public string Text { get; set; }

        public CommentTypes Type { get; set; }
    }
}
