/*
 * Serializable form of a TransformationMatrix as one flat array of twelve Doubles. The translation
 * comes first, converted through ValueObjectsAccess.Meter, followed by the X, Y and Z axes stored
 * as raw components; ToTransformationMatrix reads the same slots back.
 */
using System.Runtime.Serialization;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoTransformationMatrix
    {
        /// <summary>
        /// MatrixValues stays null here, which ToTransformationMatrix checks for.
        /// </summary>
        public DtoTransformationMatrix()
        {
        }

        public DtoTransformationMatrix(TransformationMatrix matrix)
        {
            Guard.ThrowIf.Argument.IsNull(matrix,nameof(matrix));
            
            MatrixValues = new Double[12];

            var translation = matrix.Translation;
            var xAxis       = matrix.XAxis();
            var yAxis       = matrix.YAxis();
            var zAxis       = matrix.ZAxis();

            // Layout: slots 0–2 hold the translation, 3–5 the X axis, 6–8 the Y axis and 9–11 the
            // Z axis. For example, meter values 1, 2, 3 with axes (1,0,0), (0,1,0), (0,0,1) give
            // 1,2,3,1,0,0,0,1,0,0,0,1.
            MatrixValues[0]  = ValueObjectsAccess.Meter.ValueInMeter(translation.X);
            MatrixValues[1]  = ValueObjectsAccess.Meter.ValueInMeter(translation.Y);
            MatrixValues[2]  = ValueObjectsAccess.Meter.ValueInMeter(translation.Z);
            MatrixValues[3]  = xAxis.X;
            MatrixValues[4]  = xAxis.Y;
            MatrixValues[5]  = xAxis.Z;
            MatrixValues[6]  = yAxis.X;
            MatrixValues[7]  = yAxis.Y;
            MatrixValues[8]  = yAxis.Z;
            MatrixValues[9]  = zAxis.X;
            MatrixValues[10] = zAxis.Y;
            MatrixValues[11] = zAxis.Z;
        }

        public TransformationMatrix ToTransformationMatrix()
        {
            // The message is the default type-name text plus ".MatrixValues". An array shorter
            // than twelve throws IndexOutOfRangeException at the first missing slot, and extra
            // entries are ignored.
            if (MatrixValues == null)
            {
                throw new DtoWasNotInitException($"{ToString()}.{nameof(MatrixValues)}");
            }

            var translation = new Position3D(ValueObjectsAccess.Meter.FromMeter(MatrixValues[0]),
                                             ValueObjectsAccess.Meter.FromMeter(MatrixValues[1]),
                                             ValueObjectsAccess.Meter.FromMeter(MatrixValues[2]));

            var xAxis = new Vector3(MatrixValues[3], MatrixValues[4], MatrixValues[5]);
            var yAxis = new Vector3(MatrixValues[6], MatrixValues[7], MatrixValues[8]);
            var zAxis = new Vector3(MatrixValues[9], MatrixValues[10], MatrixValues[11]);

            // The values sit in locals because the constructor takes them by ref.
            return new TransformationMatrix(ref translation, ref xAxis, ref yAxis, ref zAxis);
        }

        [DataMember] public Double[] MatrixValues { get; set; }
    }
}
