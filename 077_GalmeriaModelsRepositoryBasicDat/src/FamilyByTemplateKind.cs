/*
 * Flags enum in which WithoutTemplate is zero, meaning no template bit is set.
 */
namespace Galmeria.ModelsRepository.BasicData;

[Flags]
public enum FamilyByTemplateKind
{
    WithoutTemplate = 0,

    ByViewTemplate = 1,

    ByLeaderTemplate = 2,
}
