/*
 * Collects the cables routed through one AutoCAD object and answers fill and grooming queries
 * about them. Route cables are matched by application type, connection type, segment id, master,
 * outlet and database cable, so appending the same route again raises a count instead of adding a
 * duplicate. The filtered properties return only segment 0 cables and attach the owner's net to
 * each cable they visit. Grooming picks the most filled segment, groups its cables through an
 * optional resolver shared by every instance, and wraps the groups with the owner's canal and
 * volumes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galmeria.Acad;
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
	public class WireSegmentsContainer : IScsWireTraceSegment
	{
		private AcadObject _ownerObj;

		/// <summary>
		/// Static, so one resolver set through SetGroomingGroupResolver applies to every container;
		/// when it is null, all cables fall into the "DEFAULT" group and group order is left
		/// unchanged.
		/// </summary>
		static private IGroomingGroupResolver _resolver;
		
		public WireSegmentsContainer( AcadObject ownerObj)
		{			
			_ownerObj = ownerObj;
			
		}

		public AcadNet Net
		{
			get
			{
				return _ownerObj.Net;
			}
		}

		private List<ScsCustomUserCable> _userCables = new List<ScsCustomUserCable>();
		public List<ScsCustomUserCable> UserCables
		{
			get
			{
				return _userCables;
			}
		}

		private List<ScsSegmentCable> _routeCables = new List<ScsSegmentCable>();
		public List<ScsSegmentCable> RouteCables
		{
			get
			{
				return _routeCables;
			}
		}

        private List<ScsCanalVolume> _canalVolumes = new List<ScsCanalVolume>();
        public List<ScsCanalVolume> CanalVolumes
        {
            get
            {
                return _canalVolumes;
            }
        }

        private List<ScsCanalSpace> _canalSpaces = new List<ScsCanalSpace>();
		public List<ScsCanalSpace> CanalSpaces
		{
			get
			{
				return _canalSpaces;
			}
		}

		/// <summary>
		/// Only marks matching cables through MarkRemove and leaves them in the list; Clear removes
		/// cables whose count is zero, so the usual cycle is Reset, re-append with AppendCable,
		/// then Clear.
		/// </summary>
		public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType)
		{
			foreach (ScsSegmentCable item in _routeCables)
			{
				if (item.AppType == appType &&
					item.ConnectionType == conType)
				{
					item.MarkRemove();
				}
			}
		}

		/// <summary>
		/// Matches are collected first and removed afterwards, because removing from a List while a
		/// foreach runs over it throws.
		/// </summary>
		public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType)
		{
			List<ScsSegmentCable> removeList = new List<ScsSegmentCable>();
			foreach (ScsSegmentCable item in _routeCables)
			{
				if (item.AppType == appType &&
					item.ConnectionType == conType)
				{
					removeList.Add(item);
				}
			}
			foreach (ScsSegmentCable item in removeList)
			{
				_routeCables.Remove(item);
			}
		}

		/// <summary>
		/// Returns true when at least one kept cable reports a change through CheckModify; removing
		/// zero-count cables does not by itself make the result true.
		/// </summary>
		public bool Clear()
		{
			bool isChanged = false;
			List<ScsSegmentCable> deleteList = new List<ScsSegmentCable>();
			foreach (ScsSegmentCable cable in _routeCables)
			{
				if (cable.CableCount == 0)
				{
					deleteList.Add( cable );
				}
				else
				{
					isChanged |= cable.CheckModify();
				}
			}
			foreach (ScsSegmentCable cable in deleteList)
			{
				_routeCables.Remove( cable );
			}
			return isChanged;
		}

		/// <summary>
		/// Needs a non-null dbCable, because both the lookup and a new cable read its DbId.
		/// </summary>
		public ScsSegmentCable AppendCable(ApplicationTypeEnum appType,
			CableTypeEnum conType, int segId, GlobalId masterId, GlobalId outId, IDbCable dbCable, int cableCount)
		{
			ScsSegmentCable routeCable = GetRouteCable(appType, conType, segId, masterId, outId, dbCable);
			if (routeCable == null)
			{
				routeCable = new ScsSegmentCable();
				routeCable.AppType = appType;
				routeCable.ConnectionType = conType;
				routeCable.MasterId = masterId;
				routeCable.OutId = outId;
				routeCable.CableCount = cableCount;
				routeCable.SegId = segId;
				routeCable.DbId = dbCable.DbId;
				_routeCables.Add(routeCable);
			}
			else
			{
				// A zero count means the cable was emptied before this call, so the new count
				// replaces it; otherwise counts add up, for example 2 already present plus 3
				// appended gives 5.
				if (routeCable.CableCount == 0)
				{
					routeCable.CableCount = cableCount;
				}
				else
				{
					routeCable.CableCount += cableCount;
				}
			}
			return routeCable;
		}

		/// <summary>
		/// Does nothing when a user cable with the same four keys already exists, so repeated calls
		/// never add duplicates.
		/// </summary>
		public void AppendUserCable( ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId) 
		{
			if (GetUserCable(appType, conType, masterId, outId) != null)
			{
				return;
			}
			ScsCustomUserCable cable = CreatNewUserSegment(appType, conType, masterId, outId);
			_userCables.Add( cable );
		}

		private ScsCustomUserCable CreatNewUserSegment(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			ScsCustomUserCable ret = new ScsCustomUserCable();
			ret.AppType = appType;
			ret.ConnectionType = conType;
			ret.MasterId = masterId;
			ret.OutId = outId;
			return ret;
		}

		public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			foreach (ScsCustomUserCable cable in UserCables)
			{
				if (cable.AppType == appType &&
					cable.ConnectionType == conType &&
					cable.MasterId == masterId &&
					cable.OutId == outId)
				{
					return cable;
				}
			}
			return null;
		}

		public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			ScsCustomUserCable ccable = GetUserCable(appType, conType, masterId, outId);
			if (ccable != null)
			{
				_userCables.Remove(ccable);
			}
		}

		private ScsCableVolumeAttachment _cableVolumeAttachment = new ScsCableVolumeAttachment();
		public ScsCableVolumeAttachment CableVolumeAttachment
		{
			get
			{
				return _cableVolumeAttachment;
			}
			set
			{
				_cableVolumeAttachment = value;
			}
		}
		
		/// <summary>
		/// Besides matching DbId, the stored DbIdType must equal the runtime type of dbCable, so
		/// equal ids from different cable classes count as different cables.
		/// </summary>
		private ScsSegmentCable GetRouteCable(ApplicationTypeEnum appType,CableTypeEnum conType, 
			int segId, GlobalId masterId, GlobalId outId, IDbCable dbCable)
		{
			Type type = dbCable.GetType();

			foreach ( ScsSegmentCable cable in RouteCables)
			{
				if (cable.AppType == appType &&
					cable.ConnectionType == conType &&
					cable.SegId == segId &&
					cable.MasterId == masterId &&
					cable.OutId == outId &&
					cable.DbId == dbCable.DbId &&
					cable.DbIdType == type)
				{
					return cable;
				}
			}
			return null;
		}

		/// <summary>
		/// Only cables with SegId 0 are returned, and every route cable gets the owner's net as a
		/// side effect of reading this property.
		/// </summary>
		[NoteField(Text="Все Кабели")]
		public List<ScsSegmentCable> AllSegments
		{
			get
			{
				List<ScsSegmentCable> ret = new List<ScsSegmentCable>();
				foreach (ScsSegmentCable cable in RouteCables)
				{
					cable.SetNet(_ownerObj.Net);
					if (cable.SegId == 0)
					{
						ret.Add(cable);
					}
				}
				return ret;
			}
		}

		[NoteField(Text = "Кабели: Электрика")]
		public List<ScsSegmentCable> ElSegments
		{
			get
			{
				List<ScsSegmentCable> ret = new List<ScsSegmentCable>();
				foreach (ScsSegmentCable cable in RouteCables)
				{
					if (cable.AppType == ApplicationTypeEnum.Electrica)
					{
						cable.SetNet(_ownerObj.Net);
						if (cable.SegId == 0)
						{
							ret.Add(cable);
						}
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Reads from ElSegments, which has already applied the Electrica and SegId 0 filters, so
		/// only the POWER check narrows the result here.
		/// </summary>
		[NoteField(Text = "Кабели: Электрика силовые")]
		public List<ScsSegmentCable> ElSegmentsPower
		{
			get
			{
				List<ScsSegmentCable> ret = new List<ScsSegmentCable>();
				foreach (ScsSegmentCable cable in ElSegments)
				{
					if (cable.AppType == ApplicationTypeEnum.Electrica &&
						cable.ConnectionType == CableTypeEnum.POWER )
					{
						cable.SetNet(_ownerObj.Net);
						if (cable.SegId == 0)
						{
							ret.Add(cable);
						}
					}
				}
				return ret;
			}
		}

		[NoteField(Text = "Кабели: Электрика контрольные")]
		public List<ScsSegmentCable> ElSegmentsControl
		{
			get
			{
				List<ScsSegmentCable> ret = new List<ScsSegmentCable>();
				foreach (ScsSegmentCable cable in ElSegments)
				{
					if (cable.AppType == ApplicationTypeEnum.Electrica &&
						cable.ConnectionType == CableTypeEnum.CONTROL)
					{
						cable.SetNet(_ownerObj.Net);
						if (cable.SegId == 0)
						{
							ret.Add(cable);
						}
					}
				}
				return ret;
			}
		}

		[NoteField(Text = "Кабели: СКС")]
		public List<ScsSegmentCable> ScsSegments
		{
			get
			{
				List<ScsSegmentCable> ret = new List<ScsSegmentCable>();
				foreach (ScsSegmentCable cable in RouteCables)
				{
					if (cable.AppType == ApplicationTypeEnum.SCS)
					{
						cable.SetNet(_ownerObj.Net);
						if (cable.SegId == 0)
						{
							ret.Add(cable);
						}
					}
				}
				return ret;
			}
		}

		[NoteField(Text = "Кабели: ОПС")]
		public List<ScsSegmentCable> OpsSegments
		{
			get
			{
				List<ScsSegmentCable> ret = new List<ScsSegmentCable>();
				foreach (ScsSegmentCable cable in RouteCables)
				{
					if (cable.AppType == ApplicationTypeEnum.OPS)
					{
						cable.SetNet(_ownerObj.Net);
						if (cable.SegId == 0)
						{
							ret.Add(cable);
						}
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Returns new cable objects that are not in RouteCables, one per DbId and CableType pair;
		/// for example, two OPS cables with the same pair and counts 2 and 3 give one entry with
		/// count 5.
		/// </summary>
		[NoteField(Text = "Кабели: ОПС. Группированые по кабелю в БД.")]
		public List<ScsSegmentCable> OpsSegmentsCollapsed
		{
			get
			{
				List<ScsSegmentCable> ret = new List<ScsSegmentCable>();
				foreach (ScsSegmentCable cable in RouteCables)
				{
					if (cable.AppType == ApplicationTypeEnum.OPS)
					{
						cable.SetNet(_ownerObj.Net);
						if (cable.SegId == 0)
						{
							ScsSegmentCable g = GetGroupCableByDbId(ret, cable, _ownerObj.Net);
							g.CableCount += cable.CableCount;											
						}
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Does a linear search of segs and creates a zero-count entry when none matches; the
		/// caller then adds the counts, so this method only finds or creates the entry.
		/// </summary>
		private ScsSegmentCable GetGroupCableByDbId(List<ScsSegmentCable> segs, ScsSegmentCable cable, AcadNet net)
		{
			foreach (ScsSegmentCable test in segs)
			{
				if (cable.DbId == test.DbId && cable.CableType == test.CableType)
				{
					return test;
				}
			}
			ScsSegmentCable ret = new ScsSegmentCable();
			ret.SetNet(net);
			ret.CableType = cable.CableType;
			ret.ConnectionType = cable.ConnectionType;
			ret.AppType = cable.AppType;
			ret.DbId = cable.DbId;
			ret.CableCount = 0;
			segs.Add(ret);
			return ret;
		}

		/// <summary>
		/// Writes one line per segment 0 cable, separated by newlines; for example, master "A" with
		/// 3 cables gives "A: 3x" followed by the database name, and an empty master name drops the
		/// prefix.
		/// </summary>
		public string CableTooltip
		{
			get
			{
				StringBuilder str = new StringBuilder();
				bool isFirst = true;
				foreach (ScsSegmentCable cable in AllSegments)			
				{
					if (!isFirst)
					{
						str.Append("\n");
					}
					isFirst = false;
					string role = cable.MasterName;
					if (!string.IsNullOrEmpty(role))
					{
						role += ": ";
					}
					if (cable.CableCount > 1)
					{
						str.Append(string.Format("{0}{1}x{2}", 
							role, cable.CableCount, cable.Db.DbName));
					}
					else
					{
						str.Append(string.Format("{0}{1}", 
							role, cable.Db.DbName));
					}
				}
				return str.ToString();
			}
		}


		/// <summary>
		/// Calling this also attaches the chosen cables to CableVolumeAttachment, so a call changes
		/// shared state as well as returning groups.
		/// </summary>
		public List<GroomingCableGroup> GetGroomingCableGroups()
		{
			List<ScsSegmentCable> segments = GetMaxFillSegment();
			CableVolumeAttachment.AttachCables(segments);
			
			List<GroomingCableGroup> groups = new List<GroomingCableGroup>();
			foreach (ScsSegmentCable cable in segments)
			{
				// Cables from other application types are still attached to volumes above but are
				// left out of the returned groups.
				if (CaeApplication.ApplicationType == cable.AppType)
				{
					string groupName = GetGroomingGroup(cable);
					GroomingCableGroup group = GetGroomingGroup(groupName, groups);
					group.Cables.Add(cable);
				}
			}
			foreach (GroomingCableGroup g in groups)
			{
				g.Sort();
			}
			if (_resolver != null)
			{
				_resolver.SortGroups(groups);
			}			
			return groups;
		}

		/// <summary>
		/// Returns null when the owner has no ScsCanal child; otherwise it adds every canal volume
		/// before the cable groups.
		/// </summary>
		public GroomingItem DoGrooming()
		{
			ScsCanal canal = Canal;
			if (canal == null)
			{
				return null;
			}
			GroomingItem gi = new GroomingItem(canal);
			foreach (ScsCanalVolume cVolume in CanalVolumes)
			{
				gi.AddVolume(cVolume);
			}
		    List<GroomingCableGroup> groups = GetGroomingCableGroups();
		    gi.AddCables(groups); 
			return gi;
		}

		private GroomingCableGroup GetGroomingGroup(string name, List<GroomingCableGroup> groups)
		{
			foreach (GroomingCableGroup item in groups)
			{
				if (item.GroupName == name)
				{
					return item;
				}
			}
			GroomingCableGroup g = new GroomingCableGroup();
			g.GroupName = name;
			groups.Add(g);
			return g;
		}

		public ScsCanal Canal
		{
			get
			{
				return _ownerObj.GetChild<ScsCanal>(typeof(ScsCanal));
			}
		}
		

		/// <summary>
		/// Relies on the static resolver, so the group name depends on whichever resolver was set
		/// last for all containers.
		/// </summary>
		private string GetGroomingGroup(ScsSegmentCable cable)
		{
			if (_resolver != null)
			{
				return _resolver.ResolveCableGroup(this, cable);
			}
			return "DEFAULT";
		}

		/// <summary>
		/// Fill is the sum of diameter squared times count; _segIds is a field cleared on each
		/// call, so one instance should not run this concurrently.
		/// </summary>
		private List<int> _segIds = new List<int>();
		public void CalculateFilling(out double cableS, out int cableN)
		{
			cableS = 0;
			cableN = 0;
			_segIds.Clear();
			foreach (ScsSegmentCable cable in RouteCables)
			{
				if (!_segIds.Contains(cable.SegId))
				{
					_segIds.Add(cable.SegId);
				}
			}
			// With zero or one distinct segment id, every route cable is counted; with no cables,
			// both outputs stay 0.
			if (_segIds.Count <= 1)
			{
				foreach (ScsSegmentCable cable in RouteCables)
				{
				    cableS += cable.Db.Diameter * cable.Db.Diameter * cable.CableCount;
					cableN += cable.CableCount;
				}
				return;
			}
			foreach (int segId in _segIds)
			{
				double ss = 0;
				int nn = 0;
				foreach (ScsSegmentCable cable in RouteCables)
				{
					if (cable.SegId == segId)
					{
                        ss += cable.Db.Diameter * cable.Db.Diameter * cable.CableCount;
						nn += cable.CableCount;
					}
				}
				// Keeps the segment with the largest area; for example, segment 1 with two single
				// cables of diameter 10 gives 200, and segment 2 with one of diameter 15 gives
				// 225, so cableS is 225 and cableN is 1. On a tie, the segment seen first in
				// RouteCables wins.
				if (ss > cableS)
				{
					cableS = ss;
					cableN = nn;
				}
			}			
		}

		/// <summary>
		/// Replaces the resolver for every instance; passing null brings back the "DEFAULT"
		/// grouping.
		/// </summary>
		static public void SetGroomingGroupResolver(IGroomingGroupResolver resolver)
		{
			_resolver = resolver;
		}

		static public void ResetGrooming()
		{
			if (_resolver != null)
			{
				_resolver.Reset();
			}
		}

		/// <summary>
		/// Ranks segments by the plain sum of cable diameters, ignoring CableCount, which differs
		/// from the squared and counted area used by CalculateFilling.
		/// </summary>
		private List<ScsSegmentCable> GetMaxFillSegment()
		{
			Dictionary<int, double> segS = new Dictionary<int, double>();
			foreach (ScsSegmentCable cable in RouteCables)
			{
				if (!segS.ContainsKey(cable.SegId))
				{
					segS.Add(cable.SegId, 0);
				}
				segS[cable.SegId] += cable.Db.Diameter; 
			}
			// With no route cables, AllSegments is empty, so grooming gets an empty list.
			if (segS.Count <= 0)
			{
				return AllSegments;
			}
			double maxS = -1;
			int maxIdx = -1;
			foreach (KeyValuePair<int, double> item in segS)
			{
				if (item.Value > maxS)
				{
					maxS = item.Value;
					maxIdx = item.Key;
				}
			}
			// maxIdx stays -1 only if no sum exceeds -1 or the winning segment id is itself -1;
			// either way the result falls back to the segment 0 cables.
			if (maxIdx == -1)
			{
				return AllSegments;
			}

			List<ScsSegmentCable> ret = new List<ScsSegmentCable>();
			foreach (ScsSegmentCable cable in RouteCables)
			{
				cable.SetNet(_ownerObj.Net);
				if (cable.SegId == maxIdx )
				{
					ret.Add(cable);
				}
			}
			return ret;
		}
	}
}
