namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// Результат предварительной обработки сохраняемого действия.
    /// </summary>
    public enum SavingActionStatuses
    {
        /// <summary>Свойства действия обработаны, действие сохраняется.</summary>
        AllPropertiesApplied,
        /// <summary>У действия не осталось данных, сохранять нечего.</summary>
        NoActionData
    }

    /// <summary>
    /// Результат предварительной обработки свойства сохраняемого действия.
    /// </summary>
    public enum SavingActionPropertyStatuses
    {
        /// <summary>Свойство остается без изменений.</summary>
        None,
        /// <summary>Свойство неверно и удаляется из действия.</summary>
        Wrong
    }
}
