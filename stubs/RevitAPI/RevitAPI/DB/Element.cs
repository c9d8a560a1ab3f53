// Stand-in for Autodesk Revit's RevitAPI.dll (Revit cannot run here). Only the members the Revit line calls.
// An element keeps its parameters and extensible-storage entities in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class APIObject
    {
        /// <summary>Settable in the stand-in.</summary>
        public bool IsReadOnly { get; set; }
    }

    public class ElementId : IComparable<ElementId>, IEquatable<ElementId>
    {
        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public ElementId(BuiltInCategory id) : this((int)id)
        {
        }

        public ElementId(BuiltInParameter id) : this((int)id)
        {
        }

        public static ElementId InvalidElementId { get; } = new ElementId(-1);

        public int IntegerValue { get; }

        public int CompareTo(ElementId other) => IntegerValue.CompareTo(other.IntegerValue);

        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;

        public override bool Equals(object obj) => Equals(obj as ElementId);

        public override int GetHashCode() => IntegerValue;

        public override string ToString() => IntegerValue.ToString();

        public static bool operator ==(ElementId left, ElementId right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(ElementId left, ElementId right) => !(left == right);
    }

    public class Category : APIObject
    {
        /// <summary>Stand-in: a built-in category.</summary>
        public Category(BuiltInCategory builtInCategory, string name)
        {
            Id = new ElementId(builtInCategory);
            Name = name;
        }

        public ElementId Id { get; }
        public string Name { get; }
    }

    public class Element
    {
        private readonly List<Parameter> _parameters = new List<Parameter>();
        private readonly Dictionary<Guid, Entity> _entities = new Dictionary<Guid, Entity>();

        public static ChangeType GetChangeTypeAny() => ChangeType.Any;

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; }
        public Document Document { get; internal set; }
        public virtual string Name { get; set; } = string.Empty;
        /// <summary>Settable in the stand-in.</summary>
        public Category Category { get; set; }
        /// <summary>Settable in the stand-in.</summary>
        public virtual Location Location { get; set; }
        /// <summary>Stand-in: the model bounding box returned by get_BoundingBox.</summary>
        public BoundingBoxXYZ BoundingBox { get; set; }
        /// <summary>Stand-in: the geometry returned by get_Geometry.</summary>
        public GeometryElement Geometry { get; set; }

        /// <summary>Stand-in: adds a parameter to the element.</summary>
        public Parameter AddParameter(Parameter parameter)
        {
            parameter.Element = this;
            _parameters.Add(parameter);
            return parameter;
        }

        public ParameterSet Parameters => new ParameterSet(_parameters);

        public ParameterMap ParametersMap => new ParameterMap(_parameters);

        public IList<Parameter> GetOrderedParameters() => _parameters.ToList();

        public Parameter LookupParameter(string name) => _parameters.FirstOrDefault(p => p.Definition.Name == name);

        public Parameter get_Parameter(BuiltInParameter parameterId) => _parameters.FirstOrDefault(p => p.BuiltInParameter == parameterId);

        public Parameter get_Parameter(Guid guid) => _parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);

        public Entity GetEntity(Schema schema)
        {
            return _entities.TryGetValue(schema.GUID, out var entity) ? entity.Copy() : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            if (!entity.IsValid())
            {
                throw new ArgumentException("The entity is not valid.", nameof(entity));
            }
            Document?.RequireTransaction();
            _entities[entity.Schema.GUID] = entity.Copy();
        }

        internal bool HasEntity(Guid schemaId) => _entities.ContainsKey(schemaId);

        /// <summary>
        /// The view is ignored in this stub, which gives the same model box for every view, while
        /// Revit returns the element's box as seen in that view.
        /// </summary>
        public BoundingBoxXYZ get_BoundingBox(View view) => BoundingBox;

        /// <summary>
        /// The options are ignored here, so detail level and view make no difference, while Revit
        /// builds the geometry to match them.
        /// </summary>
        public GeometryElement get_Geometry(Options options) => Geometry;

        public GeometryObject GetGeometryObjectFromReference(Reference reference)
        {
            return Geometry?.FirstOrDefault(g => reference.GeometryObject == g);
        }
    }

    public class ElementType : Element
    {
        public string FamilyName { get; set; } = string.Empty;
    }

    public class InsertableObject : ElementType
    {
    }

    public class Definition : APIObject
    {
        /// <summary>Stand-in.</summary>
        public Definition(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class ExternalDefinition : Definition
    {
        /// <summary>Stand-in.</summary>
        public ExternalDefinition(string name, Guid guid) : base(name)
        {
            GUID = guid;
        }

        public Guid GUID { get; }
    }

    public class InternalDefinition : Definition
    {
        /// <summary>Stand-in.</summary>
        public InternalDefinition(string name, BuiltInParameter builtInParameter = BuiltInParameter.INVALID) : base(name)
        {
            BuiltInParameter = builtInParameter;
        }

        public BuiltInParameter BuiltInParameter { get; }
    }

    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId
    }

    public class Parameter : APIObject
    {
        private object _value;

        /// <summary>Stand-in: a parameter of the given definition (an ExternalDefinition makes it shared).</summary>
        public Parameter(Definition definition, StorageType storageType)
        {
            Definition = definition;
            StorageType = storageType;
        }

        internal Element Element { get; set; }
        internal BuiltInParameter BuiltInParameter => (Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;

        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => IsShared ? ((ExternalDefinition)Definition).GUID : throw new InvalidOperationException("The parameter is not shared.");
        public bool HasValue => _value != null;

        public double AsDouble() => _value is double d ? d : 0.0;
        public int AsInteger() => _value is int i ? i : 0;
        public string AsString() => _value as string;
        public ElementId AsElementId() => _value as ElementId ?? ElementId.InvalidElementId;

        public bool Set(double value) => SetValue(StorageType.Double, value);
        public bool Set(int value) => SetValue(StorageType.Integer, value);
        public bool Set(string value) => SetValue(StorageType.String, value);
        public bool Set(ElementId value) => SetValue(StorageType.ElementId, value);

        private bool SetValue(StorageType storageType, object value)
        {
            if (StorageType != storageType)
            {
                throw new InvalidOperationException("The storage type of the parameter is " + StorageType + ".");
            }
            if (IsReadOnly)
            {
                throw new InvalidOperationException("The parameter is read-only.");
            }
            Element?.Document?.RequireTransaction();
            _value = value;
            return true;
        }
    }

    public class ParameterSet : APIObject, System.Collections.IEnumerable
    {
        private readonly List<Parameter> _items;

        internal ParameterSet(IEnumerable<Parameter> items)
        {
            _items = items.ToList();
        }

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class ParameterMap : APIObject, System.Collections.IEnumerable
    {
        private readonly List<Parameter> _items;

        internal ParameterMap(IEnumerable<Parameter> items)
        {
            _items = items.ToList();
        }

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class ElementSet : APIObject, System.Collections.IEnumerable
    {
        private readonly List<Element> _items = new List<Element>();

        public void Insert(Element element) => _items.Add(element);

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class CategorySet : APIObject, System.Collections.IEnumerable
    {
        private readonly List<Category> _items = new List<Category>();

        /// <summary>
        /// This stub adds duplicates and always returns true, while Revit's CategorySet keeps each
        /// category once and returns false for one it already holds.
        /// </summary>
        public bool Insert(Category category)
        {
            _items.Add(category);
            return true;
        }

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class Binding : APIObject
    {
        internal Binding(CategorySet categories)
        {
            Categories = categories;
        }

        public CategorySet Categories { get; }
    }

    public class InstanceBinding : Binding
    {
        internal InstanceBinding(CategorySet categories) : base(categories)
        {
        }
    }

    public class TypeBinding : Binding
    {
        internal TypeBinding(CategorySet categories) : base(categories)
        {
        }
    }

    public class BindingMap : APIObject, System.Collections.IEnumerable
    {
        private readonly Dictionary<Definition, Binding> _items = new Dictionary<Definition, Binding>();

        public bool Insert(Definition key, Binding item)
        {
            if (_items.ContainsKey(key))
            {
                return false;
            }
            _items[key] = item;
            return true;
        }

        public bool Remove(Definition key) => _items.Remove(key);

        public System.Collections.IEnumerator GetEnumerator() => _items.Values.GetEnumerator();
    }
}
