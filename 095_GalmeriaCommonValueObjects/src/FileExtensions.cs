using Galmeria.DataEnum;

namespace Galmeria.CommonValueObjects;

/// <summary>
/// The kinds of file a <see cref="FilePath"/> may point to; stored by the ids of their DataEnumConstantName.
/// </summary>
public enum FileExtensions
{
    [DataEnumConstantName(0)]
    Any
}
