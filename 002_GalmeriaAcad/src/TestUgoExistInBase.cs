/*
 * A test that checks each name in _listUgo appears as a UgoName in the UGO base, asserting per
 * name; an empty list passes with no checks.
 */
using Galmeria.Studio.UnitTest;
using System.Collections.Generic;
using Galmeria.Studio;
using Galmeria.Studio.DataBase;

namespace Galmeria.Acad
{
	#region TestBox
	public class TestUgoExistInBase
	{
		protected List<string> _listUgo = new List<string>();

		[CwTest]
		public void CheckUgoExist()
		{
			Galmeria.Studio.UnitTest.Assert.IsNotNull(_listUgo, "Список основных УГО равен null");
			foreach (string ugo in _listUgo)
			{
				var isUgoExist=false;
				// The whole UGO list is scanned even after a match.
				foreach (var woUgoData in ToolwareModule.UgoBase.UgoList)
				{
					if(woUgoData.UgoName==ugo)
					{
						isUgoExist=true;
					}

				}
				Galmeria.Studio.UnitTest.Assert.True(isUgoExist,string.Format("УГО - {0} не найдено",ugo));
			}
		}
	}
	#endregion
}
