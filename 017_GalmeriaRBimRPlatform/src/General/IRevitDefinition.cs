/*
 * Defines a parameter definition that exposes its built-in parameter id;
 * IRevitElementParameter.Definition returns one, and IRevitDocument.RemoveParameter takes one.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitDefinition {
        RevitElementId BuiltInParameterId { get; }
    }
}
