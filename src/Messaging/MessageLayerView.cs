/*
 * Builds the visible message container for one layer. The first layer, which has no previous view,
 * exposes its own container. Each later layer merges its container with the previous view's value,
 * so views stack layer by layer.
 */
#region Using declarations

using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.OnionMechanism.Layers;

#endregion

namespace Quest.Schema.Common.Messaging
{
    public sealed class MessageLayerView<T> : LayerView<MessageContainer<T>, IMessageContainer<T>>
    {
        protected override IMessageContainer<T> GenerateViewObject(MessageContainer<T> obj, Interfaces.OnionMechanism.LayerView<IMessageContainer<T>> previousView)
        {
            if (ReferenceEquals(previousView, null))
            {
                // No lower layer exists, so the raw container is the view.
                return obj;
            }
            return new MergedMessageContainer<T>(obj, previousView.Value);
        }
    }
}
