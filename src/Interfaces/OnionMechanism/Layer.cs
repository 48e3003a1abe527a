/*
 * Base of the module results kept in an onion: each layer carries the module that made it and an
 * enabled or disabled state. Layer<T> adds building a view over the view of the layer below. The
 * nested formatter fixes the binary layout: the module info through the ModuleInfo formatter, then
 * the state as one byte, then whatever a subclass writes in Serialize3. Reading follows the same
 * order, so Deserialize3 must consume exactly what Serialize3 wrote.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Actions.Layers;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Result of a module put into an onion
    /// </summary>
    [Serializable]
    public abstract class Layer
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ModuleInfo m_module;

        protected Layer(ModuleInfo module)
        {
            m_module = module;
        }

        public ModuleInfo Module
        {
            [DebuggerStepThrough]
            get { return m_module; }
        }

        public LayerStates State { get; set; }

        /// <summary>
        /// Writes the module and the state of a layer, then the layer's own data (Serialize3)
        /// </summary>
        protected abstract class FormatterBase<TObj> : Formatter<TObj>
            where TObj : Layer
        {
            /// <summary>
            /// One ModuleInfo formatter is obtained from Formatters per formatter instance and is
            /// used for both writing and reading.
            /// </summary>
            private readonly Formatter<ModuleInfo> m_moduleFormatter = Formatters.GetFormatter<ModuleInfo>();

            public sealed override void SerializeTo(TObj value, BinaryWriter writer)
            {
                m_moduleFormatter.SerializeTo(value.m_module, writer);
                Serialize2(value, writer);
            }

            public sealed override TObj DeserializeFrom(BinaryReader reader)
            {
                var info = m_moduleFormatter.DeserializeFrom(reader);
                return Deserialize2(info, reader);
            }

            private void Serialize2(TObj value, BinaryWriter writer)
            {
                // The state fits in one byte because LayerStates is byte-based, so Enabled is
                // written as 0 and Disabled as 1.
                writer.Write((byte)value.State);
                Serialize3(value, writer);
            }

            private TObj Deserialize2(ModuleInfo info, BinaryReader reader)
            {
                var state = (LayerStates)reader.ReadByte();
                var layer = Deserialize3(info, state, reader);
                // State is assigned after Deserialize3 returns, so it overrides any state the
                // subclass set while building the layer.
                layer.State = state;
                return layer;
            }

            protected abstract void Serialize3(TObj value, BinaryWriter writer);

            protected abstract TObj Deserialize3(ModuleInfo info, LayerStates state, BinaryReader reader);
        }
    }

    /// <summary>
    /// Layer of one kind of result: its view is stacked over the view of the layer below
    /// </summary>
    [Serializable]
    public abstract class Layer<T> : Layer
    {
        protected Layer(ModuleInfo module)
            : base(module)
        { }

        public abstract LayerView<T> GetView(LayerView<T> previousView);
    }
}
