/*
 * Keeps one spatial field primitive per room id by remembering the index that a spatial field
 * manager returned for it. Each call removes the room's earlier primitive, if any, then adds one
 * for the given face and stores the new index. Repeated calls therefore replace primitives rather
 * than pile them up.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Помощник управления Primitives пространственного поля.
    /// </summary>
    public sealed class SpatialFieldPrimitiveManager : ISpatialFieldPrimitiveManager
    {
        /// <summary>
        /// An index is only valid for the manager that issued it, so the calls for one room should
        /// all pass the same manager.
        /// </summary>
        private readonly Dictionary<RevitElementId, int> _primitives;

        /// <summary>
        /// Создать новый помощник управления Primitives пространственного поля.
        /// </summary>
        public SpatialFieldPrimitiveManager()
        {
            _primitives = new Dictionary<RevitElementId, int>();
        }

        /// <summary>
        /// Добавить Primitive если не существует.
        /// </summary>
        /// <param name="face">Грань.</param>
        /// <param name="manager">Менежер <c>ISpatialFieldManager</c>.</param>
        /// <param name="roomId">Идентификатор помещения.</param>
        /// <returns>Примитив.</returns>
        public int AddPrimitiveIfNotExist(
            IFace face,
            ISpatialFieldManager manager,
            RevitElementId roomId
            )
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            Guard.ThrowIf.Argument.IsNull(manager, nameof(manager));
            Guard.ThrowIf.Argument.IsNull(roomId, nameof(roomId));

            if (_primitives.ContainsKey(roomId))
            {
                // A removal error is ignored, so the stale entry is still dropped and a new
                // primitive is still added.
                try
                {
                    manager.RemoveSpatialFieldPrimitive(_primitives[roomId]);
                }
                catch
                {
                    // ignored
                }
                // This must run before the Add below, which throws on a key that is already
                // present.
                _primitives.Remove(roomId);
            }
            int primitive = manager.AddSpatialFieldPrimitive(face);
            _primitives.Add(roomId, primitive);
            return primitive;
        }
    }
}
