using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.CodeDom.Compiler;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.PredefinedFamilies
{
	[GeneratedCode(tool: "T4", version: "unknown")]
	public interface IFamilyFacadePropertiesSetterBase<TFacade, out TThis>
        where TFacade : IPredefinedFamilyFacade
        where TThis : IFamilyFacadePropertiesSetterBase<TFacade, TThis>
    {
        TThis SetProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property);
        TThis TrySetProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property, out bool propertySet);
        TThis SetValueDependent<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TFacade dependentFamilyFacade);
        TThis SetValueDependent<TProperty, TFacade1>(Expression<Func<TFacade, TProperty>> accessor, TFacade1 dependentFamilyFacade, Expression<Func<TFacade1, TProperty>> dependentPropertyAccessor)
            where TFacade1 : IPredefinedFamilyFacade;
        TThis SetFormulaValue<TProperty>(Expression<Func<TFacade, TProperty>> accessor, [Localizable(false)] string formulaExpression);
        TThis SetFormulaValue<TProperty, TFacade1>(Expression<Func<TFacade, TProperty>> accessor, Presence<TFacade1> familyInstance1, Expression<Func<TFacade1, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade;
        TThis SetFormulaValue<TProperty, TFacade1, TFacade2>(Expression<Func<TFacade, TProperty>> accessor, Presence<TFacade1> familyInstance1, Presence<TFacade2> familyInstance2, Expression<Func<TFacade1, TFacade2, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade;
        TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3>(Expression<Func<TFacade, TProperty>> accessor, Presence<TFacade1> familyInstance1, Presence<TFacade2> familyInstance2, Presence<TFacade3> familyInstance3, Expression<Func<TFacade1, TFacade2, TFacade3, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
            where TFacade3 : IPredefinedFamilyFacade;
        TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4>(Expression<Func<TFacade, TProperty>> accessor, Presence<TFacade1> familyInstance1, Presence<TFacade2> familyInstance2, Presence<TFacade3> familyInstance3, Presence<TFacade4> familyInstance4, Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
            where TFacade3 : IPredefinedFamilyFacade
            where TFacade4 : IPredefinedFamilyFacade;
        TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4, TFacade5>(Expression<Func<TFacade, TProperty>> accessor, Presence<TFacade1> familyInstance1, Presence<TFacade2> familyInstance2, Presence<TFacade3> familyInstance3, Presence<TFacade4> familyInstance4, Presence<TFacade5> familyInstance5, Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
            where TFacade3 : IPredefinedFamilyFacade
            where TFacade4 : IPredefinedFamilyFacade
            where TFacade5 : IPredefinedFamilyFacade;
        TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, TFacade6>(Expression<Func<TFacade, TProperty>> accessor, Presence<TFacade1> familyInstance1, Presence<TFacade2> familyInstance2, Presence<TFacade3> familyInstance3, Presence<TFacade4> familyInstance4, Presence<TFacade5> familyInstance5, Presence<TFacade6> familyInstance6, Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, TFacade6, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
            where TFacade3 : IPredefinedFamilyFacade
            where TFacade4 : IPredefinedFamilyFacade
            where TFacade5 : IPredefinedFamilyFacade
            where TFacade6 : IPredefinedFamilyFacade;
	}
	public interface IFamilyFacadePropertiesSetter<TFacade> : IFamilyFacadePropertiesSetterBase<TFacade, IFamilyFacadePropertiesSetter<TFacade>>
        where TFacade : IPredefinedFamilyFacade
    {
        IFamilyFacadePropertiesSetter<TFacade> SetUnlock<TProperty>(Expression<Func<TFacade, TProperty>> accessor, bool isUnlock);
        IFamilyFacadePropertiesSetter<TFacade> ClearValue<TProperty>(Expression<Func<TFacade, TProperty>> accessor);

        IFamilyFacadePropertiesSetter<TFacade> SetProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, Func<TProperty, TProperty> valueUpdater);

        InstanceFieldId SetSingleProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property);
    }
}
