// Stand-in for Quest.Shared (the maker's utility library): Quest.Shared.Data.NameEscapeResolver.
using System.Text.RegularExpressions;

namespace Quest.Shared.Data
{
    /// <summary>
    /// Escapes an object name for a SQL dialect: a name that is not a regular identifier
    /// is enclosed in the dialect's quotes, the closing quote inside it being doubled.
    /// </summary>
    public class NameEscapeResolver
    {
        private static readonly Regex ms_regular = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.CultureInvariant);
        private readonly string m_open;
        private readonly string m_close;

        public NameEscapeResolver(char open, char close)
        {
            m_open = open.ToString();
            m_close = close.ToString();
        }

        public string GetName(string name)
        {
            if (ms_regular.IsMatch(name))
            {
                return name;
            }
            return m_open + name.Replace(m_close, m_close + m_close) + m_close;
        }
    }
}
