/*
 * Edits family parameters and types through IRevitDocument.FamilyManager: it checks whether a
 * parameter exists by external definition or by name, sets values, adds text parameters and adds
 * new types.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitFamilyManager {
        void AddTextParameter(string parameterName, bool isInstance);
        bool ParameterExists(IRevitExternalDefinition externalDefinition);
        bool ParameterExists(string parameterName);
        void Set(IRevitExternalDefinition externalDefinition, double value);
        void Set(string parameterName, string value);
        /// <summary>
        /// TypesCount gives the number of types, and NewType adds one by name.
        /// </summary>
        int TypesCount { get; }
        
        void NewType(string name);
    }
}
