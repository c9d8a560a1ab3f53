/*
 * Rebuilds a room explication report as a tree of child documents. Each building gets one child
 * document, saved next to the root document. A building in use gets further children, one per
 * floor contour. An unused building lists its rooms directly in a file named "Без контура". Every
 * room record gathered along the way also forms the root's own report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galmeria.CAE;
using Galmeria.CAE.Report.RoomExplication;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS
{
	public class RoomExplicationUpdateCommand : DocReportCommand<RoomExplication>
	{
		private string _docPath;
		private RoomExplication _rootDoc;

		public override bool Supported
		{
			get
			{
				// The base check must pass before the parent checks run.
				var isNotSupported = base.Supported;
				if (!isNotSupported)
					return false;

				if (this.GetDocumentObject().Document.Parent == null)
					return false;

				// Child documents made by this command have a RoomExplication parent, so the
				// command is offered only on the root.
				if (this.GetDocumentObject().Document.Parent is IItemObject &&
					 (this.GetDocumentObject().Document.Parent as IItemObject).Object is RoomExplication)
					return false;

				return true;
			}
		}

		public override void DoImpl()
		{
			if(this.DocumentObject.Document.Parent is IDocument)
				return;

			// The root's path supplies the folder and extension for every generated file.
			this._docPath = this.DocumentObject.Document.Path;
			this._rootDoc = base.DocumentObject;

			this.FillChildren();
			this._rootDoc.OnChange();
		}

		private void FillChildren()
		{
			IDocumentType type = CaeApplication.Studio.DocTypes[typeof(RoomExplication)];
			CloseAllDocument(this.DocumentObject.Document);

			this.CreateRoomExplication(type);
		}

		private void CreateRoomExplication(IDocumentType type)
		{
			this._rootDoc.Document.Children.Clear();
			// Collects records from every building and floor. GetRooms appends to this list so the
			// root report covers them all.
			List<RoomExplicationRecord> _allRooms  = new List<RoomExplicationRecord>();
			var buildings = ScsWireCommonModule.RoomNumeratorService.GetBuildings();
			foreach (var building in buildings)
			{
				var newDoc = this.CreateChild(type, this._rootDoc.Document);
				var roomEx = newDoc.Object as RoomExplication;
				if (roomEx != null)
				{
					string path;
					if (!building.IsUnused)
					{
						this.CreateFloorsExplications(type, building, newDoc, _allRooms);
						// For example, building index 2 with the root "Report.ext" gives "Здание
						// 2.ext" in the same folder.
						path = Path.GetDirectoryName(this._docPath) + "\\Здание " + building.BuildingIndex + Path.GetExtension(this._docPath);
					}
					else
					{
						// An unused building has rooms as direct children rather than floors.
						roomEx.Report = this.GetRooms(building, _allRooms);
						path = Path.GetDirectoryName(this._docPath) + "\\Без контура" + Path.GetExtension(this._docPath);
					}

					roomEx.OnChange();

					newDoc.SaveAs(path);
					newDoc.Text = Path.GetFileNameWithoutExtension(path);
				}
			}

			// The root report is built last, once all children have added their records.
			this._rootDoc.Report = this.GetReport(_allRooms);
			this._rootDoc.OnChange();
		}

		private DocReport GetReport(List<RoomExplicationRecord> record)
		{
			DocBuilder builder = new DocBuilder();
			var pattern = base.GetPattern();
			return builder.BuildDocument(record, pattern);
		}

		private void CreateFloorsExplications(IDocumentType type, BuildingWrp building, IDocument root, List<RoomExplicationRecord> allRooms)
		{
			foreach (var item in building.Children)
			{
				var el = item as AcadContourTreeItem;
			    if (el == null) continue;

			    // Only floor contours get a document. Other children are skipped.
			    var floorContour = el.RealObject as ScsFloorContour;
			    if (floorContour == null) continue;

			    int roomFloor = floorContour.RoomFloor;
			    var newDoc = this.CreateChild(type, root);
			    var roomEx = newDoc.Object as RoomExplication;
			    if (roomEx == null) continue;

			    // For example, building 2, floor 3 gives "Здание 2 Этаж 3" with the root's
			    // extension.
			    string path = Path.GetDirectoryName(this._docPath) + "\\Здание " + building.BuildingIndex + " Этаж " + roomFloor +
			                  Path.GetExtension(this._docPath);

			    roomEx.Report = this.GetRooms(el, allRooms);
			    roomEx.OnChange();

			    newDoc.SaveAs(path);
			    newDoc.Text = el.Text;
			}
		}

		/// <summary>
		/// Looks only at direct room children of the given item. It adds them to roomList and
		/// returns them as a report.
		/// </summary>
		private DocReport GetRooms(ItemComposite floor, List<RoomExplicationRecord> roomList)
		{
			DocBuilder builder = new DocBuilder();
			var pattern = base.GetPattern();

			var result = new List<RoomExplicationRecord>();
			foreach (var item in floor.Children)
			{
				var el = item as AcadContourTreeItem;
				if (el != null)
				{
					var room = el.RealObject as ScsRoomContour;
					if (room != null)
					{
						InsertRoomInTable(room, result);
					}
				}
			}

			roomList.AddRange(result);
			return builder.BuildDocument(result, pattern);
		}

		private IDocument CreateChild(IDocumentType type, IDocument document)
		{
			var newDoc = (IDocument)type.Create();
			newDoc.Create();
			document.Children.Add(newDoc);
			(newDoc.Object as ReportDocument).ConfigItem = this._rootDoc.ConfigItem;
			return newDoc;
		}

		private static void InsertRoomInTable(ScsRoomContour room, IList<RoomExplicationRecord> result)
		{
			var rec = new RoomExplicationRecord();
			rec.Room = room;
			result.Add(rec);

		}
	}
}
