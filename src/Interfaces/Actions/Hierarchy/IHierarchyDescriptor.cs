namespace Quest.Schema.Common.Interfaces.Actions.Hierarchy
{
    /// <summary>
    /// Описание места действия в иерархии действий для типа DDL-объекта.
    /// </summary>
    public interface IHierarchyDescriptor
    {
        StatementParentAddTypes StatementParentAddType { get; }
        ActionHierarchyTypes HierarchyType { get; }
        int DDLObjectTypeIndex { get; }
        bool AllowAddAction(ActionInfo info, IHierarchyDescriptor descriptor);
    }
}
