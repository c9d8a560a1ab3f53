/*
 * Abstract base for wrappers of Revit spatial elements. The constructor casts the element and
 * copies its number and level once. The room name and boundary loops are read from the Revit
 * element on every access. Subclasses supply the unbounded height.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.General;
using Galmeria.ValueObjects.Common;
using Galmeria.RBim.RPlatform.Types.Common;
using Galmeria.RPlatform.Realization.Types.Mechanical;
using Galmeria.RBim.RPlatform.General;
using Curve = Galmeria.RPlatform.Realization.Geometry.Curve;

namespace Galmeria.RPlatform.Realization.Types.Common
{
	/// <summary>
	/// Пространственный элемент 
	/// </summary>
	internal abstract class SpatialElement : RevitElement, ISpatialElement
	{
		/// <summary>
		/// Spatial Element вне зависимости от типа. 
		/// </summary>
		public Autodesk.Revit.DB.SpatialElement RevitSpatialElement { get; }

		/// <summary>
		/// Высота от пола до потолка
		/// </summary>
		public abstract Distance UnboundedHeight { get; }

		protected SpatialElement(Element element) : base(element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));

			RevitSpatialElement = (Autodesk.Revit.DB.SpatialElement)element;

			// Number and level are taken only here, so later changes to the Revit element do not
			// show in these properties.
			Number = RevitSpatialElement.Number;
			// An element with no level leaves RevitLevel null instead of throwing.
			RevitLevel = RevitSpatialElement.Level == null ? null : new RevitLevel(RevitSpatialElement.Level);
		}

		/// <summary>
		/// Получение сегментов границ
		/// </summary>
		/// <returns>Коллекция сегментов границ</returns>
		public IReadOnlyCollection<IReadOnlyCollection<ICurve>> GetBoundarySegments()
		{
			// Uses default boundary options, and each inner list Revit returns is one boundary
			// loop.
			var boundarySegments = RevitSpatialElement.GetBoundarySegments(new SpatialElementBoundaryOptions());

			var result = new List<List<ICurve>>();
			foreach (var segmentsList in boundarySegments)
			{
				// Each segment's curve is wrapped in the platform Curve, and Cast widens it to
				// ICurve so the inner list matches the declared element type.
				result.Add(segmentsList.Select(segment => new Curve(segment.GetCurve())).Cast<ICurve>().ToList());
			}

			// Loops and segments keep Revit's order, and a fresh list is built on every call.
			return result;
		}

		/// <summary>
		/// Номер помещения
		/// </summary>
		public string Number { get; }

		/// <summary>
		/// Уровень
		/// </summary>
		public IRevitLevel RevitLevel { get; }

		/// <summary>
		/// Наименование помещения
		/// </summary>
		public string RoomName => RevitSpatialElement.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();
	}
}
