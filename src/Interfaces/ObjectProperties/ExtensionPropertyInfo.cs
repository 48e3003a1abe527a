using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    /// <summary>
    /// A property whose value is not stored but read from the item type index: <c>typeIndex &amp; ExtensionMask</c>.
    /// </summary>
    public class ExtensionPropertyInfo : PropertyInfo<int>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_extensionMask;

        public ExtensionPropertyInfo(short index, string name, int extensionMask)
            : base(index, name)
        {
            m_extensionMask = extensionMask;
        }

        public int ExtensionMask
        {
            [DebuggerStepThrough]
            get { return m_extensionMask; }
        }

        public override bool IsExtension
        {
            [DebuggerStepThrough]
            get { return true; }
        }
    }
}
