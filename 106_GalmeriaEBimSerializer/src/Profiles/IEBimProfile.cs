namespace Galmeria.EBimSerializer.Serialize.Profiles
{
    /// <summary>
    /// A profile of an imported curve-based element.
    /// </summary>
    public interface IEBimProfile
    {
    }
}
