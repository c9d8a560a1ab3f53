/*
 * Holds the selected tree object; without an access modifier the interface is internal to its
 * assembly.
 */
using Galmeria.Acad;

namespace Galmeria.Electrica
{
    interface IGroupBuilderWizard
    {
        AcadObject SelectedTreeObj { get; set; }
    }
}
