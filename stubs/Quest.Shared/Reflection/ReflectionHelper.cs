// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System;
using System.Linq;

namespace Quest.Shared.Reflection
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// The full name of the type as written in C#, e.g. "My.Generator&lt;My.Divisor, System.Int32&gt;".
        /// </summary>
        public static string GetTypeFullCodeName(Type type)
        {
            if (ReferenceEquals(type, null))
            {
                throw new ArgumentNullException("type");
            }
            if (!type.IsGenericType)
            {
                return (type.FullName ?? type.Name).Replace('+', '.');
            }
            var definition = type.GetGenericTypeDefinition();
            var name = (definition.FullName ?? definition.Name).Replace('+', '.');
            var tick = name.IndexOf('`');
            if (tick >= 0)
            {
                name = name.Substring(0, tick);
            }
            return name + "<" + String.Join(", ", type.GetGenericArguments().Select(GetTypeFullCodeName)) + ">";
        }
    }
}
