using System;

namespace Quest.Schema.Common.Interfaces.Actions.Records
{
    /// <summary>
    /// Switches of an action.
    /// </summary>
    [Flags]
    public enum ActionConfigurations
    {
        None = 0,
        /// <summary>The action and its sub-actions are scripted between a begin and an end of a group.</summary>
        BeginAndEndGroup = 1
    }
}
