using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;

namespace Quest.Schema.Common.Interfaces.Types.TreeTypes
{
    /// <summary>Gives the view/edit tree set of all the declared tree types, whatever the divisor.</summary>
    public interface IViewEditTreeSetGenerator
    {
        IViewEditTreeSet GetSet();
    }
}
