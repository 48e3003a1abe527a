using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
    /// <summary>
    /// A custom load a tree view can run under an item of a type (the load type its custom load controller gets).
    /// </summary>
    [DebuggerDisplay("Load {LoadType}")]
    public sealed class ViewSupportedLoad : IEquatable<ViewSupportedLoad>
    {
        private readonly byte m_loadType;

        public ViewSupportedLoad(byte loadType)
        {
            m_loadType = loadType;
        }

        public byte LoadType
        {
            [DebuggerStepThrough]
            get { return m_loadType; }
        }

        public bool Equals(ViewSupportedLoad other)
        {
            return !ReferenceEquals(other, null) && other.m_loadType == m_loadType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ViewSupportedLoad);
        }

        public override int GetHashCode()
        {
            return m_loadType;
        }

        public override string ToString()
        {
            return m_loadType.ToString();
        }
    }
}
