using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
    /// <summary>
    /// Storage of single values: a new value of a key hides the one of the layers below
    /// </summary>
    public class ManageStorageConcrete<TKey, TValue> : ManageStorage<TKey, TValue, TValue, TValue, EditableObject<TValue>>
    {
        public ManageStorageConcrete(ObjectDictionaryContainer<TKey, TValue> newValues, IDictionaryContainer<TKey, TValue> previousValues)
            : base(newValues, previousValues)
        { }

        protected override EditableObject<TValue> CreateEditable(TKey key, TValue previous)
        {
            TValue value;
            if (NewValues == null || !NewValues.TryGetValue(key, out value))
                value = previous;
            return new EditableObject<TValue>(value, newValue =>
            {
                CheckCanEdit();
                NewValues.SetValue(key, newValue);
            });
        }
    }
}
