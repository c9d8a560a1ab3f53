// Stand-in for Autodesk Revit's RevitAPI.dll (Revit cannot run here): Creation, Analysis, Architecture, Electrical,
// Lighting, Mechanical and Structure types the Revit line names. Data holders; kernel work throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public class Application : APIObject
    {
        public Options NewGeometryOptions() => new Options();

        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);

        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);

        public CurveLoopsProfile NewCurveLoopsProfile(CurveArrArray profile) => new CurveLoopsProfile();
    }

    public class ItemFactoryBase : APIObject
    {
        internal ItemFactoryBase(DB.Document document)
        {
            Document = document;
        }

        internal DB.Document Document { get; }

        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            Document.RequireTransaction();
            var group = Document.Add(new Group());
            group.MemberIds.AddRange(elementIds);
            return group;
        }

        /// <summary>
        /// The sketch plane is ignored in this stub and any curve is accepted, while Revit draws
        /// the model curve on that plane.
        /// </summary>
        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            Document.RequireTransaction();
            return Document.Add(new ModelCurve { GeometryCurve = geometryCurve });
        }

        public ReferencePlane NewReferencePlane2(XYZ bubbleEnd, XYZ freeEnd, XYZ thirdPnt, View pView)
        {
            Document.RequireTransaction();
            return Document.Add(new ReferencePlane());
        }

        public FamilyInstance NewFamilyInstance(Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol) =>
            Place(symbol, new LocationPoint { Point = location });

        internal FamilyInstance Place(FamilySymbol symbol, Location location, Element host = null)
        {
            Document.RequireTransaction();
            return Document.Add(new FamilyInstance { Symbol = symbol, Name = symbol.Name, Location = location, Host = host, Category = symbol.Category });
        }
    }

    public class Document : ItemFactoryBase
    {
        internal Document(DB.Document document) : base(document)
        {
        }

        /// <summary>
        /// The level, view, reference direction and structural type are ignored by these overloads
        /// in this stub, while Revit uses them to place and classify the instance.
        /// </summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType) =>
            Place(symbol, new LocationPoint { Point = location });

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType) =>
            Place(symbol, new LocationPoint { Point = location });

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, View specView) =>
            Place(symbol, new LocationPoint { Point = location });

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, StructuralType structuralType) =>
            Place(symbol, new LocationPoint { Point = location }, host);

        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType) =>
            Place(symbol, new LocationCurve { Curve = curve });

        public FamilyInstance NewFamilyInstance(Line line, FamilySymbol symbol, View specView) =>
            Place(symbol, new LocationCurve { Curve = line });

        public FamilyInstance NewFamilyInstance(Reference reference, Line position, FamilySymbol symbol) =>
            Place(symbol, new LocationCurve { Curve = position });
    }

    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(DB.Document document) : base(document)
        {
        }

        /// <summary>
        /// The profile, plane and end offset are ignored in this stub, which adds an element with
        /// no geometry, while Revit builds the form from them.
        /// </summary>
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            Document.RequireTransaction();
            return Document.Add(new Extrusion());
        }

        public Sweep NewSweep(bool isSolid, CurveArray path, SketchPlane pathPlane, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation)
        {
            Document.RequireTransaction();
            return Document.Add(new Sweep());
        }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType
    {
        NonStructural,
        Beam,
        Brace,
        Column,
        Footing,
        UnknownFraming
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        public double UnboundedHeight { get; set; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : SpatialElement
    {
        public double UnboundedHeight { get; set; }
        public double CeilingReflectance { get; set; }
        public double FloorReflectance { get; set; }
        public double WallReflectance { get; set; }
        public double LightingCalculationWorkplane { get; set; }

        /// <summary>The stand-in tests the point against the space's bounding box.</summary>
        public bool IsPointInSpace(XYZ point)
        {
            // A point inside the box but outside a non-rectangular space counts as inside here,
            // while Revit tests against the space's own volume.
            var box = BoundingBox;
            return box != null && point.X >= box.Min.X && point.X <= box.Max.X && point.Y >= box.Min.Y && point.Y <= box.Max.Y
                && point.Z >= box.Min.Z && point.Z <= box.Max.Z;
        }
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public class ElectricalEquipment : MEPModel
    {
    }

    public class LightingDevice : MEPModel
    {
    }

    public class LightingFixture : MEPModel
    {
    }

    public class ElectricalSystemSet : APIObject, System.Collections.IEnumerable
    {
        internal List<ElectricalSystem> Items { get; } = new List<ElectricalSystem>();

        public System.Collections.IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class MEPSystem : Element
    {
        public ElementSet Elements { get; } = new ElementSet();
        public FamilyInstance BaseEquipment { get; set; }
    }

    public enum ElectricalSystemType
    {
        UndefinedSystemType,
        Data,
        PowerCircuit,
        Telephone,
        Security,
        FireAlarm,
        NurseCall,
        Controls,
        Communication,
        PowerBalanced,
        PowerUnBalanced
    }

    public class ElectricalSystem : MEPSystem
    {
        public ElectricalSystemType SystemType { get; set; }
        public WireType WireType { get; set; }
        public bool BalancedLoad { get; set; }
        public double ApparentCurrent { get; set; }
        public double ApparentCurrentPhaseA { get; set; }
        public double ApparentCurrentPhaseB { get; set; }
        public double ApparentCurrentPhaseC { get; set; }
        public double ApparentLoad { get; set; }
        public double ApparentLoadPhaseA { get; set; }
        public double ApparentLoadPhaseB { get; set; }
        public double ApparentLoadPhaseC { get; set; }
        public double Length { get; set; }
        public double PowerFactor { get; set; }
        public double Rating { get; set; }
        public double TrueCurrent { get; set; }
        public double TrueCurrentPhaseA { get; set; }
        public double TrueCurrentPhaseB { get; set; }
        public double TrueCurrentPhaseC { get; set; }
        public double TrueLoad { get; set; }
        public double TrueLoadPhaseA { get; set; }
        public double TrueLoadPhaseB { get; set; }
        public double TrueLoadPhaseC { get; set; }
        public double Voltage { get; set; }
        public double VoltageDrop { get; set; }
        public int GroundConductorsNumber { get; set; }
        public int HotConductorsNumber { get; set; }
        public int NeutralConductorsNumber { get; set; }
        public int PolesNumber { get; set; }
        public int RunsNumber { get; set; }
        public int StartSlot { get; set; }
        public string CircuitNumber { get; set; }
        public string LoadClassifications { get; set; }
        public string LoadName { get; set; }
        public string PanelName { get; set; }
        public string WireSizeString { get; set; }
    }

    public class WireSize : APIObject
    {
        public bool InUse { get; set; }
        public double Ampacity { get; set; }
        public double Diameter { get; set; }
        public string Size { get; set; }
    }

    public class WireSizeSet : APIObject, System.Collections.IEnumerable
    {
        internal List<WireSize> Items { get; } = new List<WireSize>();

        public System.Collections.IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class TemperatureRatingType : ElementType
    {
        public WireSizeSet WireSizes { get; } = new WireSizeSet();
    }

    public class WireType : ElementType
    {
        public TemperatureRatingType TemperatureRating { get; set; }
    }
}

namespace Autodesk.Revit.DB.Lighting
{
    public class InitialIntensity
    {
        public double InitialIntensityValue { get; set; }
    }

    public class LossFactor
    {
        public double LossFactorValue { get; set; } = 1.0;
    }

    public class LightType
    {
        private readonly InitialIntensity _initialIntensity = new InitialIntensity();
        private readonly LossFactor _lossFactor = new LossFactor();

        /// <summary>
        /// The arguments are ignored in this stub and each call gives new default values, while
        /// Revit reads the light type of the given instance.
        /// </summary>
        public static LightType GetLightTypeFromInstance(DB.Document document, ElementId instanceId) => new LightType();

        public InitialIntensity GetInitialIntensity() => _initialIntensity;

        public LossFactor GetLossFactor() => _lossFactor;
    }

    public class LightFamily
    {
        public static LightFamily GetLightFamily(DB.Document document) => new LightFamily();

        public Transform GetLightSourceTransform() => Transform.Identity;
    }
}

namespace Autodesk.Revit.DB.Analysis
{
    public enum AnalysisColorSettingsType
    {
        GradientColor,
        SolidColorRanges
    }

    public class AnalysisDisplayColorEntry
    {
        public AnalysisDisplayColorEntry(Color color, double value)
        {
        }
    }

    public class AnalysisDisplayColorSettings
    {
        public AnalysisColorSettingsType ColorSettingsType { get; set; }
        public Color MaxColor { get; set; } = new Color(255, 0, 0);

        public void SetIntermediateColors(IList<AnalysisDisplayColorEntry> map)
        {
        }
    }

    public class AnalysisDisplayColoredSurfaceSettings
    {
    }

    public class AnalysisDisplayMarkersAndTextSettings
    {
        public double MarkerSize { get; set; }
    }

    public class AnalysisDisplayLegendSettings
    {
        public bool ShowLegend { get; set; }
        public bool ShowDataDescription { get; set; }
    }

    public class AnalysisDisplayStyle : Element
    {
        public static AnalysisDisplayStyle CreateAnalysisDisplayStyle(DB.Document document, string name, AnalysisDisplayColoredSurfaceSettings coloredSurfaceSettings,
            AnalysisDisplayColorSettings colorSettings, AnalysisDisplayLegendSettings legendSettings) => Create(document, name);

        public static AnalysisDisplayStyle CreateAnalysisDisplayStyle(DB.Document document, string name, AnalysisDisplayMarkersAndTextSettings markersAndTextSettings,
            AnalysisDisplayColorSettings colorSettings, AnalysisDisplayLegendSettings legendSettings) => Create(document, name);

        private static AnalysisDisplayStyle Create(DB.Document document, string name)
        {
            document.RequireTransaction();
            return document.Add(new AnalysisDisplayStyle { Name = name });
        }

        public static ElementId FindByName(DB.Document document, string name) =>
            document.Elements.OfType<AnalysisDisplayStyle>().FirstOrDefault(s => s.Name == name)?.Id ?? ElementId.InvalidElementId;
    }

    public class AnalysisResultSchema
    {
        public AnalysisResultSchema(string name, string description)
        {
            Name = name;
        }

        public string Name { get; set; }

        public void SetUnits(IList<string> names, IList<double> multipliers)
        {
        }
    }

    public class FieldDomainPoints
    {
    }

    public class FieldDomainPointsByUV : FieldDomainPoints
    {
        public FieldDomainPointsByUV(IList<UV> points)
        {
        }
    }

    public class FieldDomainPointsByXYZ : FieldDomainPoints
    {
        public FieldDomainPointsByXYZ(IList<XYZ> points)
        {
        }
    }

    public class ValueAtPoint
    {
        public ValueAtPoint(IList<double> values)
        {
        }
    }

    public class FieldValues
    {
        public FieldValues(IList<ValueAtPoint> values)
        {
        }
    }

    public class SpatialFieldManager : Element
    {
        private readonly List<AnalysisResultSchema> _results = new List<AnalysisResultSchema>();
        private readonly HashSet<int> _primitives = new HashSet<int>();
        private int _nextPrimitive;

        public static SpatialFieldManager GetSpatialFieldManager(View view) =>
            view.Document.Elements.OfType<SpatialFieldManager>().FirstOrDefault(m => m.ViewId == view.Id);

        public static SpatialFieldManager CreateSpatialFieldManager(View view, int numberOfMeasurements)
        {
            view.Document.RequireTransaction();
            return view.Document.Add(new SpatialFieldManager { ViewId = view.Id });
        }

        private ElementId ViewId { get; set; }

        public int RegisterResult(AnalysisResultSchema resultSchema)
        {
            _results.Add(resultSchema);
            return _results.Count - 1;
        }

        public IList<int> GetRegisteredResults() => Enumerable.Range(0, _results.Count).ToList();

        public AnalysisResultSchema GetResultSchema(int resultIndex) => _results[resultIndex];

        public bool IsResultSchemaNameUnique(string name, int resultIndexToSkip) =>
            !_results.Where((r, i) => i != resultIndexToSkip).Any(r => r.Name == name);

        public int AddSpatialFieldPrimitive()
        {
            _primitives.Add(_nextPrimitive);
            return _nextPrimitive++;
        }

        public int AddSpatialFieldPrimitive(Face face, Transform transform) => AddSpatialFieldPrimitive();

        public void RemoveSpatialFieldPrimitive(int index) => _primitives.Remove(index);

        /// <summary>
        /// The points and values are dropped in this stub and only the index is checked, while
        /// Revit shows the results in the view.
        /// </summary>
        public void UpdateSpatialFieldPrimitive(int index, FieldDomainPoints fieldDomainPoints, FieldValues fieldValues, int resultIndex)
        {
            if (!_primitives.Contains(index))
            {
                throw new Exceptions.ArgumentException("No spatial field primitive " + index + ".");
            }
        }
    }
}
