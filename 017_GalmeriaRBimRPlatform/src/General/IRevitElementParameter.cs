/*
 * Defines one parameter on an element. StorageType tells which As accessor and which Set overload
 * match the stored value. HasValue reports whether a value is present, and IsReadOnly flags
 * parameters that take no Set.
 */
using System;
using Galmeria.RBim.RPlatform.Types.Mechanical;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitElementParameter {
        StorageType StorageType { get; }
        string Name { get; }
        bool IsReadOnly { get; }
        bool IsShared { get; }
        IRevitDefinition Definition { get; }
        RevitElementId AsElementId();
        int AsInt();
        bool AsBool();
        double AsDouble();
        string AsString();
        void Set(RevitElementId elementId);
        void Set(int value);
        void Set(double value);
        void Set(string value);
        void Set(bool value);
        Guid Guid { get; }
        bool HasValue { get; }
    }
}
