/*
 * Minimal forward-only enumerator: MoveNext advances, Current reads the element there.
 */
namespace Galmeria.Collections.Interfaces;

interface IStrongEnumerator<out T>
{
    bool MoveNext();

    T Current { get; }
}
