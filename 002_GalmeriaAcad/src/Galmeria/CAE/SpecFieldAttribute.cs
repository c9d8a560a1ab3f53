/*
 * Attribute type that adds no data or behaviour beyond ItemAttribute; only its type tells it
 * apart.
 */
using System.Data.Common;
using Galmeria.Kit;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.DataBase;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE
{
    public class SpecFieldAttribute : ItemAttribute
    {
        public SpecFieldAttribute()
        {
        }
    }
}
