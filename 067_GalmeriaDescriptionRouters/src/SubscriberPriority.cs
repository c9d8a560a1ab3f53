/*
 * Three levels with values BelowNormal 0, Normal 1, AboveNormal 2.
 */
namespace Galmeria.DescriptionRouters;

public enum SubscriberPriority
{
    BelowNormal,
    
    Normal,
    
    AboveNormal,
}
