/*
 * Picks the StepMin, StepMax or Linear interpolator according to Mode and forwards each CalcValue
 * call to it. Setting Mode to a new value builds a fresh interpolator. Any set, even to the
 * current value, re-initializes it from the points stored through this object's own Initialize, so
 * the points must be loaded before Mode is set.
 */
namespace Galmeria.Studio.Interpolation
{
    public class Interpolation : Interpolator
    {
        private InterpolationMode _mode;
        private Interpolator? _interpolator;
        public InterpolationMode Mode
        {
            get => _mode;
            set
            {
                if (_mode != value)
                {
                    _mode = value;
                    _interpolator = null;
                    switch (value)
                    {
                        case InterpolationMode.StepMin:
                            _interpolator = new InterpolatorStepMin();
                            break;
                        case InterpolationMode.StepMax:
                            _interpolator = new InterpolatorStepMax();
                            break;
                        case InterpolationMode.Linear:
                            _interpolator = new InterpolatorLinear();
                            break;
                    }
                }
                _interpolator?.Initialize(GetArgs(), GetValues());
            }
        }

        public override double CalcValue(double arg)
        {
            return _interpolator.CalcValue(arg);
        }
    }
}
