/*
 * Maps ElPhaseEnum values to shared ElPhase instances that pair a display name with the value, to
 * a phase count, and to an SCS thread label. GetPhase and GetPhaseCount throw on any value they do
 * not list. ThreadTypeConverter has no case for ABC, so ABC and any unlisted value map to label A.
 */
using System;

namespace Galmeria.Electrica
{
    public class ElPhase
    {
        /// <summary>
        /// GetPhase hands out these same static instances, so callers share them; the fields are
        /// public and not readonly.
        /// </summary>
        public static ElPhase  phaseABC = new ElPhase ("ABC", ElPhaseEnum.ABC);
        public static ElPhase  phaseA = new ElPhase("A", ElPhaseEnum.A);
        public static ElPhase  phaseB = new ElPhase("B", ElPhaseEnum.B);
        public static ElPhase  phaseC = new ElPhase("C", ElPhaseEnum.C);
        /// <summary>
        /// This instance carries the P value, so its Phase field and GetPhaseCount treat it as
        /// phase P.
        /// </summary>
        public static ElPhase phaseP = new ElPhase("P", ElPhaseEnum.P);

        public ElPhaseEnum Phase;
        /// <summary>
        /// The "ABC" initializer is replaced in every instance because the only constructor assigns
        /// Name.
        /// </summary>
        public string Name = "ABC";
       
        public ElPhase(string pName, ElPhaseEnum pId)
        {
            Name = pName;
            Phase = pId;
        }

        public override string ToString()
        {
            return Name;
        }

        public static ElPhase GetPhase(ElPhaseEnum phase)
        {
            switch (phase)
            {
                case ElPhaseEnum.ABC:
                    return phaseABC;
                case ElPhaseEnum.A:
                    return phaseA;
                case ElPhaseEnum.B:
                    return phaseB;
                case ElPhaseEnum.C:
                    return phaseC;
                case ElPhaseEnum.P:
                    return phaseP;
                default:
                    throw new Exception("Unknown ElPhaseEnum value");
            }
        }

        /// <summary>
        /// ABC counts as THREE; A, B, C and P each count as ONE.
        /// </summary>
        public static PhaseCountEnum GetPhaseCount(ElPhaseEnum phase)
        {
            switch (phase)
            {
                case ElPhaseEnum.ABC:
                    return PhaseCountEnum.THREE;
                case ElPhaseEnum.A:
                    return PhaseCountEnum.ONE;
                case ElPhaseEnum.B:
                    return PhaseCountEnum.ONE;
                case ElPhaseEnum.C:
                    return PhaseCountEnum.ONE;
                case ElPhaseEnum.P:
                    return PhaseCountEnum.ONE;
                default:
                    throw new Exception("Unknown ElPhaseEnum value");
            }
        }
    }
    public class ThreadTypeConverter
    {
        public static Galmeria.SCS.ThreadLabel GetThreadType(ElPhaseEnum phase)
        {
            switch (phase)
            {
                case ElPhaseEnum.A:
                    return Galmeria.SCS.ThreadLabel.A;
                case ElPhaseEnum.B:
                    return Galmeria.SCS.ThreadLabel.B;
                case ElPhaseEnum.C:
                    return Galmeria.SCS.ThreadLabel.C;
                case ElPhaseEnum.P:
                    return Galmeria.SCS.ThreadLabel.P;
                default:
                    // ABC falls here as well, so a three-phase value yields thread label A.
                    return Galmeria.SCS.ThreadLabel.A;
            }
        }
    }
}
