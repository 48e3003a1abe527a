/*
 * A common object keyed by TypeInfo whose concrete product is a MainType. Info exposes the stored
 * index under a type-specific name, and ToString shows that TypeInfo's Name.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Shared.Diagnostics.Documentation.Attributes;
using Quest.Schema.Common.Base;

namespace Quest.Schema.Common.Types.Common
{
    [DocImage("{Info}", "TypeInfoAnchor")]
    [DocName("{Info}")]
    public abstract class CommonMainType<TDvsr, TMainType, TContext> : 
        CommonObjectBase<TDvsr, TypeInfo, TMainType, TContext>,
		ICommonMainType
        where TMainType : MainType, new()
	{
        public TypeInfo Info
        {
            [DebuggerStepThrough]
            get { return Index; }
        }

		#region Overriden
		public override string ToString()
		{
			return Index.Name;
		}
		#endregion
	}
}
