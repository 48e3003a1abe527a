using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.GeneratorInterfaces;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.MainInterfaces;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types
{
    /// <summary>
    /// Specializes the generic property set generator for action generation and exposes each common
    /// main type through several setter interfaces.
    /// </summary>
    public sealed class ActionGenSetGenerator<TDvsr, THolderContext, TGenerationContext> :
        PropertySetGenerator<TDvsr,
                CommonMainType<TDvsr, THolderContext, TGenerationContext>,
                CommonItemType<TDvsr, THolderContext, TGenerationContext>,
                Concrete.ItemType<THolderContext, TGenerationContext>,
                ICommonProperty<TDvsr, THolderContext, TGenerationContext>,
                IProperty<THolderContext, TGenerationContext>, PropertyDeclarationCollection<IProperty<THolderContext, TGenerationContext>, THolderContext>,
                NullContext>,
            ISetGeneratorFiller<TypeInfo, IMovePropertyMethodSetter<TDvsr, THolderContext, TGenerationContext>>,
            ISetGeneratorWithItemTypesFiller<TDvsr, TypeInfo, GenerateActionDelegate<THolderContext, TGenerationContext>>,
            ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>>>,
            ISetGeneratorWithItemTypesFiller<TDvsr, TypeInfo, ActionObjNameDelegate<TGenerationContext>>,
            ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, ActionObjNameDelegate<TGenerationContext>>>,
            ISetGeneratorWithItemTypesFiller<TDvsr, TypeInfo, PostActionHandlingDelegate<TGenerationContext>>,
            ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, PostActionHandlingDelegate<TGenerationContext>>>,
            IChildrenWorkerSetterGenerator<TDvsr, TGenerationContext> 
        where TDvsr : Divisor 
        where THolderContext : PropertyHolderContextBase 
        where TGenerationContext : GenerationContextBase
    {
        // Action generation needs no extra construction context, so the shared NullContext
        // instance is passed.
        public ActionGenSetGenerator() : base(NullContext.Value)
        {
        }
        // These explicit implementations can be reached only through the interface type, which
        // keeps the differently typed GetSetter overloads apart on one class.
        IMovePropertyMethodSetter<TDvsr, THolderContext, TGenerationContext> ISetGeneratorFiller<TypeInfo, IMovePropertyMethodSetter<TDvsr, THolderContext, TGenerationContext>>.GetSetter(TypeInfo index)
        {
            return GetCommonObject(index);
        }
        // Naming delegates are set on the same common object that the other setters return for
        // this TypeInfo.
        ISetterWithItemTypes<TDvsr, ActionObjNameDelegate<TGenerationContext>> ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, ActionObjNameDelegate<TGenerationContext>>>.GetSetter(TypeInfo index)
        {
            return GetCommonObject(index);
        }
        // Post-handling delegates also go to the common object for this index, so every filler
        // writes to the same object.
        ISetterWithItemTypes<TDvsr, PostActionHandlingDelegate<TGenerationContext>> ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, PostActionHandlingDelegate<TGenerationContext>>>.GetSetter(TypeInfo index)
        {
            return GetCommonObject(index);
        }
        // Action-generation delegates are attached to the same common object as well.
        ISetterWithItemTypes<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>> ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>>>.GetSetter(TypeInfo index)
        {
            return GetCommonObject(index);
        }
        // Children-worker setup also resolves to the common object for the given TypeInfo.
        IChildrenWorkerSetter<TDvsr, TGenerationContext> IChildrenWorkerSetterGenerator<TDvsr, TGenerationContext>.GetSetter(TypeInfo index)
        {
            return GetCommonObject(index);
        }
    }
}
