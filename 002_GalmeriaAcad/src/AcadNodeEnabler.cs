/*
 * Internal AcadNode subclass that adds nothing and only calls the base constructor.
 */
namespace Galmeria.Acad
{
    internal class AcadNodeEnabler : AcadNode
    {
        public AcadNodeEnabler()
        {
        
        }
    }
}
