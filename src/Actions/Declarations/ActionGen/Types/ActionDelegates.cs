/*
 * Declares the delegate signatures used by action generation, each taking a generation context.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types
{
	/// <summary>
	/// Receives the ActionInfo, the item type, the parent ActionOwner and the source holder. It
	/// returns nothing, so any output has to go through its arguments or the context.
	/// </summary>
	public delegate void GenerateActionDelegate<THolderContext, TGenerationContext>
		(ActionInfo action, ItemType<THolderContext, TGenerationContext> type, ActionOwner parent, IPropertyHolder obj, TGenerationContext context)
        where THolderContext : PropertyHolderContextBase
		where TGenerationContext : GenerationContextBase;
    
	/// <summary>
	/// Produces a typed IPropertyValue for one PropertyInfo from a source holder and its item type.
	/// </summary>
	public delegate IPropertyValue<TValue> MovePropertyDelegate<TValue, THolderContext, TGenerationContext> (PropertyInfo<TValue> info,
		ItemType<THolderContext, TGenerationContext> type, IPropertyHolder obj, TGenerationContext context)
		where THolderContext : PropertyHolderContextBase
		where TGenerationContext : GenerationContextBase;
    
  	/// <summary>
  	/// Takes an existing DDLPropActionEdit; unlike the other delegates here, it places no
  	/// constraint on its context type.
  	/// </summary>
  	public delegate void PostActionHandlingDelegate<TGenerationContext>(DDLPropActionEdit edit, IPropertyHolder obj, TGenerationContext context);
    
    /// <summary>
    /// Returns SearchLevels&lt;string&gt; computed from a holder and the context.
    /// </summary>
    public delegate SearchLevels<string> ActionObjNameDelegate<TGenerationContext>(IPropertyHolder obj, TGenerationContext context);
}
