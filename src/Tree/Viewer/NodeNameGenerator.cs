using System;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Tree.Base;

namespace Quest.Schema.Common.Tree.Viewer
{
    /// <summary> Класс реализует алгоритм построения имени ветви навигатора
    /// </summary>
    /// <typeparam name="TIndex">Индекс ветви.<br/>
    /// На данный момент возможны два варианта:
    /// <list type="">
    /// <item>int - для Искомого дерева.</item>
    /// <item>string - для Дерева обьектов.</item>
    /// </list>
    /// </typeparam>
    /// <typeparam name="TType">Тип ветви</typeparam>
    /// <typeparam name="TContent">Содержимое ветви</typeparam>
    public abstract class NodeNameGenerator<TIndex, TType, TContent>
        where TIndex : IEquatable<TIndex>
        where TType : ITreeType
        where TContent : ItemContent<TIndex>
    {
        /// <summary> Метод вычисляет имя ветви навигатора
        /// </summary>
        /// <param name="item">Ветвь для отображения</param>
        public abstract string GenerateName(Item<TIndex, TType, TContent> item);
    }
}
