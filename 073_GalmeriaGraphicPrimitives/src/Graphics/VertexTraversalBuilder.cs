/*
 * Builds a flat face description for a triangle soup in which every three consecutive vertices
 * form one face.
 */
namespace Galmeria.GraphicPrimitives.Graphics
{
    public static class VertexTraversalBuilder
    {
        public static IReadOnlyList<int> CreateFrom3PointsFaces(int verticesCount)
        {
            return CreateFromCustomNumberPointsFaces(verticesCount, 3);
        }

        static IReadOnlyList<int> CreateFromCustomNumberPointsFaces(int verticesCount, int pointsFacesNumber)
        {
            // A count that is not a multiple of the face size throws ArgumentException; zero
            // passes and yields an empty list.
            if (verticesCount % pointsFacesNumber != 0)
            {
                throw new ArgumentException( $"{nameof(verticesCount)} % {nameof( pointsFacesNumber )} == 0, {nameof(verticesCount)} = {verticesCount}, {nameof(pointsFacesNumber)} = {pointsFacesNumber}");
            }

            // Each face takes its size marker plus its indices. For 6 vertices and size 3, the
            // result is 3,0,1,2,3,3,4,5 with capacity 8.
            List<int> vertexTraversals = new( verticesCount + verticesCount / pointsFacesNumber );

            for (int vertex_traversal_index = 0; vertex_traversal_index < verticesCount; vertex_traversal_index += pointsFacesNumber)
            {
                vertexTraversals.Add( pointsFacesNumber );

                for (int offset = 0; offset < pointsFacesNumber; offset ++ )
                {
                    vertexTraversals.Add( vertex_traversal_index + offset );
                }
            }

            return vertexTraversals;
        }
    }
}
