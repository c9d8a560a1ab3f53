/*
 * Marks whether a clone pair's target was freshly cloned or translated.
 */
namespace Galmeria.ModelsRepository.Cloning
{
    public enum CloneObjectType
    {
        ClonedObject = 0,

        TranslatedObject = 1
    }
}
