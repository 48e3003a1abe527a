namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// The option groups of the common part.
    /// </summary>
    public static class OptionGroups
    {
        public static class Script
        {
            public static readonly OptionGroupInfo ObjectToAction = new OptionGroupInfo("Script.ObjectToAction");
        }
    }
}
