/*
 * Declares the facade for a property filter written as an expression: it keeps the owning
 * FilterByFamilyId, the PropertyId it applies to, the Expression text and a list of InstanceIds
 * for property conditions. Its FamilyProperty attributes carry TableViewPropertyFilterExpression
 * as the third argument, and equality is delegated to
 * TableViewFilterByPropertyExpressionEqualityComparer.
 */
using System.Collections.Generic;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    [PredefinedFamily("34D14706-DC19-40C5-9584-1BBD3535AB52", "TableViewFilterByProperty")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Inaccessible)]
    [FacadeComparer(typeof(TableViewFilterByPropertyExpressionEqualityComparer))]
    public interface ITableViewFilterByPropertyExpression : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty("FilterByFamilyId", "FilterByFamilyId", "TableViewPropertyFilterExpression", PropertyEditMode.ReadOnly)]
        InstanceId FilterByFamilyId { get; }

        [FamilyProperty("PropertyId", "PropertyId", "TableViewPropertyFilterExpression", PropertyEditMode.EditableChangeEachTime)]
        DataValueFieldId PropertyId { get; }

        [FamilyProperty("Expression", "Expression", "TableViewPropertyFilterExpression", PropertyEditMode.EditableWithMultipleEditing)]
        string Expression { get; }

        /// <summary>
        /// The condition list is an IReadOnlyList&lt;InstanceId&gt; marked EditableChangeEachTime,
        /// like PropertyId; Expression is the only property allowing multiple editing.
        /// </summary>
        [FamilyProperty("FiltersByPropertyConditionsIds", "FiltersByPropertyIds", "TableViewPropertyFilterExpression", PropertyEditMode.EditableChangeEachTime)]
        IReadOnlyList<InstanceId> FiltersByPropertyConditionsIds { get; }
    }
}
