using System;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Read access to the messages of a key
    /// </summary>
    public interface IMessageList : IReadOnlyList<Message>
    {
    }

    /// <summary>
    /// Messages of a key
    /// </summary>
    [Serializable]
    public class MessageList : List<Message>, IMessageList
    {
    }
}
