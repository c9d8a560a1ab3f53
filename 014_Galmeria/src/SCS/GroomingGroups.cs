/*
 * Maps grooming group names to cable group values: each named constant goes to the group of the
 * number after GR in its name, from G_1 to G_16.
 */
namespace Galmeria.SCS {
    public static class GroomingGroups {
        /// <summary>
        /// The string values, not the constant names, are what GetPueCableGroup matches.
        /// </summary>
        public const string PW_WR_16_GR1 = "PW_WR_16";
        public const string PW_WR_GR2 = "PW_WR";
        public const string PW_WR_MS_16_GR3 = "PW_WR_MS_16";
        public const string PW_WR_MS_GR4 = "PW_WR_MS";
        public const string PW_WR_RS_16_GR5 = "PW_WR_RS_16";
        public const string PW_WR_RS_GR6 = "PW_WR_RS";
        public const string PW_LT_16_GR7 = "PW_LT_16";
        public const string PW_LT_GR8 = "PW_LT";
        public const string PW_LT_AL_16_GR9 = "PW_LT_AL_16";
        public const string PW_LT_AL_GR10 = "PW_LT_AL";
        public const string PW_LT_RP_16_GR11 = "PW_LT_RP_16";
        public const string PW_LT_RP_GR12 = "PW_LT_RP";
        public const string CN_MORE_42_GR13 = "CN_MORE_42";
        public const string CN_LOW_GR14 = "CN_LOW";
        public const string CN_SPARCKLE_GR15 = "CN_SPARCKLE";
        public const string GR16 = "UNKNOWN";

        /// <summary>
        /// Matching is exact and case-sensitive, so a name that differs only in letter case is not
        /// recognised.
        /// </summary>
        public static PueCableGroupEnum GetPueCableGroup(string groupName) {
            switch(groupName) {
                case PW_WR_16_GR1: return PueCableGroupEnum.G_1;
                case PW_WR_GR2: return PueCableGroupEnum.G_2;
                case PW_WR_MS_16_GR3: return PueCableGroupEnum.G_3;
                case PW_WR_MS_GR4: return PueCableGroupEnum.G_4;
                case PW_WR_RS_16_GR5: return PueCableGroupEnum.G_5;
                case PW_WR_RS_GR6: return PueCableGroupEnum.G_6;


                case PW_LT_16_GR7: return PueCableGroupEnum.G_7;
                case PW_LT_GR8: return PueCableGroupEnum.G_8;
                case PW_LT_AL_16_GR9: return PueCableGroupEnum.G_9;
                case PW_LT_AL_GR10: return PueCableGroupEnum.G_10;
                case PW_LT_RP_16_GR11: return PueCableGroupEnum.G_11;
                case PW_LT_RP_GR12: return PueCableGroupEnum.G_12;


                case CN_MORE_42_GR13: return PueCableGroupEnum.G_13;
                case CN_LOW_GR14: return PueCableGroupEnum.G_14;
                case CN_SPARCKLE_GR15: return PueCableGroupEnum.G_15;
                case GR16: return PueCableGroupEnum.G_16;

                // GR16 and any unknown name, including null, give G_16.
                default: return PueCableGroupEnum.G_16;
            }
        }

    }
}
