using Galmeria.Acad;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Точка с амплитудой
    /// </summary>
    public class AmplitudePoint
    {
        private Point3d _point;

        /// <summary>
        /// The amplitude passed in becomes the direct part; the reflected part starts at 0.
        /// </summary>
        public AmplitudePoint(Galmeria.Acad.Point3d point, double amplitude)
        {
            _point = point;
            Edirect = amplitude;
        }

        /// <summary>
        /// Координата
        /// </summary>
        public Point3d Point
        {
            get { return _point; }
            set { _point = value; }
        }
        
        /// <summary>
        /// Амплитуда на текущей точке
        /// </summary>
        public double Amplitude
        {
            get
            {
                // The total is the sum of both parts; for example, direct 1.5 and reflected 0.5
                // give 2.0.
                return Edirect + Erefl;
            }
        }
        /// <summary>
        /// Амплитуда - прямая наводимая составляющая
        /// </summary>
        public double Edirect { get; set; }
        /// <summary>
        /// Амплитуда - отраженная наводимая составляющая
        /// </summary>
        public double Erefl { get; set; }

        public bool IsObstacle { get; set; }
    }
}
