/*
 * Serializable copy of a Vector3 as three raw Doubles. Unlike DtoSpaceVector, no unit conversion
 * happens in either direction, and an unfilled DTO rebuilds as new Vector3(0, 0, 0).
 */
using System.Runtime.Serialization;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoVector3
    {
        public DtoVector3()
        {
        }

        public DtoVector3(Vector3 vector)
        {
            X = vector.X;
            Y = vector.Y;
            Z = vector.Z;
        }

        public Vector3 ToVector3()
        {
            return new Vector3(X,Y,Z);
        }
        
        [DataMember] public Double X { get; set; }

        [DataMember] public Double Y { get; set; }

        [DataMember] public Double Z { get; set; }
    }
}
