/*
 * Converts an export Model into a SerializableModel in three passes: each entry of the graphics
 * dictionary becomes a SerializableGraphic built from its triangles, each building level becomes a
 * SerializableLevel holding its converted graphic and spatial elements, and the material list
 * becomes serializable color data. The progress bar is advanced once per graphic or spatial
 * element, never per graphic or level. Whenever one of the cancellation checks sees the token
 * cancelled, the method returns null rather than a partial model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Galmeria.Geometry.Objects;
using Galmeria.RbimExchange.Export.Data;
using Galmeria.RbimExchange.Import.ProgressWindow;
using Galmeria.RbimSerializer.Serializable;

namespace Galmeria.RbimExchange.Export.Extensions
{
    /// <summary>
    /// Предоставляет методы расширения для Model.
    /// </summary>
    public static class ModelExtensions
    {
        /// <summary>
        /// Конвертирует модель в сериализуемую модель по ДКОР.
        /// </summary>
        public static SerializableModel ToSerializableModel(this Model model, IProgressBar viewModel, CancellationToken token)
        {
            var building = model.Building;

            var serializableLevels = new List<SerializableLevel>();

            var serializableGraphics = new List<SerializableGraphic>();

            foreach (var keyValuePair in model.Graphics)
            {
                // Returning null, not a half-filled model, means callers must treat null as a
                // cancelled export.
                if (token.IsCancellationRequested)
                    return null;

                var meshTriangles = new List<SerializableMeshTriangle>();
                foreach (var meshTriangle in keyValuePair.Value.MeshTriangles)
                    meshTriangles.Add(new SerializableMeshTriangle(meshTriangle.Vertices.Select(v => v.ToPoint()).ToList()));
                // The dictionary key travels into the serializable graphic together with the
                // material id from the Graphic.
                var serializableGraphic = new SerializableGraphic(keyValuePair.Key, meshTriangles) { MaterialId = keyValuePair.Value.MaterialId };
                serializableGraphics.Add(serializableGraphic);
            }

            foreach (var level in building.Levels)
            {
                if (token.IsCancellationRequested)
                    return null;

                // The helpers return a partial list on cancellation, so the token is checked
                // again before the level is added.
                var serializableGraphicElements = GetSerializableGraphicElements(level, viewModel, token);
                var serializableSpatialElements = GetSerializableSpatialElements(level, viewModel, token);

                if (token.IsCancellationRequested)
                    return null;

                serializableLevels.Add(new SerializableLevel(level.Id, level.Name, serializableGraphicElements, serializableSpatialElements, level.Elevation));
            }
            
            var serializableBuilding = new SerializableBuilding(building.Number, building.Name, serializableLevels);

            // Materials are converted with no cancellation check or progress update; the int A
            // value goes into the color data alongside R, G and B.
            var serializableMaterials = model.Materials
                .Select(m => new SerializableMaterial(m.MaterialId, new SerializableColorData(m.R, m.G, m.B, m.A)))
                .ToList();

            return new SerializableModel(serializableBuilding, serializableGraphics)
            {
                Materials = serializableMaterials
            };
        }

        private static List<SerializableGraphicElement> GetSerializableGraphicElements(Level level, IProgressBar viewModel, CancellationToken token)
        {
            var serializableGraphicElements = new List<SerializableGraphicElement>();
            foreach (var graphicElement in level.GraphicElements)
            {
                if (token.IsCancellationRequested)
                    return serializableGraphicElements;

                // The counter is bumped before the element is converted and is shared by both
                // helpers across all levels, so a level with 3 graphic and 2 spatial elements adds
                // 5 in total.
                viewModel.Value++;

                var serializableRotationData = new SerializableRotationData(graphicElement.RotationData.BasisX,
                    graphicElement.RotationData.BasisY, graphicElement.RotationData.BasisZ);

                var serializableGraphicElement = new SerializableGraphicElement(
                        graphicElement.Id, graphicElement.Type, serializableRotationData, graphicElement.InstallationPoint)
                {
                    GraphicIds = graphicElement.GraphicIds.ToList(),
                };

                serializableGraphicElements.Add(serializableGraphicElement);
            }

            return serializableGraphicElements;
        }

        private static List<SerializableSpatialElement> GetSerializableSpatialElements(Level level, IProgressBar viewModel,
            CancellationToken token)
        {
            var serializableSpatialElements = new List<SerializableSpatialElement>();
            foreach (var spatialElement in level.SpatialElements)
            {
                // Returns only what was converted so far; the caller checks the token again and
                // discards the level.
                if (token.IsCancellationRequested)
                    return serializableSpatialElements;

                viewModel.Value++;

                // The element's LevelId is not passed on; which level it belongs to follows from
                // the SerializableLevel that will hold this list.
                serializableSpatialElements.Add(new SerializableSpatialElement(spatialElement.Id, spatialElement.Number,
                    spatialElement.Name, spatialElement.Contour, spatialElement.HeightInMm));
            }
            return serializableSpatialElements;
        }
    }
}
