/*
 * Holds a leader's type and its global position parameters, stored as given with no validation.
 */
namespace Galmeria.ModelsRepository.BasicData
{
    public sealed class LeaderParameters
    {
        public LeaderParameters(LeaderPositionParameters globalPositionParameters, LeaderType leaderType)
        {
            Type = leaderType;
            GlobalPositionParameters = globalPositionParameters;
        }

        public LeaderPositionParameters GlobalPositionParameters { get; }

        public LeaderType Type { get; }
    }
}
