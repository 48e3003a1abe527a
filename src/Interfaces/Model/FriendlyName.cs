namespace Quest.Schema.Common.Interfaces.Model
{
    /// <summary>
    /// The name of a model (its source) shown to the user.
    /// </summary>
    public sealed class FriendlyName
    {
        private readonly string m_name;

        public FriendlyName(string name)
        {
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
