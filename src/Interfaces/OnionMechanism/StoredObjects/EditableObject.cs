using System;

namespace Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects
{
    /// <summary>
    /// Value of a key as a module sees it (its own one, else the one of the layers below); setting it stores a new value
    /// </summary>
    public class EditableObject<T>
    {
        private readonly Action<T> m_save;
        private T m_value;

        public EditableObject(T value, Action<T> save)
        {
            m_value = value;
            m_save = save;
        }

        public T Value
        {
            get { return m_value; }
            set
            {
                m_save(value);
                m_value = value;
            }
        }
    }
}
