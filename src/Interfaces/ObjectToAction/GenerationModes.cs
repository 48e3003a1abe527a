namespace Quest.Schema.Common.Interfaces.ObjectToAction
{
    /// <summary>
    /// How the actions of an object are generated.
    /// </summary>
    public enum GenerationModes
    {
        /// <summary>The object and its required children.</summary>
        Default,
        /// <summary>The object, its required and its extra children.</summary>
        Strict,
        /// <summary>A template: encrypted objects are scripted too.</summary>
        Template,
        /// <summary>Internal generation: the actions are not wrapped into a parent action.</summary>
        Internal
    }
}
