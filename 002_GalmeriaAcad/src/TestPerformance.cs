/*
 * Timing helpers that load one selected object 5000 times and report the elapsed time in a message
 * box. TestOpenObject opens the object through AcadNode.Open. TestDirectGetData reads it from the
 * wrapper's data worker and builds the object by reflection in LoadObject.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace Galmeria.Acad
{
	public class TestPerformance : Galmeria.ModuleBase.CwComponent
	{
		#region CwComponent
		public override int initialize()
		{
			return 1;
		}
		#endregion

		public void TestOpenObject()
		{
			GlobalId id = ToolwareModule.AcadServices.Selection.selectWo(string.Empty);
			// Nothing is timed if the selection returns a null id.
			if (id.IsNull)
				return;

			DateTime start = DateTime.UtcNow;

			for (int i = 0; i < NumOpens; ++i)
			{
				// Each pass gets a new net of its own.
				AcadNode.Open(id, AcadNet.NewNet());
			}

			DateTime end = DateTime.UtcNow;
			TimeSpan span = end - start;
			GalvaRio.Utils.MessageBox.Show("Test complited for " + span.ToString());
		}

		public void TestDirectGetData()
		{
			GlobalId id = ToolwareModule.AcadServices.Selection.selectWo(string.Empty);
			if (id.IsNull)
				return;

			DateTime start = DateTime.Now;

			for (int i = 0; i < 5000; ++i)
			{
				// Each pass creates, opens and closes its own wrapper, so wrapper setup is part of
				// the measured time.
				using (IWsWoWrapper wsWo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
				{
					wsWo.workWith(id);
					wsWo.Open();
					IDoWorker doo = wsWo.DoDrive;
					LoadObject(doo);
					wsWo.Close();
				}
			}

			DateTime end = DateTime.Now;
			TimeSpan span = end - start;
			GalvaRio.Utils.MessageBox.Show("Test complited for " + span.ToString());
		}

		/// <summary>
		/// Creates an instance of the type registered for the worker's type name and copies each
		/// mapped field into its matching property. Child properties are then filled by recursing
		/// once per child worker.
		/// </summary>
		private object LoadObject(IDoWorker _do)
		{

			string typeName = _do.TypeName;

			UgoTypeInfo typeInfo = ToolwareModule.UgoDataBank.GetUgoTypeByName(typeName);
			int len = typeInfo.attrs.Length;
			Type tp = typeInfo.type;

			object obj = tp.Assembly.CreateInstance(tp.FullName);
			for (int i = 0; i < len; ++i)
			{
				PropertyInfo propInfo = typeInfo.props[i];
				object val = _do[typeInfo.fields[i]];

				// Enum values are parsed from their text. If parsing fails, for example on an
				// unknown name or a null value, the enum's first declared name is used.
				if (propInfo.PropertyType.IsEnum)
					try
					{
						val = Enum.Parse(propInfo.PropertyType, val.ToString());
					}
					catch (Exception)
					{
						val = Enum.Parse(propInfo.PropertyType, Enum.GetNames(propInfo.PropertyType)[0]);
					}

				propInfo.SetValue(obj, val, null);

			}

			len = typeInfo.children.Length;
			for (int i = 0; i < len; ++i)
			{
				PropertyInfo propInfo = typeInfo.child_props[i];
				UgoPropertyAttribute mpa = typeInfo.child_attrs[i];
				Type childtype = typeInfo.children[i].type;

				// Collection children are appended to the list already exposed by the new object's
				// property, and a null child worker at an index is skipped.
				if (mpa.PrpType == PropertyType.Collection)
				{
					System.Collections.IList list = propInfo.GetValue(obj, null) as System.Collections.IList;

					int count = _do.getDataLength(propInfo.Name);
					for (int j = 0; j < count; ++j)
					{
						IDoWorker childdo = _do.getDoDrive(propInfo.Name, j);
						object childobj = null;
						if (childdo != null)
						{
							childobj = LoadObject(childdo);
							list.Add(childobj);
						}
					}

				}
				else
				{
					// A single child is read from index 0, and the property is set to null when no
					// worker exists for it.
					object childobj = null;
					IDoWorker childdo = _do.getDoDrive(propInfo.Name, 0);
					if (childdo != null)
						childobj = LoadObject(childdo);
					propInfo.SetValue(obj, childobj, null);
				}
			}
			return obj;
		}

		private int NumOpens { get { return 5000; } }
	}
}
