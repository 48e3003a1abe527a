// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System;

namespace Quest.Shared.Diagnostics.Documentation.Attributes
{
    /// <summary>
    /// Name template of a documented class or member ("{Member}" parts are filled from the object).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DocNameAttribute : Attribute
    {
        private readonly string m_name;

        public DocNameAttribute(string name)
        {
            m_name = name;
        }

        public string Name { get { return m_name; } }
    }

    /// <summary>
    /// Description template of a documented class or member.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DocDescriptionAttribute : Attribute
    {
        private readonly string m_description;

        public DocDescriptionAttribute(string description)
        {
            m_description = description;
        }

        public string Description { get { return m_description; } }
    }

    /// <summary>
    /// Well-known anchors a documented object links to.
    /// </summary>
    public enum DocImageForAnchor
    {
        TypeInfoAnchor
    }

    /// <summary>
    /// Makes a documented object an image (link target) named by a template under an anchor.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DocImageAttribute : Attribute
    {
        private readonly string m_name;
        private readonly string m_anchor;

        public DocImageAttribute(string name, string anchor)
        {
            m_name = name;
            m_anchor = anchor;
        }

        public DocImageAttribute(string name, DocImageForAnchor anchor)
            : this(name, anchor.ToString())
        {
        }

        public string Name { get { return m_name; } }

        public string Anchor { get { return m_anchor; } }
    }

    /// <summary>
    /// The member is left out of the documentation.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DocIgnoreAttribute : Attribute
    {
    }

    /// <summary>
    /// The documentation of the class or member lists all its content.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DocCompleteSummaryAttribute : Attribute
    {
    }
}
