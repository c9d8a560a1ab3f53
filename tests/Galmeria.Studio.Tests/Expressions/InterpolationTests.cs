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

            Assert.Equal(3.0, interpolation.CalcValue(5));
            Assert.Equal(4.0, interpolation.CalcValue(20));
        }
    }
}
