/*
 * Base class for onion-layer views. Initialize stores a layer's object and the view below it. The
 * sealed GetViewObject passes both to the subclass's GenerateViewObject on every call, so
 * Initialize must run first, or subclasses receive default values.
 */
#region Using declarations

using Quest.Schema.Common.Interfaces.OnionMechanism;

#endregion

namespace Quest.Schema.Common.OnionMechanism.Layers
{
    public abstract class LayerView<T, TI> : Interfaces.OnionMechanism.LayerView<TI>
    {
        private T m_obj;

        private Interfaces.OnionMechanism.LayerView<TI> m_prevView;

        protected abstract TI GenerateViewObject(T obj, Interfaces.OnionMechanism.LayerView<TI> previousView);

        /// <summary>
        /// Internal, so only this assembly can wire a layer to the view beneath it.
        /// </summary>
        internal void Initialize(T obj, Interfaces.OnionMechanism.LayerView<TI> previousView)
        {
            m_obj = obj;
            m_prevView = previousView;
        }

        protected sealed override TI GetViewObject()
        {
            return GenerateViewObject(m_obj, m_prevView);
        }
    }
}
