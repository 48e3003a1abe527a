using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Layers made by one run of a module, one per kind
    /// </summary>
    public class LayerList
    {
        private readonly Dictionary<OnionInfo, Layer> m_layers = new Dictionary<OnionInfo, Layer>();

        public void Add<T>(OnionInfo<T> info, Layer<T> layer)
        {
            m_layers.Add(info, layer);
        }

        public Layer<T> GetLayer<T>(OnionInfo<T> info)
        {
            Layer layer;
            return m_layers.TryGetValue(info, out layer) ? (Layer<T>)layer : null;
        }
    }
}
