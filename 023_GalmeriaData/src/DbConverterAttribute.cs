/*
 * Class attribute, inherited and allowed many times, that names a converter type which must
 * implement IDbConverter. The type check runs in the constructor, so a wrong type throws when the
 * attribute is created. DbConverter creates the converter instance only when first asked for it
 * and returns the same instance after that.
 */
using System;

namespace Galmeria.Data
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class DbConverterAttribute : Attribute
    {
        Type _converterType;

        public DbConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        public Type ConverterType
        {
            get { return _converterType; }
            // Throws for any type that does not implement IDbConverter. A null argument also
            // throws, because IsAssignableFrom returns false for null.
            private set
            {
                if (typeof(IDbConverter).IsAssignableFrom(value))
                    _converterType = value;
                else
                    throw new Exception("ConverterType must be IDbConverter");
            }
        }

        /// <summary>
        /// PriorityLevel starts at 0 and is only stored here.
        /// </summary>
        int _priorityLevel;

        public int PriorityLevel
        {
            get { return _priorityLevel; }
            set { _priorityLevel = value; }
        }

        IDbConverter _dbConverter;

        public IDbConverter DbConverter
        {
            get
            {
                if (_converterType == null)
                    return null;
                // The instance is created once, through the type's parameterless constructor, and
                // cached. If that constructor is missing, Activator throws.
                if (_dbConverter == null)
                    _dbConverter = Activator.CreateInstance(_converterType) as IDbConverter;
                return _dbConverter;
            }
        }
    }
}
