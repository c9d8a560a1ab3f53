namespace Galmeria.Acad
{
    /// <summary>
    /// Loads a net from the plan in 2D (vertical traces hung on pipes by height level) or 3D,
    /// from every paper or from one.
    /// </summary>
    public class AcadNetBuilder : AcadBaseNetBuilder
    {
        public override void Load(AcadNet net, bool is3D)
        {
            AcadVosNetBuilderHelper helper = new AcadVosNetBuilderHelper(Status);
            helper.Load(net, is3D);
        }

        public override void Load(AcadNet net, bool is3D, int paperId)
        {
            AcadVosNetBuilderHelper helper = new AcadVosNetBuilderHelper(Status);
            helper.Load(net, is3D, paperId);
        }
    }
}
