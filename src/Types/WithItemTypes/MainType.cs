using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.Common;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Types.WithItemTypes
{
    /// <summary>
    /// Type definition which contain identifier and collection of item types.
    /// All properties and behavior each concrete item type restore from distinct item types
    /// </summary>
    [DocCompleteSummary]
    [DebuggerTypeProxy(typeof(MainType<,>.DebugView))]
    public class MainType<TItemType, TIMainType> : MainType
        where TItemType : ItemType<TIMainType>
        where TIMainType : IMainType
    {
        #region Public members

        #region ItemTypes

        /// <summary>
        /// Starts as Empty rather than null, so ItemTypes and ToString's Count work before
        /// SetItemTypes runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ItemTypeCollection<TItemType> m_itemTypes = ItemTypeCollection<TItemType>.Empty;

        /// <summary>
        /// reference to descriptions distinct item types definitions from all domains
        /// </summary>
        public ItemTypeCollection<TItemType> ItemTypes { [DebuggerStepThrough] get { return m_itemTypes; } }

        #endregion

        #region ToString

        /// <summary>
        /// Return string Name from info, count of item types
        /// (usefull for debug)
        /// </summary>
        public override string ToString()
        {
            // For example, a type named Order with three item types gives "Order ItemTypes:3".
            return string.Format("{0} ItemTypes:{1}", Info.Name, m_itemTypes.Count);
        }

        #endregion

        #endregion

        #region Internal

        /// <summary>
        /// Replaces the whole collection reference. Callable from this assembly or from derived
        /// types.
        /// </summary>
        internal protected void SetItemTypes(ItemTypeCollection<TItemType> value)
        {
            m_itemTypes = value;
        }

        #endregion

        #region Debuger

        protected sealed class DebugView
        {
            private readonly MainType<TItemType, TIMainType> m_obj;

            public DebugView(MainType<TItemType, TIMainType> obj)
            {
                m_obj = obj;
            }

            public TypeInfo Info { [DebuggerStepThrough]get { return m_obj.Info; } }
            /// <summary>
            /// Null until SetTypeSet has run on this type.
            /// </summary>
            public ITypeSet Set { [DebuggerStepThrough] get { return m_obj.Set; } }

            public ItemTypeCollection<TItemType> ItemTypes {[DebuggerStepThrough] get { return m_obj.ItemTypes; } }
        }

        #endregion
    }
}
