/*
 * Grip modes are single-bit constants, 0x01 and 0x02.
 */
namespace Galmeria.ModelsRepository.BasicData;

public enum GripMode
{
    Translation = 0x01,
    ServerSideGrip = 0x02,
}
