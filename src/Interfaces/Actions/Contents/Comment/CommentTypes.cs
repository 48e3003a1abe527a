namespace Quest.Schema.Common.Interfaces.Actions.Contents.Comment
{
    /// <summary>
    /// Kinds of comment actions.
    /// </summary>
    public enum CommentTypes
    {
        Comment
    }
}
