using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Galmeria.Geometry.Objects;
using Galmeria.Geometry.Objects.Mesh;
using Galmeria.RbimExchange.Export.Data;
using Galmeria.RbimExchange.Export.Extensions;
using Galmeria.RbimExchange.Import.ProgressWindow;

namespace Galmeria.RBim.Tests.Exchange
{
    /// <summary>Cases for the mends of parts 017-019 (issue 39).</summary>
    public class Mends017Tests
    {
        /// <summary>Cancels the export when the bar reaches the given step.</summary>
        private sealed class CancellingProgress : IProgressBar
        {
            private readonly CancellationTokenSource _source;
            private readonly int _cancelAt;
            private int _value;

            public CancellingProgress(CancellationTokenSource source, int cancelAt)
            {
                _source = source;
                _cancelAt = cancelAt;
            }

            public int Value
            {
                get { return _value; }
                set
                {
                    _value = value;
                    if (_value == _cancelAt)
                        _source.Cancel();
                }
            }

            public string Message { get; set; }
            public event PropertyChangedEventHandler PropertyChanged;
        }

        private static Model OneLevelModel()
        {
            var mesh = new MeshView(7);
            mesh.AddTriangles(new[] { new MeshTriangle(new Vector3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0)) });
            var level = new Level("L1", "Level 1", 3000)
            {
                GraphicElements = new List<GraphicElement> { new GraphicElement("E1", "Lamp", "L1", new List<int> { 1 }, new Point3D(1, 2, 3), new RotationData()) },
                SpatialElements = new List<SpatialElement> { new SpatialElement("R1", "101", "Office", new List<Point3D> { new Point3D(0, 0, 0), new Point3D(4, 0, 0), new Point3D(4, 3, 0) }, "L1", 2700) }
            };
            return new Model(new Building("1", "Building", new List<Level> { level }), new Dictionary<int, Graphic> { [1] = new Graphic(mesh) },
                new List<ElementMaterial> { new ElementMaterial(7, 10, 20, 30, 255) });
        }

        [Fact]
        public void AnExportCancelledWhileTheLastLevelIsConvertedGivesNoModel()
        {
            using (var source = new CancellationTokenSource())
            {
                Assert.Null(OneLevelModel().ToSerializableModel(new CancellingProgress(source, 1), source.Token));
            }
        }
    }
}
