/*
 * Maintains an in-memory net of drawing objects keyed by GlobalId and reads and writes their
 * attached data records by reflection. NetBuilder2D.Load fills the net, and nodes enter it through
 * AddNetNode, which keeps _NetNodeList and the base Nodes collection in step. The nested
 * ObjectDataSerializer turns records into objects and back, using the UgoTypeInfo metadata found
 * by each record's stored type name. Referenced objects are resolved through OpenObjectInternal,
 * which reuses registered objects before loading new ones. The static IsNewNet flag switches
 * between rebuilding a fresh net each time and reusing one net that is cleared and resynchronized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using Galmeria.Common.Nets;
using Galmeria.Platform.ModuleBase;
using Galmeria.Acad.Net;
using Galmeria.Studio.Utils;
using Galmeria.Reflection;
using Galmeria.Studio.Solution;


namespace Galmeria.Acad
{
	public class AcadNet : Galmeria.Common.Nets.Net
	{
		/// <summary>
		/// Filled only by InitDijkstraAlgorithm, so it holds whatever trace segments were in Nodes
		/// at the last call.
		/// </summary>
		List<ITraceSegment> _dijTraceSegments = new List<ITraceSegment>();

		/// <summary>
		/// Objects waiting for SaveMeModifiedObjects, keyed by AcId so that each object is saved at
		/// most once per flush.
		/// </summary>
		Dictionary<GlobalId, AcadObject> _ModifiedNodeTable = new Dictionary<GlobalId, AcadObject>();
		/// <summary>
		/// Index of registered objects by AcId. It is used to find cached objects and to decide
		/// whether a reference is still alive.
		/// </summary>
		Dictionary<GlobalId, AcadObject> _NetNodeList = new Dictionary<GlobalId, AcadObject>();
		/// <summary>
		/// Maps trunk names to AcadNetTrunkLine instances, which are created lazily by
		/// GetTrunkLine.
		/// </summary>
		Hashtable _trunkHash = new Hashtable();

		DijkstraAlgorithm _dijkstraAlgorithm;

		/// <summary>
		/// Rebuilds the graph from scratch on every call, so call it after the net is loaded or
		/// changed. Only joint objects that have at least one child node become graph joints, and
		/// Init receives null as its second argument.
		/// </summary>
		public void InitDijkstraAlgorithm()
		{
			_dijkstraAlgorithm = new DijkstraAlgorithm();
			List<IDijkstraJoint> joints = new List<IDijkstraJoint>();
			_dijTraceSegments.Clear();

			foreach (Node node in Nodes)
			{
				if (node is IJointObject && node.Nodes.Count > 0)
				{
					joints.Add(node as IDijkstraJoint);
				}

				if (node is ITraceSegment)
				{
					_dijTraceSegments.Add(node as ITraceSegment);
				}
			}

			_dijkstraAlgorithm.Init(joints, null);
		}

		public List<ITraceSegment> DijTraceSegments
		{
			get { return _dijTraceSegments; }
		}

		public DijkstraAlgorithm DijkstraAlgorithm
		{
			get { return _dijkstraAlgorithm; }
		}

		/// <summary>
		/// Registers the type once with the diagnostics service, which then tracks the instances
		/// added in the constructor.
		/// </summary>
		static AcadNet()
		{
			DiagnosticsService.CustomTypesRefs.Add(typeof(AcadNet));
		}

		/// <summary>
		/// Opening a project replaces the shared net with a fresh, empty instance.
		/// </summary>
		public static void ProjectEvents_ProjectOpened(IProject project)
		{
			TotalClearNet();
		}

		public static void ProjectEvents_ProjectClosing(IProject project)
		{
			_currentNet = null;
		}

		/// <summary>
		/// The constructor is protected, so callers get instances through NewNet or TotalClearNet.
		/// Each instance gets its own serializer bound to it.
		/// </summary>
		protected AcadNet()
		{
			DiagnosticsService.AddRef(this, typeof(AcadNet));

			Serializer = new ObjectDataSerializer(this);
		}

		public string NewNetStack { get; set; }

		private static AcadNet _currentNet;
		/// <summary>
		/// When IsNewNet is false, every call creates a new net and replaces _currentNet. When it
		/// is true, the same instance is returned until it is null, for example after a project
		/// closes.
		/// </summary>
		public static AcadNet NewNet()
		{
			if (!IsNewNet || _currentNet == null)
			{
				_currentNet = new AcadNet();
			}

			return _currentNet;
		}

		/// <summary>
		/// A registered object is returned as is, after an AcadNode is re-attached to its id.
		/// Otherwise AcadObject.OpenObject loads it, and loaded objects normally register
		/// themselves through LoadObject. A null id gives null.
		/// </summary>
		internal AcadObject OpenObjectInternal(GlobalId id)
		{
			if (id.IsNull)
			{
				return null;
			}

			AcadObject obj = GetAcadObject(id);
			if (obj != null)
			{
				AcadNode node = obj as AcadNode;
				if (node != null)
				{
					node.Attach(id);
				}

				return obj;
			}

			return AcadObject.OpenObject(id, this);
		}

		public static EventHandler OnLoadNet;
		public static EventHandler OnLoadObjects;

		public static void CheckNetReferencesClear()
		{
			DiagnosticsService.CollectGc();
		}

		public static List<WeakReference> _factoryNets = new List<WeakReference>();
		public static List<WeakReference> _factoryNets2Gen = new List<WeakReference>();

		/// <summary>
		/// Two-generation check of weak references. Nets still alive in the second generation are
		/// reported and kept, and nets still alive in the first generation move into the second.
		/// For example, a net listed in _factoryNets survives the first call by moving to the
		/// second generation. If it is still referenced on the next call, it is counted and its
		/// NewNetStack is shown in a modal StackTraceForm.
		/// </summary>
		public static void CheckNetReferences()
		{
			List<WeakReference> aliveList = _factoryNets2Gen.Where (weakRef => weakRef.IsAlive).ToList();
			_factoryNets2Gen = _factoryNets.Where (weakRef => weakRef.IsAlive).ToList();
			_factoryNets2Gen.AddRange (aliveList);
			_factoryNets.Clear();

			if (aliveList.Count > 0 && !StackTraceForm.NotShow)
			{
				string stackTrackStr = string.Format ("There are refered nets {0}", aliveList.Count);
				int count = 1;
				foreach (WeakReference item in aliveList)
				{
					stackTrackStr += string.Format ("\nNet {0}: Stack Trace {1}:\n", count, (item.Target as AcadNet).NewNetStack);
					count++;
				}
				new StackTraceForm { Stack = stackTrackStr }.ShowDialog();
			}
		}

		public AcadObject OpenObject(GlobalId id)
		{
			if (id.IsNull)
			{
				return null;
			}

			AcadObject acad_obj = OpenObjectInternal(id);

			return acad_obj;
		}

		/// <summary>
		/// When IsNewNet is true the net is not cleared first, so existing objects stay and are
		/// synchronized during the load.
		/// </summary>
		public virtual void Load()
		{
			if (!IsNewNet)
			{
				Clear();
			}

			ToolwareModule.NetBuilder2D.Load(this, true);
		}

		public virtual void Load(int paperId)
		{
			if (!IsNewNet)
			{
				Clear();
			}

			ToolwareModule.NetBuilder2D.Load(this, true, paperId);
		}

		/// <summary>
		/// Looks only in the local index and never loads anything; an unknown id gives null.
		/// </summary>
		private AcadObject GetAcadObject(GlobalId id)
		{
			AcadObject acad_obj;

			if (_NetNodeList.TryGetValue(id, out acad_obj))
			{
				return acad_obj;
			}

			return null;
		}

		/// <summary>
		/// Adds the node to the base collection only, so it is not keyed by AcId and does not need
		/// one.
		/// </summary>
		public void AddVirtualNode(Galmeria.Common.Nets.INode node)
		{
			CwAssert.Assert(node != null);
			base.AddNetNode(node);
		}

		/// <summary>
		/// In reuse mode the AcadObject nodes stay in Nodes with their links, clearable fields,
		/// joints and traces cleared, and only the non-AcadObject nodes are dropped. Otherwise the
		/// id index is emptied and base.Clear runs. In both modes the pending modifications and the
		/// trunk lines are discarded.
		/// </summary>
		public override void Clear()
		{
			if (IsNewNet)
			{
				foreach (Galmeria.Common.Nets.INode node in Nodes)
				{
					ClearObjectFields(node);
					node.Nodes.RemoveAll();
					ITraceVertical pipe = node as ITraceVertical;
					if (pipe != null)
					{
						pipe.ClearJoints();
						pipe.ClearTraces();
					}
				}
				Nodes.RemoveAll(node => !(node is AcadObject));
			}
			else
			{
				_NetNodeList.Clear();
			}

			_ModifiedNodeTable.Clear();

			ClearTrunkHash();

			if (!IsNewNet)
				base.Clear();
		}

		/// <summary>
		/// DeclaredOnly limits this to fields declared on the runtime type itself, so ClearableBase
		/// fields inherited from base classes are not cleared.
		/// </summary>
		private static void ClearObjectFields(Galmeria.Common.Nets.INode obj)
		{
			Type type = obj.GetType();
			IEnumerable<FieldInfo> clearableFields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f=>typeof(ClearableBase).IsAssignableFrom(f.FieldType));
			foreach (FieldInfo field in clearableFields)
			{
				ClearableBase clearable = field.GetValue(obj) as ClearableBase;
				if (clearable != null)
				{
					clearable.Clear();
				}
			}
		}

		public static void TotalClearNet()
		{
			_currentNet = new AcadNet();
		}

		/// <summary>
		/// An object whose AcId is already registered is ignored, so the first instance registered
		/// for an id stays in both collections.
		/// </summary>
		public override void AddNetNode(Galmeria.Common.Nets.INode node)
		{
			CwAssert.Assert (node != null);
			CwAssert.Assert(!(node as AcadObject).AcId.IsNull);

			if (_NetNodeList.ContainsKey((node as AcadObject).AcId))
			{
				return;
			}
			_NetNodeList.Add((node as AcadObject).AcId, node as AcadObject);

			base.AddNetNode(node);
		}

		public override void RemoveNetNode(Galmeria.Common.Nets.INode node)
		{
			_NetNodeList.Remove((node as AcadObject).AcId);

			base.RemoveNetNode(node);
		}

		/// <summary>
		/// Repeated calls for the same AcId keep the first object queued.
		/// </summary>
		internal void ModifyObject(AcadObject obj)
		{
			AcadObject model;

			if (_ModifiedNodeTable.TryGetValue(obj.AcId, out model))
			{
				return;
			}

			_ModifiedNodeTable.Add(obj.AcId, obj);
		}

		/// <summary>
		/// Runs only in reuse mode. It drops references whose target is neither registered here nor
		/// reported alive by the far-link service.
		/// </summary>
		internal void SynchronizeAllObjectsRefs()
		{
			if (!IsNewNet)
				return;
			foreach (var pair in _NetNodeList)
			{
				SynchronizeObjectRefs(pair.Value);
			}
		}

		private void SynchronizeObjectRefs(AcadObject acadObject)
		{
			foreach (var value in acadObject.ObjectRefs)
			{
				if (value is AcadObjectRef)
				{
					RemoveRefIfNotAlive(value as AcadObjectRef);
				}
				else if (value is IList)
				{
					var list = value as IList;
					// The dead references are collected first, because RemoveRef probably changes
					// the list being scanned.
					var removeList = list.Cast<AcadObjectRef>().Where(refObj => !IsRefAlive(refObj)).ToList();
					foreach (var refObj in removeList)
					{
						refObj.RemoveRef();
					}
				}
			}
		}

		private void RemoveRefIfNotAlive(AcadObjectRef acadObjectRef)
		{
			if (!IsRefAlive(acadObjectRef))
			{
				acadObjectRef.RemoveRef();
			}
		}

		/// <summary>
		/// A reference with a null id counts as alive and is therefore never removed. A registered
		/// id is alive without asking the far-link service.
		/// </summary>
		private bool IsRefAlive(AcadObjectRef objectRef)
		{
			if (_NetNodeList.ContainsKey(objectRef.AcId))
			{
				return true;
			}
			if (!objectRef.AcId.IsNull)
			{
				if (ToolwareModule.AcadServices.FarLinkService.isObjectAlive(objectRef.AcId))
				{
					return true;
				}
			}
			else
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Removes the object's content objects depth-first before the object itself. Ids that are
		/// not registered are ignored, which also ends the recursion.
		/// </summary>
		private void RemoveObject(GlobalId id)
		{
			AcadObject model;
			if (!_NetNodeList.TryGetValue(id, out model))
			{
				return;
			}
			foreach (IAcadObject obj in model.ContentList)
			{
				RemoveObject(obj.AcId);
			}
			_NetNodeList.Remove(id);
			Nodes.Remove(model);
		}

		/// <summary>
		/// Deletion runs before re-attachment, so only the surviving objects of the requested kind,
		/// joints or non-joints, are re-attached.
		/// </summary>
		internal void SynchronizeObjects(HashSet<GlobalId> ids, bool isJoints)
		{
			SynchronizeDeletedObjects(ids, isJoints);
			ReattachObjects(isJoints);
		}

		private void ReattachObjects(bool isJoints)
		{
			foreach (var pair in _NetNodeList)
			{
				AcadNode node = pair.Value as AcadNode;
				if (node != null && (pair.Value is AcadJoint) == isJoints)
				{
					node.Attach(pair.Key);
				}
			}
		}

		/// <summary>
		/// ids holds the ids still present in the drawing. Every registered non-AcadData object of
		/// the requested kind whose id is missing from ids is removed, together with its contents.
		/// The keys are copied into an array first because RemoveObject changes _NetNodeList.
		/// </summary>
		private void SynchronizeDeletedObjects(HashSet<GlobalId> ids, bool isJoints)
		{
			if (!IsNewNet)
				return;

			if (_NetNodeList.Count == 0)
				return;
			var netNodesId = _NetNodeList
				.Where(pair => !(pair.Value is AcadData) && (pair.Value is AcadJoint) == isJoints && !ids.Contains(pair.Key))
				.Select(pair => pair.Key)
				.ToArray();

			for (int i = 0; i < netNodesId.Length; i++)
			{
				RemoveObject(netNodesId[i]);
			}
		}

		/// <summary>
		/// Saves each queued object and empties the queue, so objects queued later wait for the
		/// next call.
		/// </summary>
		public void SaveMeModifiedObjects()
		{
			foreach (AcadObject obj in _ModifiedNodeTable.Values)
			{
				if (obj != null)
					obj.SaveMe();
			}

			_ModifiedNodeTable.Clear();
		}

		public bool FillGeomDataOnLoad { get; set; }

		/// <summary>
		/// Detaches every pipe from its trunk line before the lines are dropped, so no trace keeps
		/// pointing to a discarded line.
		/// </summary>
		public void ClearTrunkHash()
		{
			foreach (AcadNetTrunkLine line in _trunkHash.Values)
				foreach (IAcadTrace trace in line.Pipes)
					trace.TrunkLine = null;
			_trunkHash.Clear();
		}

		/// <summary>
		/// Virtual so that derived nets can supply their own trunk line type to GetTrunkLine.
		/// </summary>
		public virtual AcadNetTrunkLine CreateNewTrunkLine()
		{
			return new AcadNetTrunkLine();
		}

		/// <summary>
		/// Returns the existing line for the name, or creates, names and stores a new one. Repeated
		/// calls with the same name therefore share one instance.
		/// </summary>
		public AcadNetTrunkLine GetTrunkLine(string trunkName)
		{
			if (_trunkHash.ContainsKey(trunkName))
			{
				return _trunkHash[trunkName] as AcadNetTrunkLine;
			}

			AcadNetTrunkLine trunkLine = CreateNewTrunkLine();
			trunkLine.TrunkName = trunkName;

			_trunkHash.Add(trunkName, trunkLine);

			return trunkLine;
		}

		public IEnumerable GetTrunkLines()
		{
			return _trunkHash.Values;
		}

		private bool _isUpdateMode;

		public bool IsUpdateMode
		{
			get{ return _isUpdateMode;}
		}

		public void BeginUpdate()
		{
			_isUpdateMode = true;
		}

		/// <summary>
		/// Leaving update mode flushes the events cached by each AcadObject in Nodes.
		/// </summary>
		public void EndUpdate()
		{
			_isUpdateMode = false;

			foreach (Node node in Nodes)
			{
				AcadObject acad_obj = node as AcadObject;
				if (acad_obj != null)
				{
					acad_obj.SendCashedEvents();
				}
			}
		}

		/// <summary>
		/// Goes through NewNet, so while IsNewNet is false each call also replaces the current net
		/// with a new one.
		/// </summary>
		public static object CreateByTypeName(string dataName)
		{
			return NewNet().Serializer.CreateByTypeName(dataName);
		}

		private ObjectDataSerializer Serializer { get; set; }

		internal AcadData LoadDoObject(GlobalId id)
		{
			return Serializer.LoadDoObject(id);
		}

		internal object LoadWoObject(GlobalId id)
		{
			return Serializer.LoadWoObject(id);
		}

		public void StartPerfomanceMeasure()
		{
			PerfomanceMeasurement.ResetPerfomance();

			PerfomanceMeasurement.StartPerfomanceMeasure();
		}

		public void EndPerfomanceMeasure(string label)
		{
			PerfomanceMeasurement.EndPerfomanceMeasure(label, Nodes.Count);
		}

		public void DoPerfomanceRecord(string label)
		{
			PerfomanceMeasurement.DoPerfomanceRecord(label, Nodes.Count);
		}

		/// <summary>
		/// Static, so toggling it through ChangeNewNet changes the behaviour of every net and of
		/// NewNet at once.
		/// </summary>
		private static bool IsNewNet = false;

		public static void ChangeNewNet()
		{
			IsNewNet = !IsNewNet;
		}

		public void SaveDoObject(GlobalId id, object obj, bool deepSave)
		{
			Serializer.SaveDoObject(id, obj, deepSave);
		}

		public void SaveWoObject(GlobalId id, object obj, bool deepSave)
		{
			Serializer.SaveWoObject(id, obj, deepSave);
		}

		/// <summary>
		/// Converts between objects and data records. Load paths register top-level objects in
		/// CurrentNet. All public operations log exceptions instead of throwing them, and close the
		/// wrapper they opened.
		/// </summary>
		private class ObjectDataSerializer
		{
			internal ObjectDataSerializer(AcadNet net)
			{
				if (net == null)
				{
					throw new ArgumentNullException("net");
				}

				CurrentNet = net;
			}

			internal AcadNet CurrentNet { get; private set; }

			/// <summary>
			/// Writes the fields and children when the record exists, then stores the parent
			/// handle. Any exception is logged, and the wrapper is still closed. A null id writes
			/// nothing.
			/// </summary>
			internal void SaveDoObject(GlobalId id, object obj, bool deepSave)
			{
				if (id.IsNull)
				{
					return;
				}

				using (IWsDoWrapper doWrapper = ToolwareModule.AcadServices.WoFactory.NewWsDoWrapper())
				{
					doWrapper.workWith(id);

					doWrapper.Open();
					try
					{
						if (doWrapper.DoDrive != null)
						{
							SaveObject(doWrapper.DoDrive, obj, deepSave);
						}

						AcadObject acadObject = obj as AcadObject;

						if (acadObject != null)
						{
							doWrapper.DoDrive.DoParentId = acadObject.ParentObjectId.handle;
						}
					}
					catch (Exception ex)
					{
						Studio.Utils.ExceptionLogger.Log (ex);
						System.Diagnostics.Trace.WriteLine (ex.ToString());
					}

					doWrapper.Close();
				}
			}

			/// <summary>
			/// Loads a top-level data object, which LoadObject registers in the net, and rebuilds
			/// its ParentObjectId from the stored handle and the paper of id. On failure the result
			/// is null.
			/// </summary>
			internal AcadData LoadDoObject(GlobalId id)
			{
				if (id.IsNull)
				{
					return null;
				}

				using (IWsDoWrapper doWrapper = ToolwareModule.AcadServices.WoFactory.NewWsDoWrapper())
				{
					doWrapper.workWith(id);

					doWrapper.Open();
					try
					{
						Object obj = LoadObject(id, doWrapper.DoDrive, false, false);

						AcadObject acadObject = obj as AcadObject;

						if (acadObject != null)
						{
							GlobalId parentId;
							parentId.handle = doWrapper.DoDrive.DoParentId;
							parentId.paperId = id.paperId;

							acadObject.ParentObjectId = parentId;
						}

						doWrapper.Close();

						return obj as AcadData;
					}
					catch (Exception ex)
					{
						Studio.Utils.ExceptionLogger.Log (ex);
						System.Diagnostics.Trace.WriteLine (ex.ToString());
					}

					doWrapper.Close();
				}

				return null;
			}

			/// <summary>
			/// Besides the data fields, AcadNode objects get OnSave with the open wrapper, so they
			/// can write their own data to it.
			/// </summary>
			internal void SaveWoObject(GlobalId id, object obj, bool deepSave)
			{
				if (id.IsNull)
				{
					return;
				}

				using (IWsWoWrapper woWrapper = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
				{
					woWrapper.workWith(id);

					woWrapper.Open();
					try
					{
						if (woWrapper.DoDrive != null)
						{
							SaveObject(woWrapper.DoDrive, obj, deepSave);
						}

						if (obj is AcadNode)
						{
							AcadNode acadNode = obj as AcadNode;
							acadNode.OnSave(woWrapper);
						}
					}
					catch (Exception ex)
					{
						Studio.Utils.ExceptionLogger.Log (ex);
						System.Diagnostics.Trace.WriteLine (ex.ToString());
					}

					woWrapper.Close();
				}
			}

			/// <summary>
			/// Returns the loaded object, or null when the id is null or loading throws before an
			/// object is created.
			/// </summary>
			internal object LoadWoObject(GlobalId id)
			{
				if (id.IsNull)
				{
					return null;
				}

				Object obj = null;

				using (IWsWoWrapper woWrapper = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
				{
					woWrapper.workWith(id);

					woWrapper.Open();
					try
					{
						// Without a data record, a node gets a new joint of the configured node
						// data type when object data is enabled. The joint is attached and saved,
						// then registered. Attribute, complex and text-element objects get a
						// lightweight wrapper carrying only the id. Any other case falls through
						// to LoadObject with a null record, which yields a plain AcadNode.
						if (woWrapper.DoDrive == null)
						{
							if (woWrapper.isNode() && ToolwareModule.WoCreator.IsObjectData)
							{
								Type nodeType = ToolwareModule.UgoTypes.GetTypeById(ToolwareModule.WoCreator.WoDataSettings.NodeDataId);
								AcadJoint appendix = Activator.CreateInstance(nodeType) as AcadJoint;
								woWrapper.SetDataType(ToolwareModule.UgoDataBank.GetTypeName(nodeType));

								appendix.Attach(woWrapper);
								woWrapper.Close();
								
								// Save runs after the wrapper is closed.
								appendix.Save();

								if (CurrentNet != null)
								{
									CurrentNet.AddNetNode(appendix);
								}

								return appendix;
							}
							switch (woWrapper.WoDrive.WoType)
							{
								case WiseObjectType.WO_ATTRIBUTE:
									{
										AcadAttributeNote attributeNote = new AcadAttributeNote();
										attributeNote.AcId = id;
										woWrapper.Close();

										if (CurrentNet != null)
										{
											CurrentNet.AddNetNode(attributeNote);
										}
										return attributeNote;
									}
								case WiseObjectType.WO_COMPLEX:
									{
										AcadComplex complex = new AcadComplex();
										complex.AcId = id;

										woWrapper.Close();

										if (CurrentNet != null)
										{
											CurrentNet.AddNetNode(complex);
										}
										return complex;
									}
								case WiseObjectType.WO_ELEMENT:
									if (woWrapper.WoDrive.WoClass == ClassType.CLASS_TEXTELEM)
									{
										AcadTextElement txtElem = new AcadTextElement();
										txtElem.AcId = id;
										woWrapper.Close();

										if (CurrentNet != null)
										{
											CurrentNet.AddNetNode(txtElem);
										}
										return txtElem;
									}
									break;
							}
						}
					
						obj = LoadObject(id, woWrapper.DoDrive, false, true);

						// Owner and parent are both set to the complex owner, translated to a
						// handle on the paper of the loaded id.
						if (obj is AcadNode)
						{
							AcadNode node = obj as AcadNode;

							ObjectId objId = woWrapper.WoDrive.ComplexOwner;
							GlobalId globalId;
							globalId.handle = ToolwareModule.AcadServices.WoFactory.GetHandleById(objId);
							globalId.paperId = id.paperId;

							node.ComplexOwnerId = globalId;
							node.ParentObjectId = globalId;
						}

						if (obj is IAcadTrace)
						{
							IAcadTrace conn = obj as IAcadTrace;

							conn.Length = woWrapper.Length;
							conn.IsTrunk = woWrapper.IsTrunk;
							conn.AcadUnitSize = woWrapper.AcadUnitSize;
						}

						if (obj is AcadJoint)
						{
							AcadJoint joint = obj as AcadJoint;

							joint.Position = woWrapper.Position;
							joint.AcadUnitSize = woWrapper.AcadUnitSize;
						}

						if (obj is AcadDevice)
						{
							AcadDevice dev = obj as AcadDevice;
							dev.SetLevel(woWrapper.HMounting);
						}

						woWrapper.Close();
					}
					catch (Exception ex)
					{
						Studio.Utils.ExceptionLogger.Log (ex);
						System.Diagnostics.Trace.WriteLine (ex.ToString());

						woWrapper.Close();
					}
				}

				return obj;
			}

			/// <summary>
			/// The type metadata comes from the type name stored in the record, not from the
			/// runtime type of obj. If the name is unknown, nothing is written.
			/// </summary>
			internal void SaveObject(IDoWorker db, object obj, bool deepSave)
			{
				try
				{
					string type_name = db.TypeName;

					UgoTypeInfo typeInfo = ToolwareModule.UgoDataBank.GetUgoTypeByName(type_name);
					if (typeInfo != null)
					{
						SaveFields(db, obj, typeInfo, deepSave);
						SaveChildrenData(db, obj, typeInfo, deepSave);
						db.updateExistingFarLinks();
					}
				}
				catch (Exception ex)
				{
					Studio.Utils.ExceptionLogger.Log (ex);
					System.Diagnostics.Trace.WriteLine (ex.ToString());
				}
			}

			/// <summary>
			/// With no record a plain AcadNode is made. With an unknown type name an enabler
			/// placeholder is made instead, the node kind for Wo and the data kind for Do. Only
			/// top-level objects (isChildrenData false) get the id and are registered in the net,
			/// so nested child data stays unregistered.
			/// </summary>
			internal object LoadObject(GlobalId id, IDoWorker db, bool isChildrenData, bool isWo)
			{
				Object obj = null;

				if (db == null)
				{
					obj = new AcadNode();
				}
				else
				{
					string type_name = db.TypeName;

					UgoTypeInfo typeInfo = ToolwareModule.UgoDataBank.GetUgoTypeByName(type_name);
					if (typeInfo != null)
					{
						obj = Activator.CreateInstance(typeInfo.type);

						LoadFields(id, db, obj, typeInfo);
						LoadChildrenData(id, db, obj, typeInfo);
					}
					else
					{
						AcadObject acadObject = null;
						if (isWo)
						{
							acadObject = new AcadNodeEnabler();
						}
						else
						{
							acadObject = new AcadDataEnabler();
						}

						acadObject.TitleName = "Энейблер";
						obj = acadObject;
					}
				}

				if (CurrentNet != null && !isChildrenData)
				{
					AcadObject acadObject = obj as AcadObject;
					if (acadObject != null)
					{
						acadObject.AcId = id;
						CurrentNet.AddNetNode(acadObject);
					}
				}

				return obj;
			}

			[NotCheckedFieldOrPropCwComponent]
			private int _childErrors;
			public int ChildErrors
			{
				get { return _childErrors; }
				set { _childErrors = value; }
			}

			/// <summary>
			/// The metadata arrays props, attrs, fields and accessors are parallel and indexed by
			/// the same i. Referenced objects are opened through CurrentNet and take the paper of
			/// the owner's id.
			/// </summary>
			private void LoadFields(GlobalId id, IDoWorker db, object obj, UgoTypeInfo typeInfo)
			{
				int fieldCount = typeInfo.attrs.Length;
				for (int i = 0; i < fieldCount; i++)
				{
					PropertyInfo pi = typeInfo.props[i];
					UgoPropertyAttribute attr = typeInfo.attrs[i];

					switch (attr.PrpType)
					{
						case PropertyType.Primetive:
							{
								Object value = db[typeInfo.fields[i]];

								// Stored lists are copied into the existing list on the object,
								// which must already exist because it is never replaced.
								if (value is ArrayList)
								{
									IList primitive_list = typeInfo.accessors[i].GetValue(obj) as IList;
									if (primitive_list == null)
										throw new Exception("Primetive list can't be null ");
									primitive_list.Clear();

									ArrayList items = value as ArrayList;
									for (int j = 0; j < items.Count; j++)
									{
										primitive_list.Add(items[j]);
									}

									continue;
								}

								if (pi.PropertyType.IsEnum)
								{
									try
									{
										// Empty or unparsable enum text falls back to the first
										// declared name. For an enum with A and B, stored "" or
										// "X" both load as A.
										if (String.IsNullOrEmpty(value.ToString()))
										{
											value = Enum.GetNames(pi.PropertyType)[0];
										}

										value = Enum.Parse(pi.PropertyType, value.ToString());
									}
									catch (Exception)
									{
										value = Enum.Parse(pi.PropertyType, Enum.GetNames(pi.PropertyType)[0]);
									}
								}

								typeInfo.accessors[i].SetValue(obj, value);
							}
							break;
						case PropertyType.Reference:
							{
								Object value = db[typeInfo.fields[i]];
								ObjectId objId = (ObjectId)value;
								// A null ObjectId clears the property. Otherwise it becomes a
								// handle on the owner's paper and is opened through the net, which
								// may load the target.
								if (objId.IsNull)
								{
									typeInfo.accessors[i].SetValue(obj, null);
									break;
								}

								GlobalId gId;
								gId.handle = ToolwareModule.AcadServices.WoFactory.GetHandleById(objId);
								gId.paperId = id.paperId;

								AcadData val = null;
								val = CurrentNet.OpenObjectInternal(gId) as AcadData;

								typeInfo.accessors[i].SetValue(obj, val);
							}
							break;
						case PropertyType.Collection:
							{
								IList list = typeInfo.accessors[i].GetValue(obj) as IList;
								if (list == null)
									continue;
								list.Clear();

								Object value = db[typeInfo.fields[i]];
								ArrayList items = value as ArrayList;
								for (int j = 0; j < items.Count; j++)
								{
									ObjectId objId;

									objId = (ObjectId)items[j];
									// Null child ids are skipped after a message box reports the
									// running error count, so the loaded list can be shorter than
									// the stored one.
									if (objId.IsNull)
									{
										ChildErrors++;
										var message = string.Format("null child: ParentObject {0}, Errors: {1}", obj.GetType().Name, ChildErrors);
										GalvaRio.Utils.MessageBox.Show(message);
										continue;
									}
									GlobalId gId;

									gId.handle = ToolwareModule.AcadServices.WoFactory.GetHandleById(objId);
									gId.paperId = id.paperId;

									AcadData val = null;
									val = CurrentNet.OpenObjectInternal(gId) as AcadData;

									list.Add(val);
								}
							}
							break;
						case PropertyType.Conditional:
							var objVal = pi.GetValue(obj, null);

							if (objVal == null) continue;
							var objRef = objVal as AcadObjectRef;
							CwAssert.Assert(objRef != null);

							var value1 = db[typeInfo.fields[i]];
							var refId = (ReferenceId)value1;
							var value2 = db.getRefObjectId(refId.AcId);
							// A paperId of -1 marks a reference on the same paper as its owner,
							// and it is replaced here with the owner's paper. SaveFields writes -1
							// for same-paper references.
							if (value2.paperId == -1)
								value2.paperId = id.paperId;

							objRef.AcId = value2;
							break;
						case PropertyType.CollectionRefs:
							{
								var refs = typeInfo.accessors[i].GetValue(obj) as IList;

								if (refs != null)
								{
									refs.Clear();

									Object value = db[typeInfo.fields[i]];
									ArrayList items = value as ArrayList;
									for (int j = 0; j < items.Count; j++)
									{
										ReferenceId itemRefId = (ReferenceId)items[j];

										GlobalId gId;

										gId = db.getRefObjectId(itemRefId.AcId);
										if (gId.paperId == -1)
											gId.paperId = id.paperId;

										// Null references are skipped. Each kept entry is wrapped
										// in an AcadObjectRef that knows its owner and list, which
										// RemoveRef can later use.
										if (gId.IsNull) continue;

										var refObj = new AcadObjectRef(obj as AcadObject, refs);
										refObj.AcId = gId;

										refs.Add(refObj);
									}
								}
							}
							break;
					}
				}
			}


			private void SaveFields(IDoWorker db, object obj, UgoTypeInfo typeInfo, bool deepSave)
			{
				int fieldCount = typeInfo.attrs.Length;
				for (int i = 0; i < fieldCount; i++)
				{
					PropertyInfo pi = typeInfo.props[i];
					UgoPropertyAttribute attr = typeInfo.attrs[i];

					object value = typeInfo.accessors[i].GetValue(obj);

					switch (attr.PrpType)
					{
						case PropertyType.Primetive:
							{
								if (pi.PropertyType.IsEnum)
								{
									// Enums are stored by name, which matches the Enum.Parse used
									// when loading.
									value = Enum.GetName(pi.PropertyType, value);
								}

								db[typeInfo.fields[i]] = value;
							}
							break;
						case PropertyType.Reference:
							{
								AcadData acadData = value as AcadData;

								if (acadData == null)
								{
									db[typeInfo.fields[i]] = new ObjectId();
									break;
								}

								ObjectId objId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(acadData.AcId.handle);
								db[typeInfo.fields[i]] = objId;
								
								// With deepSave, a referenced object with an id is saved as well,
								// so a save can recurse through the reference graph.
								if (!acadData.AcId.IsNull && deepSave)
								{
									acadData.Save();
								}
							}
							break;
						case PropertyType.Collection:
							{
								IList list = value as IList;

								if (list == null) continue;

								ArrayList objIds = new ArrayList(list.Count);
								for (int j = 0; j < list.Count; j++)
								{
									// Entries that are not AcadData are left out of the stored id
									// list.
									AcadData val = list[j] as AcadData;
									if (val != null)
									{
										ObjectId objId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(val.AcId.handle);
										objIds.Add(objId);

										GlobalId gId = val.AcId;
										if (!gId.IsNull)
										{
											if (deepSave)
											{
												val.Save();
											}
										}
									}
								}

								db[typeInfo.fields[i]] = objIds;
							}
							break;
						case PropertyType.Conditional:
							{
								var acadObj = obj as AcadObject;
								CwAssert.Assert(acadObj != null);

								var objVal = value;
								if (objVal == null) continue;
								var objRef = objVal as AcadObjectRef;
								CwAssert.Assert(objRef != null);

								// The default ReferenceId has paperId -1, meaning the same paper.
								// It is stored unchanged for a null target.
								ReferenceId refId = new ReferenceId();
								refId.AcId.paperId = -1;

								GlobalId objValId = objRef.AcId;
								if (objValId.IsNull)
								{
									db[typeInfo.fields[i]] = refId;
									break;
								}


								// Cross-paper references need two positive paper ids and are
								// stored as far links. For example, owner paper 3 with target
								// paper 5 gives a far link, while owner paper 3 with target paper
								// 0 stores the empty reference. Same-paper targets store handle
								// and ObjectId directly.
								if (acadObj.AcId.paperId != objRef.AcId.paperId)
								{
									if (acadObj.AcId.paperId <= 0 ||
										objRef.AcId.paperId <= 0)
									{
										db[typeInfo.fields[i]] = refId;
										break;
									}

									CwAssert.Assert(((AcadObject)obj).AcId.paperId > 0);
									CwAssert.Assert(objRef.AcId.paperId > 0);

									refId.AcId = db.getFarLink(objRef.AcId);
									db[typeInfo.fields[i]] = refId;
								}
								else
								{
									refId.AcId.handle = objRef.AcId.handle;
									refId.ObjId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(objRef.AcId.handle);
									db[typeInfo.fields[i]] = refId;
								}
							}
							break;
						case PropertyType.CollectionRefs:
							{
								var acadObj = obj as AcadObject;
								CwAssert.Assert(acadObj != null);

								IList list = value as IList;
								if (list != null)
								{
									ArrayList refs = new ArrayList(list.Count);
									for (int j = 0; j < list.Count; j++)
									{
										var reference = list[j] as AcadObjectRef;
										CwAssert.Assert(reference != null);

										if (!reference.AcId.IsNull)
										{
											ReferenceId refId = new ReferenceId();
											refId.AcId.paperId = -1;

											// Unlike the single-reference case, a cross-paper
											// entry without two positive papers is dropped from
											// the list instead of being stored empty. Entries with
											// a null id are dropped too.
											if (acadObj.AcId.paperId != reference.AcId.paperId)
											{
												if (acadObj.AcId.paperId > 0 &&
													reference.AcId.paperId > 0)
												{
													CwAssert.Assert(acadObj.AcId.paperId != -1);
													CwAssert.Assert(reference.AcId.paperId != -1);
													refId.AcId = db.getFarLink(reference.AcId);
													refs.Add(refId);
												}
											}
											else
											{
												refId.AcId.handle = reference.AcId.handle;
												refId.ObjId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(reference.AcId.handle);
												refs.Add(refId);
											}
										}
									}
									db[typeInfo.fields[i]] = refs;
								}
							}
							break;
					}
				}
			}

			/// <summary>
			/// Children load with isChildrenData true, so they are not registered in the net, and
			/// with the parent's id, which only supplies the paper for their references. Collection
			/// children are rebuilt from the stored count, skipping missing records. A single child
			/// is assigned only when one was loaded, otherwise the current value stays.
			/// </summary>
			private void LoadChildrenData(GlobalId id, IDoWorker db, object obj, UgoTypeInfo typeInfo)
			{
				int count = typeInfo.children.Length;
				for (int i = 0; i < count; i++)
				{
					PropertyInfo pi = typeInfo.child_props[i];
					UgoPropertyAttribute attr = typeInfo.child_attrs[i];

					if (attr.PrpType == PropertyType.CollectionData)
					{
						IList list = typeInfo.children_accessors[i].GetValue(obj) as IList;
						list.Clear();

						int len = db.getDataLength(pi.Name);

						for (int j = 0; j < len; j++)
						{
							IDoWorker _db = db.getDoDrive(pi.Name, j);

							Object val = null;
							if (_db != null)
							{
								val = LoadObject(id, _db, true, false);
								list.Add(val);
							}
						}
					}
					else
					{
						Object val = null;

						IDoWorker _db = db.getDoDrive(pi.Name, 0);

						if (_db != null)
						{
							val = LoadObject(id, _db, true, false);
						}

						if (val != null)
						{
							typeInfo.children_accessors[i].SetValue(obj, val);
						}
					}
				}
			}


			/// <summary>
			/// Only Data and CollectionData children are written. If the stored array length
			/// differs from the list, the whole array is removed and recreated slot by slot. For
			/// example, three stored records and a two-item list give a removal followed by two new
			/// records. A null value removes the stored array or the single record.
			/// </summary>
			private void SaveChildrenData(IDoWorker db, object obj, UgoTypeInfo typeInfo, bool deepSave)
			{
				int count = typeInfo.children.Length;
				for (int i = 0; i < count; i++)
				{
					UgoPropertyAttribute attr = typeInfo.child_attrs[i];

					if (attr.PrpType != PropertyType.Data &&
						attr.PrpType != PropertyType.CollectionData) continue;

					PropertyInfo pi = typeInfo.child_props[i];

					UgoTypeInfo tp = typeInfo.children[i];

					object value = typeInfo.children_accessors[i].GetValue(obj);

					if (value != null)
					{
						if (attr.PrpType == PropertyType.CollectionData)
						{
							IList list = value as IList;

							int len = db.getDataLength(pi.Name);
							if (len != list.Count)
							{
								db.remDataArr(pi.Name);
							}
							for (int j = 0; j < list.Count; j++)
							{
								IDoWorker _db = db.getDoDrive(pi.Name, j);
								if (_db == null)
								{
									db.addData(ResourceExtractor.ExtractString(tp.typeAttr.Name), pi.Name, j);
									_db = db.getDoDrive(pi.Name, j);
								}

								SaveObject(_db, list[j], deepSave);
							}
						}
						else
						{
							IDoWorker _db = db.getDoDrive(pi.Name, 0);
							if (_db == null)
							{
								db.addData(ResourceExtractor.ExtractString(tp.typeAttr.Name), pi.Name, 0);
								_db = db.getDoDrive(pi.Name, 0);
							}

							SaveObject(_db, value, deepSave);
						}
					}
					else
					{
						if (attr.PrpType == PropertyType.CollectionData)
						{
							db.remDataArr(pi.Name);
						}
						else
						{
							IDoWorker _db = db.getDoDrive(pi.Name, 0);

							if (_db != null)
							{
								db.remData(pi.Name, 0);
							}
						}
					}
				}
			}

			/// <summary>
			/// Creates the mapped type through its assembly by full name. A name with no metadata
			/// gives null.
			/// </summary>
			public object CreateByTypeName(string name)
			{
				UgoTypeInfo ti = ToolwareModule.UgoDataBank.GetUgoTypeByName(name);
				if (ti != null)
				{
					return ti.type.Assembly.CreateInstance(ti.type.FullName);
				}

				return null;
			}
		}
	}
}
