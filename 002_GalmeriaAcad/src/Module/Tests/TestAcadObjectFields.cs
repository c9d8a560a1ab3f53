/*
 * Scans every non-interface type in the loaded assemblies that implements INode and reports
 * declared reference-type fields and auto-properties that are not AcadObjectRef references,
 * generic collections of them, strings or ClearableBase caches. The test method walks all
 * assemblies and calls the private helper once per matching type. The helper gathers members by
 * reflection, writes warnings naming the assembly, the type and each member, and returns whether
 * any were found along with their count. The test then reports totals and fails if any type had
 * such a member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Common.Nets;
using Galmeria.Kit;
using Galmeria.Studio.UnitTest;
using Galmeria.Utils.NetLib;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Galmeria.Acad.Module.Tests
{
    /// <summary>
    /// Класс тестов полей наследников INode
    /// </summary>
    [CwTestClass]
    public class TestAcadObjectFields
    {
        /// <summary>
        /// Returns true exactly when fieldsCount ends above zero, because both are set together for
        /// each reported member.
        /// </summary>
        private bool CheckFields(Type type, out int fieldsCount)
        {
            fieldsCount = 0;
            // DeclaredOnly limits the scan to this type's own members; inherited ones are checked
            // when their declaring type is visited. Compiler-generated backing fields are excluded
            // here, so auto-properties are reported once, through the property query below.
            IEnumerable<FieldInfo> fields =
                from f in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                where ((f.FieldType.IsClass &&
                //не является ссылкой на объект автокада
                (!typeof(AcadObjectRef).IsAssignableFrom(f.FieldType)) &&
                //не является коллекцией ссылок на объекты автокада
                (!f.FieldType.IsGenericType || !typeof(ICollection<AcadObjectRef>).IsAssignableFrom(f.FieldType)) &&
                //не является примитивным типом
                (!f.FieldType.IsPrimitive) &&
                //не является строкой
                (f.FieldType != typeof(string)) &&
                //не является сгенерированным компилятором
                (!f.IsDefined(typeof(CompilerGeneratedAttribute), true)) &&
                //не является кешем
                (!typeof(ClearableBase).IsAssignableFrom(f.FieldType))))
                select f;

            // Only auto-properties count: the getter, or the setter when there is no getter, must
            // carry CompilerGeneratedAttribute. Members marked with UgoPropertyAttribute are
            // exempt.
            IEnumerable<PropertyInfo> properties =
                from f in type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                where ((!f.IsDefined(typeof(UgoPropertyAttribute), true)) &&
                //не является ссылкой на объект автокада
                (f.PropertyType.IsClass &&
                (!typeof(AcadObjectRef).IsAssignableFrom(f.PropertyType)) &&
                //не является коллекцией ссылок на объекты автокада
                (!f.PropertyType.IsGenericType || !typeof(ICollection<AcadObjectRef>).IsAssignableFrom(f.PropertyType)) &&
                //не является примитивным типом
                (!f.PropertyType.IsPrimitive) &&
                //не является строкой
                (f.PropertyType != typeof(string)) &&
                //является автоматическим свойством
                ((f.GetGetMethod(true) ?? f.GetSetMethod(true)).IsDefined(typeof(CompilerGeneratedAttribute), true)) &&
                //не является кешем
                (!typeof(ClearableBase).IsAssignableFrom(f.PropertyType))))
                select f;

            // Event names are used below to skip any field or property that shares an event's
            // name.
            IEnumerable<string> event_Fields =
                from e in type.GetEvents(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).ToList()
                select e.Name;

            bool isError = false;

            //список из полей и свойств выбранного класса
            List<MemberInfo> allClassFields = new List<MemberInfo>();
            allClassFields.AddRange(fields);
            allClassFields.AddRange(properties);

            foreach (MemberInfo field in allClassFields)

                if (!event_Fields.Contains(field.Name))
                    //если не является событием
                {
                    // The assembly and type header is written only before the first reported
                    // member, because isError is still false at that point.
                    if (!isError)
                        Assert.Message(new TestMessage(string.Format("Сборка: \"{0}\" Тип: \"{1}\"",
                                    type.Assembly.GetName().Name,
                                    type), TestMessageType.Warning));
                    Assert.Message(new TestMessage(string.Format("Поле: \"{0}\"", field.Name),
                        TestMessageType.Warning));

                    //для отчета об ошибке
                    isError = true;
                    // For example, two offending fields and one offending property give
                    // fieldsCount 3 and a summary of "Число полей(3)".
                    fieldsCount++;
                }
            if (isError)
                Assert.Message(new TestMessage(string.Format("Число полей({0})", fieldsCount),
                        TestMessageType.Warning));
            

            return isError;
        }

        [CwTest]
        public void CheckFields()
        {
            //переменные для отчета об ошибках
            bool isError = false ;
            int sumOfFieldWithErrors = 0;
            int couuntTypesWithFields = 0;
            //кол-во типов проверенных на наличие полей других типов
            int typesCount = 0;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type type in assembly.GetTypes())
                    if ((!type.IsInterface) && (typeof(INode).IsAssignableFrom(type)))
                    {
                        int fieldsCount;
                        // The ternary keeps isError true once it is set, so a later clean type
                        // cannot clear an earlier failure.
                        isError = CheckFields(type, out fieldsCount) ? true : isError;
                        //переменные для отчета об ошибках
                        sumOfFieldWithErrors += fieldsCount;
                        // Counts types with at least one reported member. The report below uses
                        // this count as the numerator over typesCount, for example "(3/40)".
                        if (fieldsCount > 0)
                            couuntTypesWithFields++;
                        typesCount++;

                    }
            Assert.Message(new TestMessage(string.Format("Общее число типов с полями ({0}/{1})",
                        couuntTypesWithFields, typesCount),
                        TestMessageType.InfoExt));

            Assert.Message(new TestMessage(string.Format("Общее число полей ({0})", sumOfFieldWithErrors),
                        TestMessageType.InfoExt));

            // The test fails if any INode type reported a member, even though each offending
            // member was logged only as a warning.
            Assert.False(isError, "Проверка наличия полей у наследников \"Common.Nets.INode\"  не прошла");
        }
    }
}
