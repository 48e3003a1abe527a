/*
 * Wraps one object in a layer and turns it into a view stacked on a previous layer's view. GetView
 * makes a new TLayerView on each call and initializes it from the wrapped object and the view
 * below it. The nested formatter base writes the wrapped object first and then lets a subclass
 * write its own data, and reads back in that same order.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Actions.Layers;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.OnionMechanism.Layers
{
    [Serializable]
    public class ObjectLayer<T, TI, TLayerView> : Layer<TI>
        where TLayerView : LayerView<T, TI>, new()
    {
        /// <summary>
        /// Set once in the constructor; every view created by GetView is built from it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_obj;

        public ObjectLayer(ModuleInfo module, T obj)
            : base(module)
        {
            m_obj = obj;
        }

        public T Obj
        {
            [DebuggerStepThrough]
            get { return m_obj; }
        }

        /// <summary>
        /// Sealed so every subclass builds views the same way; the previous view is passed through
        /// to the new view's Initialize.
        /// </summary>
        public sealed override LayerView<TI> GetView(LayerView<TI> previousView)
        {
            var view = new TLayerView();
            view.Initialize(m_obj, previousView);
            return view;
        }

        protected abstract class FormatterBase<TObj> : Layer.FormatterBase<TObj>
            where TObj : ObjectLayer<T, TI, TLayerView>
        {
            /// <summary>
            /// Obtained per formatter instance for the wrapped object's type T and used for both
            /// directions.
            /// </summary>
            private readonly Formatter<T> m_objFormatter = Formatters.GetFormatter<T>();

            /// <summary>
            /// The object must be written before Serialize4's data, because Deserialize3 reads the
            /// object first and hands it to Deserialize4.
            /// </summary>
            protected sealed override void Serialize3(TObj value, BinaryWriter writer)
            {
                m_objFormatter.SerializeTo(value.m_obj, writer);
                Serialize4(value, writer);
            }

            protected sealed override TObj Deserialize3(ModuleInfo info, LayerStates state, BinaryReader reader)
            {
                var obj = m_objFormatter.DeserializeFrom(reader);
                return Deserialize4(info, state, obj, reader);
            }

            protected abstract void Serialize4(TObj value, BinaryWriter writer);

            /// <summary>
            /// Receives the object already read from the stream, so implementations read only their
            /// own data that follows it.
            /// </summary>
            protected abstract TObj Deserialize4(ModuleInfo info, LayerStates states, T p, BinaryReader reader);

        }
    }
}
