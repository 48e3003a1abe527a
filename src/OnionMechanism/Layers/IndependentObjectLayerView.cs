/*
 * Layer view whose view object is the source object itself, upcast from T to TI; the previous
 * layer's view is ignored.
 */
using Quest.Schema.Common.Interfaces.OnionMechanism;

namespace Quest.Schema.Common.OnionMechanism.Layers {
    public sealed class IndependentObjectLayerView<T, TI> : LayerView<T, TI> where T: TI
    {
        protected override TI GenerateViewObject(T obj, LayerView<TI> previousView)
        {
            return obj;
        }
    }
}
