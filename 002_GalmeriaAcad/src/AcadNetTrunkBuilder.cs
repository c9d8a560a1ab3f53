/*
 * Groups the traces of an AcadNet into trunk lines. BuildTrunkNet clears the net's trunk hash and
 * then runs two passes in a fixed order. The first pass asks the lifting-pipe provider for the
 * net's lifting pipes. It marks each pipe's line as a post and attaches that pipe's traces to it.
 * The second pass attaches every remaining trunk-object trace to the line named by its TrunkName.
 * LiftPipeService must be set before a build, because it is used without a null check.
 */
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.Acad
{
    public class AcadNetTrunkBuilder : CwComponent
    {
        [NotCheckedFieldOrPropCwComponent]
        private ILiftingPipeProvider _liftPipeService;

        /// <summary> Строит магистрали </summary>
        public void BuildTrunkNet(AcadNet net)
        {
            // Clearing comes first so that lines left from an earlier build are not mixed into
            // this one.
            net.ClearTrunkHash();
            BuildPostTrunks(net);
            BuildTrunks(net);
        }

        private void BuildPostTrunks(AcadNet net)
        {
            var posts = LiftPipeService.GetLiftingPipes(net);
            foreach (var post in posts)
            {
                var line = net.GetTrunkLine(post.DescriptionName);
                line.IsPost = true;
                for (int i = 0, cnt = post.ContentList.Count; i < cnt; ++i)
                {
                    var trace = post.ContentList[i] as IAcadTrace;
                    // Content entries that are not IAcadTrace are skipped, so posts can hold other
                    // objects.
                    if (trace != null)
                    {
                        line.Pipes.Add(trace);
                        trace.TrunkLine = line;
                    }
                }
            }
        }

        private void BuildTrunks(AcadNet net)
        {
            foreach (var net_node in net.Nodes)
            {
                var trace = net_node as IAcadTrace;
                // Traces that the post pass already assigned are skipped here, so a trace belongs
                // to at most one line and its post line wins.
                if (trace != null && trace.TrunkLine == null)
                {
                    var trunk_object = trace as ITrunkObject;
                    if (trunk_object != null && trunk_object.IsTrunkObject)
                    {
                        var line = net.GetTrunkLine(trunk_object.TrunkName);
                        line.Pipes.Add(trace);
                        trace.TrunkLine = line;
                    }
                }
            }
        }

        public ILiftingPipeProvider LiftPipeService
        {
            get
            {
                return _liftPipeService;
            }
            set
            {
                _liftPipeService = value;
            }
        }
    }
}
