/*
 * Declares one check run against a file given by name.
 */
using System.Windows;
using Galmeria.Kit;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public interface IVersionNameManager
    {
        void CheckRegisteredData(string fileName);
    }
}
