/*
 * Emitter half of a linear detector: fixes its UGO version at 18 and always reports the
 * LinearSensorSender image.
 */
using System;

namespace Galmeria.OPS
{
    /// <summary>
    /// Извещатель линейный. Излучатель
    /// </summary>
    [Galmeria.Acad.UgoType(5010, Version = version, Text = "Извещатель линейный. Излучатель")]
    public class OpsLinearSensorSender : OpsLinearSensor
    {
        public const int version = 18;

        public override Enum Image
        {
            get { return OpsImages.LinearSensorSender; }
        }
    }
}
