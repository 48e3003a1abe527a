namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// An action being edited: created by an <see cref="ActionOwner"/> and saved back to it.
    /// </summary>
    public interface IActionEdit
    {
        ActionInfo Info { get; }
    }
}
