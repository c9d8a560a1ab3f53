/*
 * Captures a room as serializable data: number, name, height and outline. The constructor takes
 * domain values and stores them in millimetre form, converting the outline point by point into
 * Position3DDataTransferObject. After construction the object exposes only plain strings and
 * doubles.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;


namespace Galmeria.GraphicPrimitives.DTO
{
    /// <summary>
    /// Помещение
    /// </summary>
    [Serializable]
    public sealed class RoomDto
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="number"> Номер </param>
        /// <param name="name"> Наименование </param>
        /// <param name="height"> Высота помещения </param>
        /// <param name="referencePoints"> Контур помещения </param>
        public RoomDto( string number,
                     string name,
                     Length height,
                     ReadOnlyList<Position3D> referencePoints )
        {
            Guard.ThrowIf.Argument.IsNull(
                                           number,
                                           nameof( number ) );

            Guard.ThrowIf.Argument.IsNull(
                                           name,
                                           nameof( name ) );

            Guard.ThrowIf.Argument.IsNull(
                                          height,
                                          nameof( height ) );

            // ReadOnlyList is a struct, so a null check does not apply; its IsValid flag is
            // guarded instead, before Count and enumeration are used below.
            Guard.ThrowIf.Argument.IsStructNotInitialized(
                                                           referencePoints.IsValid,
                                                           nameof( referencePoints ) );

            Number = number;
            Name = name;
            // The Length is read through its Meter value and stored in millimetres, so a 3 m
            // height is kept as 3000.
            Height = ValueObjectsAccess.Meter.ValueInMillimeter(height.Meter);

            // The list is presized to the outline's Count. Points keep their input order, which
            // defines the outline, and an empty outline gives an empty list.
            List<Position3DDataTransferObject> rooms_reference_points = new( referencePoints.Count );

            foreach (Position3D reference_point in referencePoints)
            {
                rooms_reference_points.Add( Position3DDataTransferObject.FromPosition( reference_point ) );
            }

            ReferencePoints = rooms_reference_points;
        }


        /// <summary>
        /// Номер
        /// </summary>
        public string Number { get; }
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Высота, мм.
        /// </summary>
        public double Height { get; }

        /// <summary>
        /// Контур
        /// </summary>
        public IReadOnlyList<Position3DDataTransferObject> ReferencePoints { get; }
    }
}
