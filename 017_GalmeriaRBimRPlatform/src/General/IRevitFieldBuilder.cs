/*
 * Defines a fluent builder for one schema field: SetDocumentation returns the builder, while
 * SetUnitType returns nothing and ends the chain.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitFieldBuilder
    {
        IRevitFieldBuilder SetDocumentation(string documentation);

        void SetUnitType(RevitUnitType unitType);
    }
}
