/*
 * Sealed command for the symbol-list report; its Execute override has no statements, so running it
 * has no effect.
 */
using Galmeria.Acad;
using Galmeria.Studio.Core;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Solution;

namespace Galmeria.CAE.Report.UgoList
{
    /// <summary>
    /// Сборка условного обозначения.
    /// </summary>
    public sealed class UgoListCommand : CommandBase
    {
        public override void Execute()
        {

        }
    }
}
