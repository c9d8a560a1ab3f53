/*
 * Mutable settings for the short-circuit calculation: a heating coefficient that defaults to 1.0,
 * a min-mode flag that defaults to true, and two mode enums left at their default values.
 * ElNetCalculator toggles IsCalcMinMode between its two short-circuit runs.
 */
namespace Galmeria.Electrica
{
    public class ElKzParameters
    {
        private double _CkzHeat = 1.0;

        public double CkzHeat
        {
            get { return _CkzHeat; }
            set { _CkzHeat = value; }
        }

        private bool _isCalcMinMode = true;

        public bool IsCalcMinMode
        {
            get { return _isCalcMinMode; }
            set { _isCalcMinMode = value; }
        }

        private KzCalcModeEnum _kzCalcMode;

        public KzCalcModeEnum KzCalcMode
        {
            get { return _kzCalcMode; }
            set { _kzCalcMode = value; }
        }

        private ElWireHeatModeEnum _wireHeatMode;

        public ElWireHeatModeEnum WireHeatMode
        {
            get { return _wireHeatMode; }
            set { _wireHeatMode = value; }
        }
    }
}
