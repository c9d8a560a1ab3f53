/*
 * Builds a model with one level, and on it one graphic element and one spatial element with a
 * three-point outline. The model also holds one mesh graphic and one material. It is converted to
 * the serialisable form and round-tripped through ModelFormatter JSON. SmallModel is internal so
 * that ExportCancellationAndOlderPayloadTests can reuse it. The tests check the round trip, the
 * version check made on reading, and that a cancelled token gives no model.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Galmeria.Geometry.Objects;
using Galmeria.Geometry.Objects.Mesh;
using Galmeria.RbimExchange.Export.Data;
using Galmeria.RbimExchange.Export.Extensions;
using Galmeria.RbimExchange.Import.ProgressWindow;
using Galmeria.RbimSerializer;

namespace Galmeria.RBim.Tests.Exchange
{
    public class ExportTests
    {
        private sealed class Progress : IProgressBar
        {
            public int Value { get; set; }
            public string Message { get; set; }
            public event PropertyChangedEventHandler PropertyChanged;
        }

        internal static Model SmallModel()
        {
            var mesh = new MeshView(7);
            mesh.AddTriangles(new[] { new MeshTriangle(new Vector3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0)) });
            var level = new Level("L1", "Level 1", 3000)
            {
                GraphicElements = new List<GraphicElement> { new GraphicElement("E1", "Lamp", "L1", new List<int> { 1 }, new Point3D(1, 2, 3), new RotationData()) },
                SpatialElements = new List<SpatialElement> { new SpatialElement("R1", "101", "Office", new List<Point3D> { new Point3D(0, 0, 0), new Point3D(4, 0, 0), new Point3D(4, 3, 0) }, "L1", 2700) }
            };
            // The graphic is keyed 1, the same number the element lists in its graphic ids.
            return new Model(new Building("1", "Building", new List<Level> { level }), new Dictionary<int, Graphic> { [1] = new Graphic(mesh) },
                new List<ElementMaterial> { new ElementMaterial(7, 10, 20, 30, 255) });
        }

        [Fact]
        public void TheExportedJsonFileIsReadBackEqual()
        {
            var progress = new Progress();
            var formatter = new ModelFormatter();
            var path = Path.GetTempFileName();
            // Written to a temp file so the text read back is exactly what was serialised.
            File.WriteAllText(path, formatter.Serialize(SmallModel().ToSerializableModel(progress, CancellationToken.None)));

            var model = formatter.Deserialize(File.ReadAllText(path));

            // Serialising the deserialised model again must give identical text, so the round trip
            // loses or changes no field.
            Assert.Equal(File.ReadAllText(path), formatter.Serialize(model));
            // For this one-level model the export ends with the progress value at 2.
            Assert.Equal(2, progress.Value);
            Assert.Equal(new Point3D(1, 2, 3), model.Building.Levels[0].Elements[0].InstallationPoint);
            // After export the single graphic sits at index 0, and vertex 1 of its mesh is the
            // triangle's (1, 0, 0).
            Assert.Equal(new Point3D(1, 0, 0), model.Graphics[0].Mesh[0].Vertices[1]);
            Assert.Equal(7, model.Materials[0].MaterialId);
        }

        [Fact]
        public void JsonOfAnotherModelVersionIsRefused()
        {
            var formatter = new ModelFormatter();
            var json = formatter.Serialize(SmallModel().ToSerializableModel(new Progress(), CancellationToken.None));

            // Changing VersionId from 1 to 2 makes Deserialize throw InvalidDataException instead
            // of reading on.
            Assert.Throws<InvalidDataException>(() => formatter.Deserialize(json.Replace("\"VersionId\":1", "\"VersionId\":2")));
        }

        [Fact]
        public void ACancelledExportGivesNoModel()
        {
            // A token that is already cancelled gives null instead of a model.
            Assert.Null(SmallModel().ToSerializableModel(new Progress(), new CancellationToken(true)));
        }
    }
}
