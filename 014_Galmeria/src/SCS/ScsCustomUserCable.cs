/*
 * A small record of a user-defined cable connection, registered as item type 2090, holding master
 * and output ids plus cable and application types.
 */
namespace Galmeria.SCS
{
    using System;
    using Acad;
    using Studio;

    [UgoType(2090, Version = version, IsDo = true)]
    public class ScsCustomUserCable
    {
        public const int version = 0;

        [UgoProperty]
        public GlobalId MasterId { get; set; }

        [UgoProperty]
        public GlobalId OutId { get; set; }

        private CableTypeEnum _connectionType;

        [UgoProperty]
        public CableTypeEnum ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; }
        }

        [UgoProperty]
        public ApplicationTypeEnum AppType { get; set; }
        /// <summary>
        /// Unlike the other properties, SegId has no UgoProperty attribute.
        /// </summary>
        public GlobalId SegId { get; set; }
    }
}
