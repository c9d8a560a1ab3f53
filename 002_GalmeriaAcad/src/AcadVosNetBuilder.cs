/*
 * Loads a net by creating a new AcadVosNetBuilderHelper for each call, handing it the current
 * Status and delegating the work to it. Both the one-argument and the two-argument loads work this
 * way. The overload that takes a paper id is not supported and throws.
 */
using System;
using Galmeria.Utils;
using Galmeria.Common.Nets;
using Galmeria.Kit;

namespace Galmeria.Acad
{
    public class AcadVosNetBuilder : AcadBaseNetBuilder
    {   
        /// <summary>
        /// Загрузка схемы
        /// </summary>
        /// <param name="net"></param>
        public void Load(AcadNet net)
        {
            // The helper receives Status at construction, so progress goes to whatever Status
            // holds at the moment of the call.
            AcadVosNetBuilderHelper helper = new AcadVosNetBuilderHelper(Status);
            helper.Load(net);
        }

        /// <summary>
        /// Загрузка сети
        /// </summary>
        /// <param name="net"></param>
        /// <param name="is3D"></param>
        public override void Load(AcadNet net, bool is3D)
        {
            AcadVosNetBuilderHelper helper = new AcadVosNetBuilderHelper(Status);
            helper.Load(net, is3D);
        }

        public override void Load(AcadNet net, bool is3D, int paperId)
        {
            // Callers must use one of the other overloads, because this one always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
