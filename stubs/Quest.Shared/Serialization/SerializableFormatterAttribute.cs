// Stand-in for Quest.Shared: names the formatter class of a serializable type.
using System;

namespace Quest.Shared.Serialization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class SerializableFormatterAttribute : Attribute
    {
        private readonly Type m_formatterType;

        public SerializableFormatterAttribute(Type formatterType)
        {
            m_formatterType = formatterType;
        }

        public Type FormatterType
        {
            get { return m_formatterType; }
        }
    }
}
