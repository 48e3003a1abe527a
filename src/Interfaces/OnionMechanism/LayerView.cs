namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// View of a layer of an onion: its value over the layers below it
    /// </summary>
    public abstract class LayerView<T>
    {
        public T Value
        {
            get { return GetViewObject(); }
        }

        protected abstract T GetViewObject();
    }
}
