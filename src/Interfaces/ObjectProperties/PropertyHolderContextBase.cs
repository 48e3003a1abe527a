namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    /// <summary>
    /// Base of the contexts in which the context-enabled methods of property declarations judge a holder.
    /// </summary>
    public abstract class PropertyHolderContextBase
    {
        protected PropertyHolderContextBase()
        {
        }
    }
}
