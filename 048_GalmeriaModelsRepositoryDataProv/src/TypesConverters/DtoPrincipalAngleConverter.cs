/*
 * Stores a PrincipalAngle as a double in radians, taken from its Radian component, and rebuilds
 * the angle with PrincipalAngle.TryCreate when a DTO is read.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoPrincipalAngleConverter : DtoConverter<PrincipalAngle, double>
    {
        public override double ToDto(PrincipalAngle objInstance)
        {
            return ValueObjectsAccess.Radian.ValueInRadian(objInstance.Radian);
        }

        public override PrincipalAngle FromDto(double dtoObject)
        {
            // When TryCreate refuses the radian value, the failure becomes an
            // InvalidOperationException, so the caller never gets a default angle.
            if (!PrincipalAngle.TryCreate(ValueObjectsAccess.Radian.FromRadian(dtoObject), out PrincipalAngle angle))
            {
                throw new InvalidOperationException("Can't create angle");
            }

            return angle;
        }
    }
}
