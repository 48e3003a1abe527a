namespace Quest.Schema.Common.Interfaces.Actions.Hierarchy
{
    /// <summary>
    /// Способ добавления действия в родительское выражение.
    /// </summary>
    public enum StatementParentAddTypes
    {
        /// <summary>Не задано (значение по умолчанию сохраняется).</summary>
        None = 0,
        /// <summary>Добавить последним.</summary>
        AppendLast
    }
}
