// Stand-in for Quest.Shared: finds and caches the formatter that [SerializableFormatter] names on a type.
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Quest.Shared.Serialization
{
    public static class Formatters
    {
        private static readonly ConcurrentDictionary<Type, object> s_formatters = new ConcurrentDictionary<Type, object>();

        public static Formatter<T> GetFormatter<T>()
        {
            return (Formatter<T>)s_formatters.GetOrAdd(typeof(T), CreateFormatter);
        }

        private static object CreateFormatter(Type type)
        {
            var attribute = type.GetCustomAttribute<SerializableFormatterAttribute>(false);
            if (attribute == null)
                throw new InvalidOperationException(string.Format("Type '{0}' has no serializable formatter", type));
            return Activator.CreateInstance(attribute.FormatterType, true);
        }
    }
}
