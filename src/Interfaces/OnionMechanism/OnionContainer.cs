using System.Collections.Generic;
using System.Collections.ObjectModel;
using Quest.Schema.Common.Interfaces.Actions.Layers;
using Quest.Schema.Common.Interfaces.Options;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Onion: the results of modules stacked in the order of their runs
    /// </summary>
    public class OnionContainer
    {
        private readonly List<ModuleLayers> m_modules = new List<ModuleLayers>();

        public IList<ModuleLayers> Modules
        {
            get { return new ReadOnlyCollection<ModuleLayers>(m_modules); }
        }

        public void AddModule(ModuleInfo info, OptionsStorage options, LayerList layers)
        {
            m_modules.Add(new ModuleLayers(info, options, layers));
        }

        /// <summary>
        /// View of the highest enabled layer of the kind, stacked over the lower ones; null when no module made one
        /// </summary>
        public LayerView<T> GetHigherLayerView<T>(OnionInfo<T> info)
        {
            LayerView<T> view = null;
            foreach (var module in m_modules)
            {
                var layer = module.Layers.GetLayer(info);
                if (layer != null && layer.State == LayerStates.Enabled)
                    view = layer.GetView(view);
            }
            return view;
        }
    }
}
