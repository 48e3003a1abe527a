// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System;

namespace Quest.Shared
{
    /// <summary>
    /// Marks a parameter, field or return value that may be null (code analysis hint only).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.ReturnValue)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
