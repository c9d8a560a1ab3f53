/*
 * Builds a consumer section object with four children (a feeder slave, a section slave, an
 * outgoing cable and an incoming cable) and hangs it under a master object. The safe entry point
 * switches the active drawing database to the master's paper database when its paperId is
 * positive, builds the section, restores the database in a finally block and then saves the
 * master. Every object is made through a lazily cached DoCreator service, and the section's
 * runtime type comes from the settable static ConsumerSectionType.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;

using Galmeria.SCS;
using Galmeria.SCS.DbObjects;

namespace Galmeria.Electrica
{
    public class CaeConsumerSectionCreator
    {
        /// <summary>
        /// Whatever type is set here must create an object castable to CaeConsumerSection;
        /// otherwise the cast gives null and setting TitleName throws NullReferenceException.
        /// </summary>
        public static Type ConsumerSectionType
        {
            get
            {
                return _consumerSectionType;
            }
            set
            {
                _consumerSectionType = value;
            }
        }

        public static void CreateConsumerSectionSafe(AcadObject masterObj)
        {
            try
            {
                // The finally block tests the same condition, so setDataBase and remDataBase stay
                // paired; a paperId of zero or less leaves the current database active.
                if (masterObj.AcId.paperId > 0)
                {
                    ToolwareModule.AcadServices.Database.setDataBase(masterObj.AcId.paperId);
                }
                CreateConsumerSection(masterObj);
            }
            finally
            {
                if (masterObj.AcId.paperId > 0)
                {
                    ToolwareModule.AcadServices.Database.remDataBase();
                }
            }
            // Save runs only when creation did not throw, and only after the previous database has
            // been restored.
            masterObj.Save();
        }

        public static CaeConsumerSection CreateConsumerSection(AcadObject masterObj)
        {
            var consumerSection = DoCreator.Create(ConsumerSectionType) as CaeConsumerSection;

            // A null master is allowed here: the section is still built and returned, just not
            // attached anywhere.
            if (masterObj != null)
            {
                masterObj.AddChild(consumerSection);
            }

            consumerSection.TitleName = "[IN] Питание";

            var fider = DoCreator.Create(typeof(ElFiderSlave)) as ElFiderSlave;
            consumerSection.AddChild(fider);

            var section = DoCreator.Create(typeof(ElSectionSlave)) as ElSectionSlave;
            consumerSection.AddChild(section);

            var wireOut = DoCreator.Create(typeof(ScsCableOut)) as ScsCableOut;
            consumerSection.AddChild(wireOut);

            var wireIn = DoCreator.Create(typeof(ScsCableSlave)) as ScsCableSlave;
            consumerSection.AddChild(wireIn);

            return consumerSection;
        }

        private static Type _consumerSectionType = typeof(CaeConsumerSection);

        private static DoCreatorService _doCreator;

        /// <summary>
        /// The first access copies ToolwareModule.DoCreator into the cache, and later changes to
        /// that property are not seen; while it is null, every access reads it again.
        /// </summary>
        public static DoCreatorService DoCreator
        {
            get
            {
                if (_doCreator == null)
                {
                    _doCreator = ToolwareModule.DoCreator;
                }
                return _doCreator;
            }
        }
    }
}
