using System;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
    /// <summary>
    /// Storage of a module's run: the values of the layers below and the new ones of the module
    /// </summary>
    public abstract class ManageStorage
    {
        /// <summary>
        /// Whether the module may add values (its configuration allows it)
        /// </summary>
        public abstract bool CanEdit { get; }
    }

    /// <summary>
    /// Storage of values TValue by key; the layers below give TIValue; a module edits a key through TEditable
    /// </summary>
    public abstract class ManageStorage<TKey, TValue, TIValue, TRaw, TEditable> : ManageStorage
    {
        private readonly ObjectDictionaryContainer<TKey, TValue> m_newValues;
        private readonly IDictionaryContainer<TKey, TIValue> m_previousValues;

        protected ManageStorage(ObjectDictionaryContainer<TKey, TValue> newValues, IDictionaryContainer<TKey, TIValue> previousValues)
        {
            m_newValues = newValues;
            m_previousValues = previousValues;
        }

        /// <summary>
        /// Values added by the module; null when it may not add any
        /// </summary>
        public ObjectDictionaryContainer<TKey, TValue> NewValues
        {
            get { return m_newValues; }
        }

        public override bool CanEdit
        {
            get { return m_newValues != null; }
        }

        public TEditable GetEditable(TKey key)
        {
            TIValue previous = default(TIValue);
            if (m_previousValues != null)
                m_previousValues.TryGetValue(key, out previous);
            return CreateEditable(key, previous);
        }

        protected void CheckCanEdit()
        {
            if (!CanEdit)
                throw new InvalidOperationException("The module isn't allowed to add values to this storage");
        }

        protected abstract TEditable CreateEditable(TKey key, TIValue previous);
    }
}
