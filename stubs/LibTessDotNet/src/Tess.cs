// Stand-in for LibTessDotNet.Double's Tess (no package can be had here): only the members 043_GalmeriaGeometry calls.
// Tessellate() works as the library's defaults that 043 keeps: even-odd winding, triangles. 043 adds one contour per Tess
// (holes come cut in to it); the contours are projected onto the plane of their (Newell) normal and each is ear-clipped.
// Output triangles turn the way the contours do (as oriented by AddContour). Vertices are the added contour points in
// the order added; Elements index them.
namespace LibTessDotNet.Double;

public sealed class Tess
{
    private readonly List<ContourVertex[]> _contours = new List<ContourVertex[]>();

    public ContourVertex[] Vertices { get; private set; } = [];

    public int VertexCount => Vertices.Length;

    /// <summary>
    /// Three vertex indices per triangle.
    /// </summary>
    public int[] Elements { get; private set; } = [];

    public void AddContour(ContourVertex[] vertices, ContourOrientation forceOrientation = ContourOrientation.Original)
    {
        var contour = (ContourVertex[])vertices.Clone();

        if (forceOrientation != ContourOrientation.Original)
        {
            double area = 0;
            for (int i = 0; i < contour.Length; i++)
            {
                Vec3 a = contour[i].Position;
                Vec3 b = contour[(i + 1) % contour.Length].Position;
                area += a.X * b.Y - b.X * a.Y;
            }

            if ((forceOrientation == ContourOrientation.Clockwise && area < 0)
                || (forceOrientation == ContourOrientation.CounterClockwise && area > 0))
            {
                Array.Reverse(contour);
            }
        }

        _contours.Add(contour);
    }

    public void Tessellate()
    {
        Vertices = _contours.SelectMany(c => c).ToArray();
        var elements = new List<int>();

        var rings = new List<List<int>>();
        int offset = 0;
        foreach (ContourVertex[] contour in _contours)
        {
            if (contour.Length >= 3)
            {
                rings.Add(Enumerable.Range(offset, contour.Length).ToList());
            }

            offset += contour.Length;
        }

        (double U, double V)[] points = Project(out double eps);
        if (eps > 0)
        {
            foreach (List<int> ring in rings)
            {
                ClipEars(Oriented(ring, true, points), points, eps, elements);
            }
        }

        Elements = elements.ToArray();
    }

    /// <summary>
    /// Points in the plane of the contours, seen from the side where they turn counter-clockwise in total.
    /// eps is zero when the contours enclose no area.
    /// </summary>
    private (double U, double V)[] Project(out double eps)
    {
        double nx = 0, ny = 0, nz = 0;
        foreach (ContourVertex[] contour in _contours)
        {
            for (int i = 0; i < contour.Length; i++)
            {
                Vec3 a = contour[i].Position;
                Vec3 b = contour[(i + 1) % contour.Length].Position;
                nx += (a.Y - b.Y) * (a.Z + b.Z);
                ny += (a.Z - b.Z) * (a.X + b.X);
                nz += (a.X - b.X) * (a.Y + b.Y);
            }
        }

        double ax = Math.Abs(nx), ay = Math.Abs(ny), az = Math.Abs(nz);
        int axis = az >= ax && az >= ay ? 2 : ax >= ay ? 0 : 1;
        bool mirror = (axis == 0 ? nx : axis == 1 ? ny : nz) < 0;

        var points = new (double U, double V)[Vertices.Length];
        Vec3 origin = Vertices.Length > 0 ? Vertices[0].Position : default;
        double scale = 0;
        for (int i = 0; i < points.Length; i++)
        {
            Vec3 p = Vertices[i].Position;
            (double u, double v) = axis == 2 ? (p.X, p.Y) : axis == 0 ? (p.Y, p.Z) : (p.Z, p.X);
            points[i] = mirror ? (v, u) : (u, v);
            scale = Math.Max(scale, Math.Max(Math.Abs(p.X - origin.X), Math.Max(Math.Abs(p.Y - origin.Y), Math.Abs(p.Z - origin.Z))));
        }

        double normal = Math.Max(az, Math.Max(ax, ay));
        eps = normal > 1e-12 * scale * scale ? 1e-12 * scale * scale : 0;
        return points;
    }

    private static double Cross((double U, double V) a, (double U, double V) b, (double U, double V) c)
    {
        return (b.U - a.U) * (c.V - a.V) - (b.V - a.V) * (c.U - a.U);
    }

    private static double Area(List<int> ring, (double U, double V)[] points)
    {
        double area = 0;
        for (int i = 0; i < ring.Count; i++)
        {
            (double U, double V) a = points[ring[i]], b = points[ring[(i + 1) % ring.Count]];
            area += a.U * b.V - b.U * a.V;
        }

        return area / 2;
    }

    private static List<int> Oriented(List<int> ring, bool counterClockwise, (double U, double V)[] points)
    {
        var result = new List<int>(ring);
        if (Area(result, points) > 0 != counterClockwise)
        {
            result.Reverse();
        }

        return result;
    }

    private static void ClipEars(List<int> ring, (double U, double V)[] points, double eps, List<int> elements)
    {
        var polygon = new List<int>(ring);
        while (polygon.Count > 3)
        {
            int ear = -1;
            int flat = -1;
            for (int i = 0; i < polygon.Count && ear < 0; i++)
            {
                int a = polygon[(i + polygon.Count - 1) % polygon.Count], b = polygon[i], c = polygon[(i + 1) % polygon.Count];
                double cross = Cross(points[a], points[b], points[c]);
                if (cross <= eps)
                {
                    flat = Math.Abs(cross) <= eps ? i : flat;
                    continue;
                }

                // A contour cut in to a hole and back visits the cut's ends twice; those repeats lie on the corner
                // itself and do not block the ear.
                if (!polygon.Any(j => points[j] != points[a] && points[j] != points[b] && points[j] != points[c]
                                      && InTriangle(points[j], points[a], points[b], points[c])))
                {
                    ear = i;
                }
            }

            if (ear < 0 && flat >= 0)
            {
                // A corner without area is dropped; it gives no triangle.
                polygon.RemoveAt(flat);
                continue;
            }

            // Only a broken (self-crossing) ring finds no ear: clip the first corner so the loop ends.
            ear = Math.Max(ear, 0);
            elements.Add(polygon[(ear + polygon.Count - 1) % polygon.Count]);
            elements.Add(polygon[ear]);
            elements.Add(polygon[(ear + 1) % polygon.Count]);
            polygon.RemoveAt(ear);
        }

        if (polygon.Count == 3 && Cross(points[polygon[0]], points[polygon[1]], points[polygon[2]]) > eps)
        {
            elements.AddRange(polygon);
        }
    }

    private static bool InTriangle((double U, double V) p, (double U, double V) a, (double U, double V) b, (double U, double V) c)
    {
        return Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0;
    }
}
