/*
 * Builds chains of lifting posts, linking each post to the next one of the same name. Posts are
 * loaded from the bank collection selected by PostId and grouped by DescriptionName. Each group is
 * sorted and walked in pairs, so each post's up link and the next post's down link refer to each
 * other. All existing links are cleared before relinking. On initialize the component registers
 * itself as the trunk builder's lift pipe service.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.CAE
{
    public class CaeLiftingPipeLinker : CwComponent, ILiftingPipeProvider
    {
        [NotCheckedFieldOrPropCwComponent]
        private int _postId;

        public override int initialize()
        {
            ToolwareModule.TrunkBuilder.LiftPipeService = this;
            return base.initialize();
        }

        public void LinkLiftingPipes()
        {
            List<AcadLiftingPost> lifts = GetLiftingPipes();
            // Links are cleared on every loaded post first, so a post that was renamed or now
            // stands alone ends up with no links.
            UnlinkLiftintgPipes(lifts);
            // Posts with a null or empty name never appear in this list, so they stay unlinked.
            IEnumerable<string> pipelineNames = GetLiftingPipeNames(lifts);
            foreach (var pipeName in pipelineNames)
            {
                var pipes = GetLiftingPipes(pipeName, lifts);
                // A group of one post has no pair to link.
                if (pipes.Count <= 1)
                    continue;

                AcadLiftingPost curPipe = pipes[0];
                // Walks adjacent pairs: posts on floors 1, 2 and 3 give the links 1→2 and 2→3.
                for (int i = 1; i < pipes.Count; i++)
                {
                    LinkLiftPipes(curPipe, pipes[i]);
                    curPipe = pipes[i];
                }
            }
        }


        public void UnlinkLiftintgPipes(IEnumerable<AcadLiftingPost> liftPipes = null)
        {
            // With null, a fresh set is loaded through a new net.
            if (liftPipes == null)
                liftPipes = GetLiftingPipes();
            foreach (AcadLiftingPost lift in liftPipes)
            {
                lift.DisconnectLinks();
            }
        }

        public int PostId
        {
            get { return _postId; }
            set { _postId = value; }
        }

        public List<AcadLiftingPost> GetLiftingPipes()
        {
            var net = AcadNet.NewNet();
            return GetLiftingPipes(net);
        }

        public List<AcadLiftingPost> GetLiftingPipes(string liftName, IEnumerable<AcadLiftingPost> liftPipes = null)
        {
            if (liftPipes == null)
                liftPipes = GetLiftingPipes();
            var resLst = new List<AcadLiftingPost>();
            foreach (var pipe in liftPipes)
            {
                // Names are compared with exact, case-sensitive string equality.
                if (pipe.DescriptionName != liftName)
                    continue;
                resLst.Add(pipe);
            }
            // The sorter fixes the order in which LinkLiftingPipes chains the posts.
            resLst.Sort(new AcadLiftingPostFloorSorter());
            return resLst;
        }

        public IEnumerable<string> GetLiftingPipeNames(IEnumerable<AcadLiftingPost> liftPipes)
        {
            var resColl = new List<string>();
            foreach (var pipe in liftPipes)
            {
                if (string.IsNullOrEmpty(pipe.DescriptionName))
                    continue;
                // Duplicates are dropped and the order in which names first appear is kept.
                if (resColl.Contains(pipe.DescriptionName))
                    continue;
                resColl.Add(pipe.DescriptionName);
            }
            return resColl;
        }


        private void LinkLiftPipes(AcadLiftingPost lowPipe, AcadLiftingPost upPipe)
        {
            // Only strictly rising floors are linked; two posts on the same floor are left
            // unjoined, but the chain goes on from the upper one.
            if (lowPipe.FloorNumberD >= upPipe.FloorNumberD)
                return;
            var lowUp = lowPipe.GetUpLink();
            var upDown = upPipe.GetDownLink();
            if (lowUp == null || upDown == null)
                return;
            // Each link records the other link's id, and both are saved.
            lowUp.OutRef.AcId = upDown.AcId;
            upDown.InRef.AcId = lowUp.AcId;
            lowUp.Save();
            upDown.Save();
        }

        public List<AcadLiftingPost> GetLiftingPipes(AcadNet net)
        {
            List<AcadLiftingPost> lifts = new List<AcadLiftingPost>();
            // The bank is reloaded before every read of the collection.
            ToolwareModule.AcadServices.Bank.loadBank();
            GlobalId[] ids = ToolwareModule.AcadServices.Bank.getBankColl(PostId);
            foreach (GlobalId item in ids)
            {
                // Any item that does not open as an AcadLiftingPost is skipped.
                AcadLiftingPost liftPipe = net.OpenObject(item) as AcadLiftingPost;
                if (liftPipe != null)
                    lifts.Add(liftPipe);
            }
            return lifts;
        }
    }
}
