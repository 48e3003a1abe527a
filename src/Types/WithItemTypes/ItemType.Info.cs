using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.WithItemTypes
{
    partial class ItemType<TIMainType>
    {
        #region Info
        /// <summary>
        /// Descriptor of the main type this item type extends
        /// </summary>
        public TypeInfo Info
        {
            // SetMainType must have run first, because this reads through MainType.
            [DebuggerStepThrough]
            get { return MainType.Info; }
        }
        #endregion
    }
}
