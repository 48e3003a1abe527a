using Quest.Schema.Common.Interfaces.Options;

namespace Quest.Schema.Common.Interfaces.ObjectToAction
{
    /// <summary>
    /// The options of the common part.
    /// </summary>
    public static class CommonOptions
    {
        public static class Script
        {
            public static class ObjectToAction
            {
                /// <summary>
                /// Script the properties that have their default value too.
                /// </summary>
                public static readonly OptionInfo IncludePropertyDefaults =
                    new OptionInfo(OptionGroups.Script.ObjectToAction, "IncludePropertyDefaults", false);
            }
        }
    }
}
