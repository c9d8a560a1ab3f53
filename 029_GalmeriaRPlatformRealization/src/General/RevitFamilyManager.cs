/*
 * Adapts a Revit FamilyManager to IRevitFamilyManager. It adds text parameters and family types,
 * checks whether a parameter exists, and sets values either by shared-parameter definition or by
 * name. The name-based setter skips missing parameters and rethrows Revit invalid-operation errors
 * as GalmeriaInvalidOperationException.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Exceptions;
using Galmeria.RBim.RPlatform.General;
using Guard;
using System;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitFamilyManager : IRevitFamilyManager
    {
        public FamilyManager FamilyManager { get; }
        /// <summary>
        /// The count is read live from FamilyManager.Types on every access, so it reflects types
        /// added through NewType.
        /// </summary>
        public int TypesCount => FamilyManager.Types.Size;

        public RevitFamilyManager(FamilyManager revitFamilyManager)
        {
            Guard.ThrowIf.Argument.IsNull(revitFamilyManager, nameof(revitFamilyManager));

            FamilyManager = revitFamilyManager;
        }

        /// <summary>
        /// Adds a new text parameter.
        /// </summary>
        /// <param name="parameterName">The parameter name.</param>
        /// <param name="isInstance">Specifies if the parameter is an instance parameter.</param>
        public void AddTextParameter(string parameterName, bool isInstance)
        {
            Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));

            // BuiltInParameterGroup.INVALID puts the new text parameter in no named parameter
            // group.
            FamilyManager.AddParameter(parameterName, BuiltInParameterGroup.INVALID, ParameterType.Text,  isInstance);
        } 

        public bool ParameterExists(IRevitExternalDefinition externalDefinition)
        {
            // The definition must be this layer's RevitExternalDefinition, otherwise the cast
            // throws.
            return FamilyManager.get_Parameter(((RevitExternalDefinition)externalDefinition).ExternalDefinition) != null;
        }

        public bool ParameterExists(string parameterName)
        {
            Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));

            return FamilyManager.get_Parameter(parameterName) != null;
        }

        public void Set(IRevitExternalDefinition externalDefinition, double value)
        {
            // Unlike the string overload, this method does not look for a missing parameter and
            // does not translate Revit exceptions.
            var familyParameter = FamilyManager.get_Parameter(((RevitExternalDefinition)externalDefinition).ExternalDefinition);
            FamilyManager.Set(familyParameter, value);
        }

        public void Set(string parameterName, string value)
        {
            Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            try
            {
                var familyParameter = FamilyManager.get_Parameter(parameterName);
                // An unknown parameter name returns without effect, so callers that need to know
                // should call ParameterExists first.
                if (familyParameter == null)
                {
                    return;
                }

                FamilyManager.Set(familyParameter, value);
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException e)
            {
                // Callers catch the platform exception and can still reach the Revit exception
                // through InnerException.
                throw new GalmeriaInvalidOperationException(e.Message, e);
            }
        }

        public void NewType(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            FamilyManager.NewType(name);
        }
    }
}
