namespace Quest.Schema.Common.Interfaces.Actions.Hierarchy
{
    /// <summary>
    /// Решает, можно ли добавить действие в элемент иерархии.
    /// </summary>
    public delegate bool AllowAddActionDelegate(ActionInfo info, IHierarchyDescriptor descriptor);

    namespace AllowAddAction
    {
        /// <summary>
        /// Готовые стратегии добавления действий.
        /// </summary>
        public static class Strategies
        {
            /// <summary>
            /// По умолчанию добавление любого действия разрешено.
            /// </summary>
            public static bool Default(ActionInfo info, IHierarchyDescriptor descriptor)
            {
                return true;
            }
        }
    }
}
