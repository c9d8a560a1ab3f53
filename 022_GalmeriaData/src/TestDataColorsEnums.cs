/*
 * Unit test that walks every data type of the database and every public property marked with
 * DataFieldPrimitiveAttribute. Enum properties need a companion int property with a DbEnum suffix,
 * and CwColor properties one with a DbColor suffix. Each missing companion is reported as an
 * error, and the counts of found companions are reported as info. The test fails when any
 * companion is missing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Galmeria.Studio.UnitTest;

namespace Galmeria.Data
{
    class TestDataColorsEnums
    {
        #region Тесты

        [CwTest]
        public void CheckDataColorsEnums( )
        {
            int correctNumberOfColors = 0;
            int correctNumberOfEnums = 0;
            List<IDataType> dataTypeList = AddIn.DataBase.GetAllDataTypes();
            bool correctNumberOfFull = true;

            foreach (IDataType dataType in dataTypeList)
            {
                Type type = dataType.Type;
                PropertyInfo[] Properties = type.GetProperties();

                foreach (PropertyInfo property in Properties)
                {
                    bool hasPrimitiveAttribute = false;
                    // With inherit set to true, attributes declared on base definitions also
                    // count; the loop below only tests whether the array is non-empty.
                    object [] atributesDataFieldPrimitive = property.GetCustomAttributes(typeof(DataFieldPrimitiveAttribute), true); 
                    foreach (object atributeDataFieldPrimitive in atributesDataFieldPrimitive)
                    {
                        hasPrimitiveAttribute = true;
                        break;
                    }
                    if (!hasPrimitiveAttribute)
                        continue;

                    if (property.PropertyType.IsEnum)
                    {
                        // Matches only an int property, for example an enum property Status needs
                        // an int property StatusDbEnum.
                        PropertyInfo enumProp = type.GetProperty(property.Name + "DbEnum", typeof(int));
                        if (enumProp == null)
                        {
                            Assert.Message(new TestMessage(string.Format("{0} {1} - {2}", "Нет обертки для Enum у ", dataType.Name, property.Name), TestMessageType.Error));
                            correctNumberOfFull = false;
                        }
                        else
                        {
                            correctNumberOfEnums += 1;
                        }
                    }
                    if (property.PropertyType == typeof( Galmeria.Utils.CwColor ))
                    {
                        // Same rule for colors: a CwColor property Fill needs an int property
                        // FillDbColor.
                        PropertyInfo ColorProp = type.GetProperty(property.Name + "DbColor", typeof(int));
                        if (ColorProp == null)
                        {
                            Assert.Message(new TestMessage(string.Format("{0} {1} - {2}", "Нет обертки для Color у ", dataType.Name, property.Name), TestMessageType.Error));
                            correctNumberOfFull = false;
                        }
                        else
                        {
                            correctNumberOfColors += 1;
                        }
                    }
                    
                }
            }
            Assert.Message(new TestMessage(string.Format("{0}: {1}", "Число корректных полей [Color]", correctNumberOfColors), TestMessageType.InfoExt)); 
            Assert.Message(new TestMessage(string.Format("{0}: {1}", "Число корректных полей [Enum]", correctNumberOfEnums), TestMessageType.InfoExt)); 
            // Fails exactly when at least one companion property was missing.
            Assert.False(!correctNumberOfFull, "Проверка наличия оберток для Color и Enum у DataFieldPrimitives не прошла"); 
        }
        #endregion
    }
}
