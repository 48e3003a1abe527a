/*
 * Object layer whose view type is fixed to IndependentObjectLayerView, keeping the module and
 * wrapped object unchanged.
 */
using Quest.Schema.Common.Interfaces.Actions.Layers;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.OnionMechanism.Layers
{
    public sealed class IndependentObjectLayer<T, TI> : ObjectLayer<T, TI, IndependentObjectLayerView<T, TI>>
        where T : TI
    {

        public IndependentObjectLayer(ModuleInfo module, T obj)
            : base(module, obj)
        { }
    }
}
