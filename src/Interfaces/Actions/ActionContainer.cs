using System;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// Actions of a layer
    /// </summary>
    public interface IActionContainer : IReadOnlyList<IActionEdit>
    {
    }

    /// <summary>
    /// Actions a module makes: it starts with the actions of the layers below
    /// </summary>
    [Serializable]
    public class ActionContainer : List<IActionEdit>, IActionContainer
    {
    }
}
