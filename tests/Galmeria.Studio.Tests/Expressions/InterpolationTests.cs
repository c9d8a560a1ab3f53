/*
 * Tests the linear interpolation front end and, reached by reflection through its non-public
 * constructor, the cubic spline interpolator.
 */
namespace Galmeria.Studio.Tests.Expressions
{
    public class InterpolationTests
    {
        [Fact]
        public void InterpolatesLinearlyOverKeysGivenOutOfOrder()
        {
            var interpolation = new Galmeria.Studio.Interpolation.Interpolation();
            interpolation.Initialize(new[] { 10.0, 0.0 }, new[] { 4.0, 2.0 });
            interpolation.Mode = Galmeria.Studio.Interpolation.InterpolationMode.Linear;

            // Keys 0 and 10 map to 2 and 4, so 5 gives 3; 20, past the last key, gives the end
            // value 4.
            Assert.Equal(3.0, interpolation.CalcValue(5));
            Assert.Equal(4.0, interpolation.CalcValue(20));
        }

        [Fact]
        public void CubicSplineGivesTheNaturalSplineValueBetweenKeys()
        {
            var type = typeof(Galmeria.Studio.Interpolation.Interpolator).Assembly.GetType("Galmeria.Studio.Interpolation.InterpolatorCubicSpline");
            var spline = (Galmeria.Studio.Interpolation.Interpolator)System.Activator.CreateInstance(type, true);
            spline.Initialize(new[] { 0.0, 1.0, 2.0, 3.0 }, new[] { 0.0, 1.0, 4.0, 9.0 });

            // Natural spline through x*x: second derivatives 0, 2.4, 2.4, 0.
            Assert.Equal(2.2, spline.CalcValue(1.5), 9);
            // With unit spacing the midpoint is the mean of the ends minus (M0 + M1)/16, so 0.5 -
            // 2.4/16 = 0.35 and 2.5 - 4.8/16 = 2.2.
            Assert.Equal(0.35, spline.CalcValue(0.5), 9);
        }
    }
}
