/*
 * Opens property editors for CAD objects, either picked by the user or given by id. Ids are opened
 * into AcadObject instances and their dynamic structures refreshed; several objects go to a shared
 * multi-object form, a single one to a dispatcher. The dispatcher picks a custom grid, a structure
 * composer, a tree page or a plain property form from the interfaces the object implements.
 * RedundantFilter is handed to the structure composer and the tree form.
 */
using System.Collections.Generic;
using System.Text;

using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Platform;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using System.Windows.Forms;
using System;

namespace Galmeria.CAE
{
	public class PropertyGrid : CwComponent
	{

		public void ShowPropertyGrid(GlobalId[] ids)
		{
			AcadNet app = AcadNet.NewNet();

			if (ids.Length <= 0)
				return;

			List<object> objList = new List<object>();

			for (int i = 0; i < ids.Length; i++)
			{
				// Ids that open to null are dropped, so the count check below can still end with
				// nothing shown.
				AcadObject obj = app.OpenObject(ids[i]);
				if (obj != null)
					objList.Add(obj);
			}

			foreach (AcadObject obj in objList)
			{
				// Structures are refreshed for every opened object before either form is chosen,
				// including when several are selected.
				IDynamicStructure dynObj = obj as IDynamicStructure;

				if (dynObj != null)
					dynObj.UpdateStructure();
			}

			if (objList.Count == 0)
				return;

			// Two or more objects go to the multi-object form; exactly one goes to the type-based
			// dispatcher.
			if (objList.Count > 1)
				ShowPropertyGridMultyObj(objList.ToArray());
			else
				ShowPropertyGrid(objList[0]);
		}

		public void ShowPropertyGrid(object obj)
		{
			// The order of checks decides the editor: a custom grid is used only if the object is
			// also an AcadObject, then structure composition, then the generic AcadObject page;
			// any other object is ignored.
			if (obj is ICustomPropertyGrid)
			{
				AcadObject acadObj = obj as AcadObject;
				if (acadObj != null)
				{
					(obj as ICustomPropertyGrid).Show(acadObj);
					// Saved and marked as changed after the custom grid returns, whatever the user
					// did in it.
					acadObj.Save();
					acadObj.OnObjectStructChanged();
					return;
				}
			}

			if (obj is IStructureCompose)
			{
				ShowPropGridStructureObj(obj as IStructureCompose);
				return;
			}

			if (obj is AcadObject)
			{
				ShowPropGridAcadObject(obj as AcadObject);
				return;
			}
		}

		public void ShowPropertyGridMultyObj(object[] objs)
		{
			UppFormMulti form = new UppFormMulti();
			foreach (object obj in objs)
			{

				ItemTypeBuilder.GetItemType(obj.GetType(), null);
			}

			form.SelectObjects<ObjectTypeDescriptor>(objs,
				delegate(Type type) { return UgoTypes.GetTypeText(type); },
				delegate(object obj) { AcadObject item = obj as AcadObject; return item == null ? obj.ToString() : item.TitleName; },
				delegate(object obj) { AcadObject item = obj as AcadObject; return item == null ? null : item.Image; });

			// Objects are saved only when the dialog returns true, and entries that are not
			// AcadObject are skipped.
			if (form.ShowDialog() == true)
			{
				foreach (object obj in objs)
				{
					AcadObject item = obj as AcadObject;
					if (item != null)
						item.Save();
				}
			}

		}

		public void ShowMultySelectObject()
		{
			GlobalId[] selectGlobalIds = AcadServices.Selection.selectWoSet("\nУкажите набор объектов");
			if (selectGlobalIds.Length == 0)
				return;
			ShowPropertyGrid(selectGlobalIds);
		}

		public void ShowSingleSelectObject()
		{
			GlobalId selectGlobalId = AcadServices.Selection.selectWo("\nУкажите объект");

			if (selectGlobalId.IsNull)
				return;

			GlobalId[] ids = new GlobalId[] { selectGlobalId };
			ShowPropertyGrid(ids);
		}

		public void ShowPropGridStructureObj(IStructureCompose obj)
		{
			AcadObject acadObj = obj as AcadObject;
			if (acadObj == null)
				return;

			// Saved and marked as changed after the composer closes, without checking any outcome.
			CaeModule.StructureComposeService.ShowStructureComposer(acadObj, RedundantFilter);
			acadObj.Save();
			acadObj.OnObjectStructChanged();
		}

		public void ShowPropGridAcadObject(AcadObject obj)
		{
			if (obj == null)
				return;

			ICustomPropetyPage pVbaPropPageForm = obj as ICustomPropetyPage;
			IRefreshableObject refreshableObject = obj as IRefreshableObject;

			// The try/finally pairs BeforShowPropPage with AfterShowPropPage even if a form
			// throws.
			try
			{
				if (pVbaPropPageForm != null)
					pVbaPropPageForm.BeforShowPropPage();
				if (pVbaPropPageForm != null && pVbaPropPageForm.IsOwnPropertyPage())
				{
					pVbaPropPageForm.ShowProprtyPage();
				}

				//Если штуковинка имеет структуру отображаем структурную форму.
				//Если структура отсутствует, отображаем Item fдорму
				else if (obj.ContentList.Count > 0)
				{
					using (TreePropertyPageForm form = new TreePropertyPageForm())
					{
						form.SetFilter(RedundantFilter);
						form.SetRoot(obj);

                        // BeginEdit and EndEdit bracket the dialog on both OK and cancel, while
                        // Refresh runs only after an OK save.
                        if (refreshableObject != null) 
                            refreshableObject.BeginEdit();
						if (form.ShowDialog() == DialogResult.OK)
						{
							obj.Save();
							obj.OnObjectStructChanged();
							if (refreshableObject != null)
								refreshableObject.Refresh();
						}

						if (refreshableObject != null)
							refreshableObject.EndEdit();
					}
				}
				else
				{
					UppForm form = new UppForm();

					// The type's display text is appended in quotes, so a form titled T becomes T
					// 'TypeText'.
					StringBuilder sb = new StringBuilder(form.Text);
					sb.Append(" '");
					sb.Append(UgoTypes.GetTypeText(obj.GetType()));
					sb.Append('\'');
					form.Text = sb.ToString();

					form.SelectObject(obj);

					if (refreshableObject != null)
						refreshableObject.BeginEdit();
					if (form.ShowDialog() == true)
					{
						obj.Save();
						obj.OnObjectStructChanged();
						if (refreshableObject != null)
							refreshableObject.Refresh();
					}

					if (refreshableObject != null)
						refreshableObject.EndEdit();
				}
			}
			finally
			{
				if (pVbaPropPageForm != null)
					pVbaPropPageForm.AfterShowPropPage();
			}
		}

		[NotCheckedFieldOrPropCwComponent]
		public Predicate<IItem> RedundantFilter { get; set; }
	}
}
