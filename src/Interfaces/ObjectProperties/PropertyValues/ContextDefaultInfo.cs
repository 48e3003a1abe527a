using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues
{
    /// <summary>
    /// A default that the context gives (e.g. the server's own default), named; an action property lists the ones it supports
    /// and may take one as its default.
    /// </summary>
    public abstract class ContextDefaultInfo : IPropertyValue
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string m_name;

        protected ContextDefaultInfo(string name)
        {
            m_name = name;
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }

        public bool IsContextDefault
        {
            [DebuggerStepThrough]
            get { return true; }
        }

        object Quest.Shared.Decorators.Values.IValue.Value
        {
            [DebuggerStepThrough]
            get { return ObjectValue; }
        }

        protected abstract object ObjectValue { get; }

        public override string ToString()
        {
            return m_name;
        }
    }

    /// <summary>
    /// A context default of a property with values of <typeparamref name="T"/>; <see cref="Value"/> is the value it stands for.
    /// </summary>
    public sealed class ContextDefaultInfo<T> : ContextDefaultInfo, IPropertyValue<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_value;

        public ContextDefaultInfo(string name, T value)
            : base(name)
        {
            m_value = value;
        }

        public T Value
        {
            [DebuggerStepThrough]
            get { return m_value; }
        }

        protected override object ObjectValue
        {
            [DebuggerStepThrough]
            get { return m_value; }
        }

        public override bool Equals(object obj)
        {
            var other = obj as ContextDefaultInfo<T>;
            return !ReferenceEquals(other, null) && Name == other.Name && EqualityComparer<T>.Default.Equals(m_value, other.m_value);
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode() ^ EqualityComparer<T>.Default.GetHashCode(m_value);
        }
    }
}
