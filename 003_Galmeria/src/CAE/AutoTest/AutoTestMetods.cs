/*
 * Declares a delegate type that takes a project and returns its test result.
 */
using Galmeria.Studio.Solution;
using Galmeria.AutoTest;

namespace Galmeria.CAE.AutoTest
{
    public delegate ProjectTestResults TestProjectPredicate(IProject project);
}
