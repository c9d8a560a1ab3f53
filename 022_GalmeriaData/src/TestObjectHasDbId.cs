/*
 * A unit test that checks that the CLR type of every data type the database reports has a public
 * DbId property. Each missing property is reported as an error, the number of passing types is
 * reported as info, and the test fails if any type lacked the property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.UnitTest;

namespace Galmeria.Data
{
	/// <summary>
	/// Проверка наличия поля DbId у всех объектов
	/// </summary>
	class TestObjectHasDbId	
	{
		private const string ErrorMessage = "Проверка наличия DbId не прошла";

		[CwTest]
		public void CheckDbIdExist()
		{
			int countDbId = 0;
			List<IDataType> dataTypesList = AddIn.DataBase.GetAllDataTypes();
			bool flagStatus = true;

			foreach (IDataType dataType in dataTypesList)
			{
				Type type = dataType.Type;
				if (type.GetProperty("DbId") == null)
				{
					Assert.Message(new TestMessage(@"Нет DbId у " + dataType.Name, TestMessageType.Error));
					flagStatus = false;
					continue;
				}
				countDbId++;
			}

			Assert.Message(new TestMessage(string.Format("Число корректных полей: {0}", countDbId), TestMessageType.InfoExt));
			Assert.False(flagStatus == false, ErrorMessage);
		}
	}
}
