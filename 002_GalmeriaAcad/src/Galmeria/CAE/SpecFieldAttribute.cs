using System.Data.Common;
using Galmeria.CAE.Properties;
using Galmeria.Kit;
using Galmeria.Platform;
using Galmeria.Platform.DBLib;
using Galmeria.Platform.Drawing;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.DataBase;
using Galmeria.Studio.DataBase.Model;
using Galmeria.Studio.DataBase.Sql;
using Galmeria.Studio.Provider;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE
{
    /// <summary>
    /// Marker attribute with no members of its own.
    /// </summary>
    public class SpecFieldAttribute : ItemAttribute
    {
        public SpecFieldAttribute()
        {
        }
    }
}
