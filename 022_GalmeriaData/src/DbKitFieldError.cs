/*
 * A field error that records only the reflected property it concerns.
 */
using System.Reflection;

namespace Galmeria.Data
{
    public class DbKitFieldError
    {
        public PropertyInfo Property { get; set; }
    }
}
