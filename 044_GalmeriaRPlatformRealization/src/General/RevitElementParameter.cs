/*
 * Wraps a Revit parameter behind the platform's parameter interface. Each read, write and metadata
 * query goes straight to the held Revit object. Ids, booleans and storage types are converted
 * between the two models. Definition builds a new wrapper on every access.
 */
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;
using System;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitElementParameter : IRevitElementParameter
    {
        private readonly Autodesk.Revit.DB.Parameter _parameter;

        public RevitElementParameter(Autodesk.Revit.DB.Parameter parameter)
        {
            // A null parameter is rejected here, so every member can use _parameter without a
            // check.
            Guard.ThrowIf.Argument.IsNull(parameter, nameof(parameter));

            _parameter = parameter;
        }

        public bool IsShared => _parameter.IsShared;

        public IRevitDefinition Definition => new RevitDefinition(_parameter.Definition);

        public string Name => _parameter.Definition.Name;

        /// <summary>
        /// This is a plain numeric enum cast: each Revit storage type maps to the platform value
        /// with the same underlying integer.
        /// </summary>
        public StorageType StorageType => (StorageType)_parameter.StorageType;

        /// <summary>
        /// Only the integer value of the Revit id is carried into the platform id.
        /// </summary>
        public RevitElementId AsElementId() => new RevitElementId(_parameter.AsElementId().IntegerValue);

        public int AsInt() => _parameter.AsInteger();

        /// <summary>
        /// Only an integer of exactly 1 reads as true; 0, 2 or -1 all read as false.
        /// </summary>
        public bool AsBool() => _parameter.AsInteger() == 1;

        public double AsDouble() => _parameter.AsDouble();

        public string AsString() => _parameter.AsString();

        public void Set(RevitElementId elementId) => _parameter.Set(elementId.ToRevitId());

        public void Set(int value) => _parameter.Set(value);

        public void Set(double value) => _parameter.Set(value);

        public void Set(string value) => _parameter.Set(value);

        /// <summary>
        /// Writes 1 or 0, the two values AsBool reads back as true and false.
        /// </summary>
        public void Set(bool value) => _parameter.Set(value ? 1 : 0);

        public Guid Guid => _parameter.GUID;

        public bool IsReadOnly => _parameter.IsReadOnly;

        public bool HasValue => _parameter.HasValue;
    }
}
