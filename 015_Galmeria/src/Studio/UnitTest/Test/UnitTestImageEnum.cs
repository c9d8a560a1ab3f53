using System;
using System.Collections.Generic;

namespace Studio.UnitTest.Test
{
    /// <summary>
    /// Denotes the enums, witch will be linked as images and displayed in TestForm
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class UnitTestImageEnum : Attribute
    {
        private Type EnumType { get; set; }

        /// <summary>
        /// Attribute constructors run only when the assembly's attributes are read through
        /// reflection. Until then enums stays empty for that assembly.
        /// </summary>
        public UnitTestImageEnum(Type type)
        {
            AddEmum(type);
            EnumType = type;
        }


        /// <summary>
        /// All types, witch will be linked as images and displayed in TestForm
        /// </summary>
        public static List<Type> enums = new List<Type>();


        /// <summary>
        /// Adds the specified type to the list
        /// </summary>
        /// <param name="type">Type.</param>
        internal static void AddEmum(Type type)
        {
            //если тип уже содержится в списке типов, то цикл типов пройден
            if (enums.Contains(type)) return;

            // A type already listed is skipped, so each enum appears once however many assemblies
            // name it.
            enums.Add(type);

            return;
        }
    }
}
