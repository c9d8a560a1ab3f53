/*
 * Wraps a Revit family instance and adds to the general element wrapper its symbol, host,
 * sub-components, MEP connector points, containing space, transform and orientation vectors.
 * Symbol is wrapped once, in the constructor. The other members read the live Revit instance on
 * each access and wrap or convert the result into platform types.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.Types.Mechanical;

namespace Galmeria.RPlatform.Realization.General
{
    internal class RevitFamilyInstance : RevitElement, IRevitFamilyInstance
    {
        public RevitFamilyInstance(FamilyInstance instance)
            : base(instance)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            // The symbol is wrapped eagerly below, so an instance without one is rejected here
            // rather than failing later.
            Guard.ThrowIf.Argument.IsNull(instance.Symbol, nameof(instance.Symbol));

            Symbol = new RevitFamilySymbol(instance.Symbol);
        }

        private FamilyInstance Instance => Element as FamilyInstance;

        public IRevitFamilySymbol Symbol { get; }

        public Position3D ElementCenter => Element.GetElementCenter().ToPosition3D();

        public IEnumerable<IRevitElement> GetSubElements()
        {
            // Each sub-component id is resolved in the instance's own document and wrapped as a
            // plain RevitElement, not as a family instance.
            return Instance.GetSubComponentIds().Select(id => new RevitElement(Element.Document.GetElement(id)));
        }

        public IRevitElement Host
        {
            get
            {
                // An unhosted instance yields null instead of an empty wrapper.
                if (Instance.Host == null)
                {
                    return null;
                }

                return new RevitElement(Instance.Host);
            }
        }

        public List<Point3D> Connectors
        {
            get
            {
                List<Point3D> points = new List<Point3D>();

                // Reads through MEPModel and its ConnectorManager, so both must be present on the
                // instance. Each connector adds its origin point, in the order the manager
                // enumerates them.
                foreach (Connector connector in Instance.MEPModel.ConnectorManager.Connectors)
                {
                    points.Add(connector.Origin.ToPoint3D());
                }

                return points;
            }
        }

        public ISpace Space
        {
            get
            {
                // The space lookup depends on the phase: the instance's own phase parameter picks
                // the phase, and get_Space is asked for the space in that phase.
                ElementId phaseId = Element.get_Parameter(BuiltInParameter.PHASE_OBJECT_IS_IN).AsElementId();
                Autodesk.Revit.DB.Mechanical.Space space = Instance.get_Space(Element.Document.GetElement(phaseId) as Phase);

                // When no space is found in that phase the property returns null.
                if (space != null)
                {
                    return new Realization.Types.Mechanical.Space(space);
                }

                return null;
            }
        }

        public ITransform GetTransform()
        {
            return new Realization.Geometry.Transform(Instance.GetTransform());
        }

        public Vector3D HandOrientation => Instance.HandOrientation.ToVector3D();

        public Vector3D FacingOrientation => Instance.FacingOrientation.ToVector3D();
    }
}
