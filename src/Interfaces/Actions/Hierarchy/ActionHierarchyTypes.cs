namespace Quest.Schema.Common.Interfaces.Actions.Hierarchy
{
    /// <summary>
    /// Положение действия в иерархии действий.
    /// </summary>
    public enum ActionHierarchyTypes
    {
        /// <summary>Не задано (значение по умолчанию сохраняется).</summary>
        None = 0,
        /// <summary>Действие не привязано к родительскому действию.</summary>
        Orphended,
        /// <summary>Действие добавляется в родительское действие.</summary>
        Child
    }
}
