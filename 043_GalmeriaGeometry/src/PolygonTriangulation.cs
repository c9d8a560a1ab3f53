using System.Buffers;
using Galmeria.Geometry.Customization;
using Galmeria.GraphicPrimitives.DTO;
using LibTessDotNet.Double;
using CommunityToolkit.HighPerformance;
using CommunityToolkit.HighPerformance.Buffers;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    public static class PolygonTriangulation
    {
        /// <summary>
        /// Triangulate surface defined by polygon. Result is aggregated by <paramref name="meshBuilder"/> into vertices and faces.
        /// </summary>
        /// <param name="polygon">Polygon points. Counter clockwise. First and last point must not be the same.</param>
        /// <param name="meshBuilder">Vertex and face aggregator.</param>
        /// <typeparam name="TMeshBuilder">Vertex and face aggregator.</typeparam>
        public static void Triangulate<TMeshBuilder>(ReadOnlyList<Position3D> polygon, ref TMeshBuilder meshBuilder)
            where TMeshBuilder : IVerticesAggregator<Position3D>, IFacesAggregatorAtOnce
        {
            // A ReadOnlyList that is not valid is rejected before any conversion.
            Guard.ThrowIf.Argument
                .IsStructNotInitialized(polygon.IsValid, nameof(polygon))
                .ThrowIf.Argument
                .IsNull(meshBuilder, nameof(meshBuilder));

            // The converter is a stateless struct, so default is enough to use it and it is passed
            // generically to avoid boxing.
            Position3DLibTessVec3Converter vec3Converter = default;

            Triangulate(polygon, ref meshBuilder, vec3Converter);
        }

        /// <summary>
        /// Triangulate surface defined by polygon. Result is aggregated by <paramref name="meshBuilder"/> into vertices and faces.
        /// </summary>
        /// <param name="polygon">Polygon points. Counter clockwise. First and last point must not be the same.</param>
        /// <param name="meshBuilder">Vertex and face aggregator.</param>
        /// <typeparam name="TMeshBuilder">Vertex and face aggregator.</typeparam>
        public static void Triangulate<TMeshBuilder>(ReadOnlyList<Position3DDataTransferObject> polygon, ref TMeshBuilder meshBuilder)
            where TMeshBuilder : IVerticesAggregator<Position3DDataTransferObject>, IFacesAggregatorAtOnce
        {
            Guard.ThrowIf.Argument
                .IsStructNotInitialized(polygon.IsValid, nameof(polygon))
                .ThrowIf.Argument
                .IsNull(meshBuilder, nameof(meshBuilder));

            Position3DDtoLibTessVec3Converter vec3Converter = default;

            Triangulate(polygon, ref meshBuilder, vec3Converter);
        }

        private static void Triangulate<TPosition, TMeshBuilder, TLibTessVec3Converter>(ReadOnlyList<TPosition> polygon,
            ref TMeshBuilder meshBuilder, in TLibTessVec3Converter vec3Converter)
            where TPosition : struct
            where TMeshBuilder : IVerticesAggregator<TPosition>, IFacesAggregatorAtOnce
            where TLibTessVec3Converter : ILibTessVec3Converter<TPosition>
        {
            // Fewer than three points cannot enclose a surface, so the call fails before LibTess
            // is used.
            Guard.ThrowIf.Precondition.Failed(polygon.Count > 2);

            ContourVertex[] polygonContour = new ContourVertex[polygon.Count];

            for (int i = 0; i < polygon.Count; i++)
            {
                var position = polygon[i];
                ref var vertex = ref polygonContour[i];
                vertex.Position = vec3Converter.ToVec3(position);
            }

            Tess tess = new Tess();

            // The contour is registered as Clockwise while callers supply counter-clockwise
            // points; face orientation depends on this pairing, so change both together.
            tess.AddContour(polygonContour, ContourOrientation.Clockwise);
            tess.Tessellate();

            // Output vertices can differ in count and order from the input points, so capacity
            // comes from the tessellator rather than the polygon.
            meshBuilder.EnsureVerticesCapacity(tess.VertexCount);

            foreach (var vertex in tess.Vertices)
            {
                var position = vec3Converter.ToPosition(vertex.Position);
                meshBuilder.AddVertex(position);
            }

            // Elements index the vertices just added in tess.Vertices order, so the vertices must
            // be added first and in the same order.
            meshBuilder.SetFaces(tess.Elements);
        }
    }
}
