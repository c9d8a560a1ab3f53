/*
 * Holds two fixed RepositoryObjectId constants, each built from a parsed model GUID and a parsed
 * object GUID. Because they are static readonly, each is created once and shared by every reader.
 */
namespace Galmeria.ModelsRepository.DataProvider;

public static class FamiliesByTemplateIdsProvider
{
    public static readonly RepositoryObjectId FamilyByViewTemplateId = new(new ModelId(Guid.Parse("D6F99345-4AF8-4384-99C1-4B892D0846B1")),
                                                                            new ModelObjectId(Guid.Parse("20D90329-3A50-4423-A563-84BFA2317BE3")));

    public static readonly RepositoryObjectId FamilyByLeaderTemplateId = new(new ModelId(Guid.Parse("1DB6A79F-9105-49EA-A73F-066DDAEB95BA")),
                                                                              new ModelObjectId(Guid.Parse("2358C7B4-6F71-4E13-876B-F694DCC36ACB")));
}
