using System.Reflection;
using Galmeria.Data;

namespace Galmeria.SCS
{
    /// <summary>
    /// A project's SCS database: a database of this assembly's cabling catalogue.
    /// </summary>
    public class ScsDataBase : DataBaseDocument
    {
        protected override Assembly DataBaseAssembly
        {
            get { return typeof(ScsDataBase).Assembly; }
        }
    }
}
