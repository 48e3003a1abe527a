using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Actions.Layers;
using Quest.Schema.Common.Interfaces.Options;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// A module's run in an onion: the module, the options it ran with and its layers
    /// </summary>
    public sealed class ModuleLayers
    {
        private readonly ModuleInfo m_info;
        private readonly OptionsStorage m_options;
        private readonly LayerList m_layers;

        internal ModuleLayers(ModuleInfo info, OptionsStorage options, LayerList layers)
        {
            m_info = info;
            m_options = options;
            m_layers = layers;
        }

        public ModuleInfo Info { [DebuggerStepThrough] get { return m_info; } }

        public OptionsStorage Options { [DebuggerStepThrough] get { return m_options; } }

        public LayerList Layers { [DebuggerStepThrough] get { return m_layers; } }
    }
}
