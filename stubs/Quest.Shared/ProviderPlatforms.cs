// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
namespace Quest.Shared
{
    /// <summary>
    /// Database platforms a provider (platform module) serves.
    /// </summary>
    public enum ProviderPlatforms
    {
        Unknown = 0,
        Oracle,
        SqlServer,
        SybaseASE,
        SybaseSA
    }
}
