using Quest.Schema.Common.Interfaces.ObjectScript;

namespace Quest.Schema.Common.Interfaces.Model
{
    /// <summary>
    /// What a model view shows besides its tree: the names of the sides and the scripts of their objects.
    /// </summary>
    public interface IModelViewManager
    {
        bool SupportTreeView { get; }

        ObjectScriptGenerator SourceScriptGenerator { get; }

        ObjectScriptGenerator TargetScriptGenerator { get; }

        FriendlyName SourceFriendlyName { get; }

        FriendlyName TargetFriendlyName { get; }
    }
}
