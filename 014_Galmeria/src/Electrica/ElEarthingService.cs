/*
 * Works out which earthing conductors a line carries. The object's earthing setting is first
 * resolved to a concrete mode, using the stored project mode when the object defers to it, and
 * that mode is then turned into thread labels. The two public methods differ only in whether the N
 * conductor is included for TN-S.
 */
using Galmeria.Electrica;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.SCS;
using System.Collections.Generic;


namespace Galmeria.Electrica
{
    public class ElEarthingService : CwComponent
    {
        
        #region Methods

        public List<ThreadLabel> GetThreadEarth(int phaseCount, EarthingObjectMode objMode, bool isConsumer)
        {
            return GetThreadEarth(phaseCount, objMode, isConsumer, true);
        }

        public List<ThreadLabel> GetThreadEarthWithoutN(int phaseCount, EarthingObjectMode objMode, bool isConsumer)
        {
            return GetThreadEarth(phaseCount, objMode, isConsumer, false);
        }

        /// <summary>
        /// With project mode TN_CS, consumers get TN_S and other objects get TN_C. For example, a
        /// consumer that needs N yields N then PE, while a non-consumer yields PEN. Object modes
        /// without a case keep the TN_S default.
        /// </summary>
        private List<ThreadLabel> GetThreadEarth(int phaseCount, EarthingObjectMode objMode, bool isConsumer, bool isNReq)
        {            
            List<ThreadLabel> labels = new List<ThreadLabel>();
            EarthingModeEnum earthingMode = EarthingModeEnum.TN_S;
            switch (objMode)
            {
                case EarthingObjectMode.PROJECT_MODE:
                    if (_projectMode == EarthingModeEnum.TN_CS)
                    {
                        if (isConsumer)
                        {
                            earthingMode = EarthingModeEnum.TN_S;
                        }
                        else
                        {
                            earthingMode = EarthingModeEnum.TN_C;
                        }
                    }
                    else
                    {
                        earthingMode = _projectMode;
                    }
                    break;
                case EarthingObjectMode.TN_C:
                    earthingMode = EarthingModeEnum.TN_C;
                    break;
                case EarthingObjectMode.TN_S:
                    earthingMode = EarthingModeEnum.TN_S;
                    break;
                case EarthingObjectMode.TT:
                    earthingMode = EarthingModeEnum.TT;
                    break;
                default:
                    break;
            }
            // TT adds N only below three phases, so a three-phase TT line returns an empty list;
            // phaseCount matters for no other mode. Any mode outside TN_C, TN_S and TT, such as a
            // project mode with no case here, throws.
            switch (earthingMode)
            {
                case EarthingModeEnum.TN_C:
                    labels.Add(ThreadLabel.PEN);
                    break;
                case EarthingModeEnum.TN_S:
                    if (isNReq)
                    {
                        labels.Add(ThreadLabel.N);
                    }
                    labels.Add(ThreadLabel.PE);
                    break;
                case EarthingModeEnum.TT:
                    if (phaseCount < 3)
                    {
                        labels.Add(ThreadLabel.N);
                    }
                    break;
                default:
                    throw new System.Exception("Unknown earth mode");
            }
            return labels;
        }

        public EarthingModeEnum ProjectModeEarth
        {
            get { return _projectMode; }
            set { _projectMode = value; }
        }

        #endregion

        /// <summary>
        /// Project-wide mode, consulted only for PROJECT_MODE objects; it stays TN_S until
        /// ProjectModeEarth is set.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private EarthingModeEnum _projectMode = EarthingModeEnum.TN_S;

    }
}
