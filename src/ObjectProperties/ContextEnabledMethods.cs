using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.ObjectProperties
{
    /// <summary>
    /// Базовый класс для всех методов контексно-зависимых свойств.
    /// </summary>
    /// <typeparam name="TPropertyHolderContext">Тип контекста.</typeparam>
    public abstract class ContextEnabledMethods<TPropertyHolderContext>
    {
        /// <summary>
        /// Определятет контекст необязательного свойства (может присутствовать в любом случае).
        /// </summary>
        /// <param name="holder"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static PropertyContextStates Optional(IPropertyHolder holder, TPropertyHolderContext context)
        {
            // Both arguments are ignored. The signature matches the delegate shape built by
            // OptionalIfNull, so this can stand in where a context-dependent check is expected.
            return PropertyContextStates.Optional;
        }
        /// <summary>
        /// Определяет контекст свойства, которое не может присутствовать ито контекста.
        /// </summary>
        /// <param name="holder"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static PropertyContextStates NotPresent(IPropertyHolder holder, TPropertyHolderContext context)
        {
            // Arguments are ignored, as in Optional; always reports NotPresent.
            return PropertyContextStates.NotPresent;
        }
        /// <summary>
        /// Создает делегат контекстной зависимости необзательного свойства. Свойство является зависимым от свойства, которому передается делегат.
        /// </summary>
        /// <typeparam name="T">Тип свойства.</typeparam>
        /// <param name="property">Свойство, для которого создаем делегат, учитывающий контекст свойства.</param>
        /// <returns>Дегелат, учитывающий контекст свойства.</returns>
        public static ContextEnabledDelegate<TPropertyHolderContext> OptionalIfNull<T>(PropertyInfo<T> property)
        {
            // The context argument is ignored; the result depends only on the holder and the
            // captured property.
            return (IPropertyHolder holder, TPropertyHolderContext context) => OptionalIfNull(holder, property);
        }
        /// <summary>
        /// Определяет необязательное свойство на тот случай если объект, от которого оно зависит, 
        /// содержит свойство, указанное в записи типа.
        /// </summary>
        /// <typeparam name="T">Тип свойства.</typeparam>
        /// <param name="holder">Объект, который может содержать свойство.</param>
        /// <param name="property">Свойтсво, описывающее, как именно хранится свойство.</param>
        /// <returns>Положительный контекст, если свойство по указанному пути не содержится. Нейтральный контекст, если свойтсов содержится.</returns>
        public static PropertyContextStates OptionalIfNull<T>(IPropertyHolder holder, PropertyInfo<T> property)
        {
            // Only a null result counts as absent; any non-null value marks the property as Used,
            // otherwise it stays Optional. A null holder throws here.
            if (holder.Properties.GetNoCheckProperty(property) != null)
            {
                return PropertyContextStates.Used;
            }
            else
            {
                return PropertyContextStates.Optional;
            }
        }
    }
}
