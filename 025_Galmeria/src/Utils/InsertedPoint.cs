using Galmeria.Utils.Point3d;

namespace Galmeria.Utils
{
	/// <summary>
	/// Класс описывающий вставленную точку, 
	/// содержит индекс вершины «перед которой» вставлена точка, 
	/// а также её корректированные координаты
	/// </summary>
	public sealed class InsertedPoint
	{
		///<inheritdoc cref="Galmeria.Utils.Point3d"/>
		public InsertedPoint(int index, Point3d.Point3d pointOnCurve)
		{
			// When produced by GetInsertPointByPickPoint, Index is at least 1. The point lies
			// between vertices Index-1 and Index.
			this.Index = index;
			this.PointOnCurve = pointOnCurve;
		}

		/// <summary>
		/// Индекс вершины фигуры «перед которой» вставлена точка
		/// </summary>
		public int Index { get; }

		/// <summary>
		/// Координаты вставленной точки
		/// </summary>
		public Point3d.Point3d PointOnCurve { get; }
	}
}
