/*
 * Reports every collected node that is not an area object of any room or lighting area, skipping
 * schema objects.
 */
using System.Collections.Generic;
using Galmeria.CAE;

namespace Galmeria.WC {
	internal sealed class WcCheckEquipmentConnectedToRoom : CaeBaseCheck {
		public WcCheckEquipmentConnectedToRoom() {
			Text = "Принадлежность оборудования к помещениям";
			_nameOfCheck = "Проверка принадлежности оборудования к помещениям";
		}


		protected override void Check() {
			WcDataAccumulator da = _DA as WcDataAccumulator;
			if (da == null) return;
			// Starts from all nodes and strikes out each one found in a room or lighting area;
			// whatever is left is unconnected.
			List<Acad.AcadNode> unconnectedDevice = new List<Acad.AcadNode>(da.NodeObjects.ToArray());
			foreach (Acad.IAreaContour roomItem in da.RoomList) {
				foreach (Acad.IAreaObject areaObject in roomItem.AreaObjects) {
					unconnectedDevice.Remove(areaObject as Acad.AcadNode);
				}
			}
			foreach (Acad.IAreaContour rooItem in da.LightingAreaList) {
				foreach (Acad.IAreaObject areaObject in rooItem.AreaObjects) {
					unconnectedDevice.Remove(areaObject as Acad.AcadNode);
				}
			}
			if (unconnectedDevice.Count == 0) {
				CountSuccObject = da.NodeObjects.Count;
				return;
			}
			// For example, 10 nodes with 3 left over give 7 successes. Schema objects among the
			// leftovers raise no error but are still not counted as successes.
			CountSuccObject = da.NodeObjects.Count - unconnectedDevice.Count;
			foreach (Acad.AcadNode obj in unconnectedDevice) {
				if (obj is Acad.ISchemaObject) {
					continue;
				}
				string desc = string.Format("Устройство '{0}' не подключено к помещению", obj.TitleName);
				CaeCheckErrorObj error = new CaeCheckErrorObj(desc);
				error.AddErrorObj(obj);
				ErrorList.Add(error);
				CountErrorObject++;
			}
		}
	}
}
