using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Помощник управления Primitives пространственного поля.
    /// </summary>
    public interface ISpatialFieldPrimitiveManager
    {
        /// <summary>
        /// Добавить Primitive если не существует.
        /// </summary>
        /// <param name="face">Грань.</param>
        /// <param name="manager">Менежер <c>ISpatialFieldManager</c>.</param>
        /// <param name="roomId">Идентификатор помещения.</param>
        /// <returns>Примитив.</returns>
        int AddPrimitiveIfNotExist(
            IFace face,
            ISpatialFieldManager manager,
            RevitElementId roomId
        );
    }
}
