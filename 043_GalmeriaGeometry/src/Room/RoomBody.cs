/*
 * Groups the separate wall, ceiling and floor meshes of one room.
 */
using Galmeria.Mesh;

namespace Galmeria.Geometry.Room;

public sealed record RoomBody(Mesh.Mesh Walls, Mesh.Mesh Ceiling, Mesh.Mesh Floor);
