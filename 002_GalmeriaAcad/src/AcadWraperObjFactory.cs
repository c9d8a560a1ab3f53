/*
 * Builds drawing objects through the WoCreator wrappers, wraps each one in an AcadNode subclass
 * chosen by type or type id, and fires creation events so listeners can react. The main
 * interactive path is createFromUgoBase, which shows the selection dialog and hands the chosen
 * item to SetUgoObject; that method places copies, binds each to a node in CreateDevice, adds it
 * to a shared net and optionally assigns a database id. A keyboard hook sets a Shift flag while
 * selection and placement run, and SetUgoObject reads it to decide whether to keep placing.
 * Connector, fitting, text, contour, region, table and complex creators follow the same shape: get
 * a wrapper, copy its GlbId into the node, then Save.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Platform.ModuleBase;
using System.Windows.Forms;

namespace Galmeria.Acad
{
    public class AcadWraperObjFactory : CwComponent
    {
	    /// <summary>
	    /// Types listed here make SetUgoObject set UgoModifier on the selected data before
	    /// placement; callers fill the list, since the backing field is readonly but the list
	    /// itself can be changed.
	    /// </summary>
	    public List<Type> ForcedModifierTypes { get { return _forcedModifierTypes; } }
	    
	    [NotCheckedFieldOrPropCwComponent]
	    private UserActivityHook _hook;
	    [NotCheckedFieldOrPropCwComponent]
	    private bool             _isShiftPressed;
	    [NotCheckedFieldOrPropCwComponent]
	    private readonly List<Type> _forcedModifierTypes = new List<Type>();
	    
	    /// <summary>
	    /// Lazily builds the hook once, subscribes KeyDown, and stops it at once, so keys are
	    /// watched only between the Start and Stop calls in createFromUgoBase.
	    /// </summary>
	    public UserActivityHook Hook
	    {
	    	get
	    	{
			if (_hook == null)
			{
			    _hook = new UserActivityHook(false, true);
			    _hook.KeyDown += new KeyEventHandler(KeyDown);
			    _hook.Stop();
			}
			return _hook;
	    	}
	    }
	    
	    /// <summary>
	    /// Reacts only to the left or right Shift key and never clears the flag, so a single press
	    /// keeps it true for the rest of the current createFromUgoBase call.
	    /// </summary>
	    private void KeyDown(object sender, KeyEventArgs e)
	    {
			if (e.KeyCode == Keys.LShiftKey || e.KeyCode == Keys.RShiftKey)
			{
				_isShiftPressed = true;
			}
	    }

		
		/// <summary>
		/// Raised once per SetUgoObject call with the whole list of created nodes, and only when at
		/// least one node was made.
		/// </summary>
		public event EventHandler ShowObjectCreated;
		/// <summary>
		/// Raised per object by most creators; several of them open and save a node only when this
		/// event has subscribers.
		/// </summary>
		public event EventHandler ObjectCreated;
		public event EventHandler TextObjectCreated;
		public event EventHandler UgoCreated;

		/// <summary>
		/// Создает экземпляр объекта путем выбора технологического элемента
		/// из ToolWare, с помощью диалогового окна ("Готовые проекты").
		/// </summary>
		public List<AcadNode> createFromUgoBase(bool isShowDbAgent, Type objType)
		{
		    // Cleared before the hook starts, so a Shift press from an earlier call cannot cause
		    // repeated placement.
		    _isShiftPressed = false;
		    try
		    {
		        // The hook and the ugo action stay on through both the dialog and the placement in
		        // SetUgoObject, and the finally block turns both off even if either step throws.
		        Hook.Start(false, true);
		        ToolwareModule.UgoBase.enableUgoAction();
		        WoUgoData selUgo;
		        // если задан тип объекта - фильтруем выбор по нему
		        bool selected;
		        // With a type, the dialog is limited to entries whose type id matches
		        // ToolwareModule.UgoTypes.GetTypeId(objType); with null, every entry is offered.
		        if (objType != null)
		        {
		            int typeId = ToolwareModule.UgoTypes.GetTypeId(objType);
		            selected = ToolwareModule.UgoBase.ShowUgoBase(out selUgo, typeId, isShowDbAgent);
		        }
		        else
		        {
		            selected = ToolwareModule.UgoBase.ShowUgoBase(out selUgo, isShowDbAgent);
		        }
		        if (selected)
		        {
		            return SetUgoObject(selUgo, isShowDbAgent);
		        }
		        // Returns null when nothing is selected, whereas SetUgoObject returns an empty
		        // list when nothing could be placed.
		        return null;
		    }
		    finally
		    {
		        ToolwareModule.UgoBase.disableUgoAction();
		        Hook.Stop();
		    }
		}

		/// <summary>
		/// Creates an empty wrapper from a ugo id and type, moves and rotates it to pos, binds a
		/// new objType instance to it and adds that node to net, or to a fresh net when net is
		/// null; returns null when no wrapper is made.
		/// </summary>
		public AcadNode CreateObject(AcadNet net, ObjectId ugoId, Type objType, Point3d pos, double rotAngle, Point3d rotAxeVector)
		{
			IWsWoWrapper woWrapper = ToolwareModule.WoCreator.CreateEmptyObject(ugoId, objType);
			if (woWrapper == null)
				return null;
			// objType must name an AcadNode subclass with a parameterless constructor, otherwise
			// the method throws.
			AcadNode acadObject = objType.Assembly.CreateInstance(objType.FullName) as AcadNode;
			if (acadObject == null)
				throw new Exception("Invalid cad object Type");
			using (woWrapper)
			{
				// The wrapper is positioned and closed before CreateDevice, because CreateDevice
				// opens it again itself to attach the node.
				woWrapper.Open();
				woWrapper.Center = pos;
				woWrapper.rotateElement(rotAngle, rotAxeVector);
				woWrapper.WoDrive.ScaleFactor = woWrapper.WoDrive.ScaleFactor;
				woWrapper.Close();
				if (net == null)
				    net = AcadNet.NewNet();
				CreateDevice(acadObject, woWrapper);//--- создал ObjectId
				net.AddNetNode(acadObject);
				// Called after AddNetNode, so default data is set with the node already in its
				// net; CreateDevice has called it once before.
				acadObject.SetDefaultObjectData();
			}
			if (ObjectCreated != null)
				ObjectCreated(this, new ObjectArg(acadObject));
			return acadObject;
		}
        /// <summary>
        /// Same steps as the other overload, but the empty wrapper is built from the ugo data
        /// alone; objType is used only to create the node.
        /// </summary>
        public AcadNode CreateObject(AcadNet net, WoUgoData ugoData, Type objType, Point3d pos, double rotAngle, Point3d rotAxeVector)
        {
            IWsWoWrapper woWrapper = ToolwareModule.WoCreator.CreateEmptyObject(ugoData);
            if (woWrapper == null)
                return null;
            AcadNode acadObject = objType.Assembly.CreateInstance(objType.FullName) as AcadNode;
            if (acadObject == null)
                throw new Exception("Invalid cad object Type");
            using (woWrapper)
            {
                woWrapper.Open();
                woWrapper.Center = pos;
                woWrapper.rotateElement(rotAngle, rotAxeVector);
                woWrapper.WoDrive.ScaleFactor = woWrapper.WoDrive.ScaleFactor;
                woWrapper.Close();
                if (net == null)
                    net = AcadNet.NewNet();
                CreateDevice(acadObject, woWrapper);//--- создал ObjectId
                net.AddNetNode(acadObject);
                acadObject.SetDefaultObjectData();
            }
            if (ObjectCreated != null)
                ObjectCreated(this, new ObjectArg(acadObject));
            return acadObject;
        }

        /// <summary>
        /// Places one or more copies of the selected item under a document lock, binds each copy to
        /// a node of the item's element type, and returns the nodes.
        /// </summary>
        private List<AcadNode> SetUgoObject(WoUgoData ugoData, bool isShowDbAgent)
        {
            try
            {
                ToolwareModule.AcadServices.Documents.lockCurDoc();

                AcadNet net = AcadNet.NewNet();
                List<AcadNode> res = new List<AcadNode>();

                // This node is only a probe used to test its runtime type against
                // ForcedModifierTypes; it is thrown away before placement starts.
                if (ugoData.UgoElemTypeId > 0)
                {
                    var node = createAcadWrapperByTypeId(ugoData.UgoElemTypeId);
                    if (node != null)
                    {
                        if (ForcedModifierTypes.Contains(node.GetType()))
                        {
                            ugoData.UgoModifier = true;
                        }
                    }
                }

                // Each pass creates one object; the loop repeats while the Shift flag is set, and
                // because the flag is never cleared here, after one press it ends only when
                // CreateObject returns null or no node can be built for the type id.
                do
                {
                	IWsWoWrapper wow = ToolwareModule.WoCreator.CreateObject(ugoData);
                	if (wow == null)
                		break;
                	try
                	{
                		// A type id of zero or less means a plain graphic with no node: only
                		// UgoCreated is raised and nothing is added to res.
                		if (ugoData.UgoElemTypeId <= 0)
		                {
		                    if (UgoCreated != null)
		                        UgoCreated(this, new ObjectArg(wow));
		                }
		                else
		                {
		                    // A new node is built on every pass, so each placed copy gets its own
		                    // wrapper object in the shared net.
		                    AcadNode node = createAcadWrapperByTypeId(ugoData.UgoElemTypeId);
		                    if (node == null)
		                        break;
		                    CreateDevice(node, wow);//--- создал ObjectId
		                    net.AddNetNode(node);
		                    res.Add(node);
		                }
                	}
                	finally
                	{
                		// The wrapper is disposed even on the break path, once the node has been
                		// attached or the node could not be made.
                		if (wow != null)
		                    wow.Dispose();
                	}
	                
                } while (_isShiftPressed);


                // -1 marks "no database id chosen"; only the first node is offered to the user,
                // and the id picked for it is then applied to all nodes.
                int id = -1;
                //отображение панели выбора в БД объектов
                if (res.Count > 0)
                {
                    AcadNode node = res[0];
                    // The direct cast requires the first node to implement IRefToDb; the choice is
                    // offered only when isShowDbAgent is true and the node already has a RefToDb.
                    if (isShowDbAgent && (((IRefToDb)node).RefToDb != null))
                        id = ToolwareModule.DatabaseProxy.SetObjectDbIdByUser(node, ugoData.DbFilter);
                }
                // Example: three copies placed and the user picks id 42, so each copy with
                // IDbIdProvider gets DbId 42 and is defaulted and saved again; if id stays -1, the
                // nodes keep the state CreateDevice saved and only ObjectCreated is raised.
                foreach (AcadNode node in res)
                {
                    if (id != -1)
                    {
                        if (node is IDbIdProvider)
                            (node as IDbIdProvider).DbId = id;

                        node.SetDefaultObjectData();
                        node.Save();
                    }
                    if (node != null && ObjectCreated != null)
                        ObjectCreated(this, new ObjectArg(node));
                }

                if (ShowObjectCreated != null && res.Count > 0)
                {
                    ShowObjectCreated(this, new ObjectArg(res));
                }

                return res;
            }
            finally
            {
                // Unlocked in finally so the document is released on every return or exception
                // after lockCurDoc.
                ToolwareModule.AcadServices.Documents.unlockCurDoc();
            }
        }

		/// <summary>
		/// Отображает Агент правой панели Toolware в режиме выбора объекта БД
		/// </summary>
		public void showDbAgent()
		{
		    // Passes null as the type, so no type filter is given to the selection.
		    ToolwareModule.DatabaseProxy.SelectDbObject(null);
		}

		/// <summary>
		/// добавление коннектора
		/// </summary>
		public GlobalId createConnector(Type objType)
		{
		    // Returns default(GlobalId) when no connector wrapper is made; otherwise it returns
		    // the wrapper's GlbId whether or not a node was opened.
		    IWsWoWrapper wo = ToolwareModule.WoCreator.CreateEmptyConnector(objType);

		    if (wo == null)
			 return default(GlobalId);

		    using (wo)
		    {
			        // With no ObjectCreated subscribers, no node is opened, added to a net or
			        // saved here.
			        if (ObjectCreated != null)
			        {
			            AcadNet net = AcadNet.NewNet();
			            AcadNode node = AcadObject.OpenObject(wo.GlbId) as AcadNode;
			            if (node != null)
			            {
			                net.AddNetNode(node);
			                node.Save();
			                node.SetDefaultObjectData();
			                ObjectCreated(this, new ObjectArg(node));
			                // Saved again after the event, so values handlers set on the node are
			                // stored as well.
			                node.Save();
			            }
			        }
			    return wo.GlbId;
		    }
		}
		
		public GlobalId createConnector(bool showDb)
		{
		    // Unlike the Type overload, the connector already gets a node and database id from
		    // SelectDbConnector before the event branch runs.
		    IWsWoWrapper wow = ToolwareModule.WoCreator.addConnector();
		    if (wow == null)
			 return default(GlobalId);
		    using (wow)
		    {
			        // Binds a connector node to the wrapper, and when showDb is true may ask the
			        // user for a database object first.
			        SelectDbConnector(wow, showDb);
			
				    if (ObjectCreated != null)
				    {
				        AcadNet net = AcadNet.NewNet();
				        AcadNode node = AcadObject.OpenObject(wow.GlbId) as AcadNode;
				        if (node != null)
				        {
				            net.AddNetNode(node);
				            node.Save();
				            node.SetDefaultObjectData();
				            ObjectCreated(this, new ObjectArg(node));
				            node.Save();
				        }
				    }
			    return wow.GlbId;
		    }
		}
		
		public GlobalId createCurveConnector(bool showDb)
		{
		    // Same as createConnector(bool) but for a curve connector; the node is saved only
		    // once, before the event, so handler changes are not saved here.
		    IWsWoWrapper wow = ToolwareModule.WoCreator.addCurveConnector();
		    if (wow == null)
		        return default(GlobalId);
		    using (wow)
		    {
				    SelectDbConnector(wow, showDb);
				    if (ObjectCreated != null)
				    {
				        AcadNet net = AcadNet.NewNet();
				        AcadNode node = AcadObject.OpenObject(wow.GlbId) as AcadNode;
				        if (node != null)
				        {
				            net.AddNetNode(node);
				            node.SetDefaultObjectData();
				            node.Save();
				            ObjectCreated(this, new ObjectArg(node));
				        }
				    }
			    return wow.GlbId;
		    }
		}

		/// <summary>
		/// создает вертикальный коннектор
		/// </summary>
		public void createVertConnector()
		{
		    // Creates and binds a vertical connector with the database choice always offered;
		    // returns nothing and raises no event.
		    IWsWoWrapper wow = ToolwareModule.WoCreator.addVerticalConnector();
		    if (wow == null)
		        return;
		    using (wow)
		    {
		        SelectDbConnector(wow, true);
		    }
		}
		
		/// <summary>
		/// добавление узла (корпус внутреннего водостока с переходом раструбов, ремонтная часть, тройник и т.д.)
		/// </summary>
		public GlobalId createFitting() 
		{
			// The fitting class comes from the settings' FittDataId; the node only receives the
			// new wrapper's GlbId and is saved, with no Create, Attach or net.
			int fittId = ToolwareModule.WoCreator.WoDataSettings.FittDataId;
			Type fittType = ToolwareModule.UgoTypes.GetTypeById(fittId);
			AcadNode fittNode = fittType.Assembly.CreateInstance(fittType.FullName) as AcadNode;
			if (fittNode ==null)
				return default(GlobalId);
		    IWsWoWrapper fittFctory = ToolwareModule.WoCreator.addFitting(true);
		    using(fittFctory)
		    {
		        if (fittFctory == null)
		            return default(GlobalId);
			    // The null check sits inside the using block, and the method returns
			    // default(GlobalId) when no fitting wrapper is made.
			    fittNode.AcId = fittFctory.GlbId;
			    fittNode.Save();
			    return fittFctory.GlbId;
		    }
		}
		
		/// <summary>
		/// добавление узла (корпус внутреннего водостока с переходом раструбов, ремонтная часть, тройник и т.д.) в заданную точку в Autocad
		/// </summary>
		/// <param name="point"> точка вставки</param>
		public GlobalId createFitting(Point3d point) 
		{
			int fittId = ToolwareModule.WoCreator.WoDataSettings.FittDataId;
			Type fittType = ToolwareModule.UgoTypes.GetTypeById(fittId);
			AcadNode fittNode = fittType.Assembly.CreateInstance(fittType.FullName) as AcadNode;
			if (fittNode ==null)
				return default(GlobalId);

		    // Stays default when no wrapper is made, so callers receive an empty id.
		    GlobalId newId = default(GlobalId);
		    IWsWoWrapper fittFctory = ToolwareModule.WoCreator.addFitting(false);
		    using(fittFctory)
		    {
		        if (fittFctory == null)
		            return newId;
		        // The wrapper must be opened before Element.Center can be set to the insertion
		        // point and closed after.
		        fittFctory.Open();
		        fittFctory.Element.Center = point;
		        fittFctory.Close();
		        fittNode.AcId = fittFctory.GlbId;
		        fittNode.Save();
		        newId = fittFctory.GlbId;
		    }
		    return newId;
		}
		
		/// <summary>
		/// создает объект "Выносной элемент"
		/// </summary>
		public AcadNode createCircleText(Type classType)
		{
		    // Creates the node, asks the creator for a circle-text object with the class's
		    // registered type name and id, and links the two through GlbId; returns null if either
		    // step fails.
		    AcadNode node = classType.Assembly.CreateInstance(classType.FullName) as AcadNode;
		    if (node == null)
		        return null;
		    int typeId = ToolwareModule.UgoTypes.GetTypeId(classType);
		    string typeName = ToolwareModule.UgoTypes.GetTypeName(classType);
		    using (IWsWoWrapper fact = ToolwareModule.WoCreator.createCircleText(typeName, typeId))
		    {
		        if (fact == null)
		            return null;
		        node.AcId = fact.GlbId;
		        node.Save();
		        return node;
		    }
		}
		
		/// <summary>
		/// создает объект "Контур"
		/// </summary>
		public AcadNode createContour(Type classType, bool isRect)
		{
		    AcadNode node = classType.Assembly.CreateInstance(classType.FullName) as AcadNode;
		    if (node == null)
		        return null;
		    int typeId = ToolwareModule.UgoTypes.GetTypeId(classType);
		    string typeName = ToolwareModule.UgoTypes.GetTypeName(classType);
		    // isRect is passed through to the creator; the node gets default data while the
		    // wrapper is still open.
		    using (IWsWoWrapper fact = ToolwareModule.WoCreator.createContour(typeName, typeId, isRect))
		    {
		        if (fact == null)
		            return null;
		        node.AcId = fact.GlbId;
		        node.SetDefaultObjectData();
		    }
		
		    // When circles are off for new contours, the flag is cleared before the first Save, so
		    // the stored contour starts without one.
		    if (!IsShowContourCircleOnCreate)
		    {
		        AcadContour cont = node as AcadContour;
		        if (cont != null)
		            cont.IsCircleNote = false;
		    }
		    node.Save();
		
		    // The event receives a freshly opened object from a new net, not the node returned to
		    // the caller.
		    AcadObject newobj = AcadNet.NewNet().OpenObject(node.AcId);
		    // отображаем свойства на закладке "Характеристики" редактора свойств
		    if (newobj != null && ObjectCreated != null)
		        ObjectCreated(this, new ObjectArg(newobj));
		
		    return node;
		}
		
		/// <summary>
		/// создает объект "Текстовое обозначение"
		/// </summary>
		public AcadNode createTextElement(Type classType)
		{
		    AcadNode node = classType.Assembly.CreateInstance(classType.FullName) as AcadNode;
		    if (node == null)
		        return null;
		    int typeId = ToolwareModule.UgoTypes.GetTypeId(classType);
		    string typeName = ToolwareModule.UgoTypes.GetTypeName(classType);
		    using (IWsWoWrapper fact = ToolwareModule.WoCreator.createTextElement(typeName, typeId))
		    {
		        if (fact == null)
		            return null;
		        node.AcId = fact.GlbId;
		        node.Save();
		    }
		
		    // Text objects raise TextObjectCreated instead of ObjectCreated.
		    if (TextObjectCreated != null)
		        TextObjectCreated(this, new ObjectArg(node));
		
		    return node;
		}

		public AcadNode CreateRegionElement(Type classType)
		{
		    // Same steps as createCircleText, but builds a region element.
		    AcadNode node = classType.Assembly.CreateInstance(classType.FullName) as AcadNode;
		    if (node == null)
		        return null;
		    int typeId = ToolwareModule.UgoTypes.GetTypeId(classType);
		    string typeName = ToolwareModule.UgoTypes.GetTypeName(classType);
		    using (IWsWoWrapper fact = ToolwareModule.WoCreator.createRegionElement(typeName, typeId))
		    {
		        if (fact == null)
		            return null;
		        node.AcId = fact.GlbId;
		        node.Save();
		        return node;
		    }
		}

		/// <summary>
		/// создает объект "Табличная заливка"
		/// </summary>
		public AcadNode CreateDotField(Type classType)
		{
			AcadNode node = classType.Assembly.CreateInstance(classType.FullName) as AcadNode;
			if (node == null)
				return null;
			int typeId = ToolwareModule.UgoTypes.GetTypeId(classType);
			// Only the type id is passed to the creator; no type name is looked up here.
			using (IWsWoWrapper fact = ToolwareModule.WoCreator.CreateDotField(typeId))
			{
				if (fact == null)
					return null;
				node.AcId = fact.GlbId;
				node.SetDefaultObjectData();
				node.Save();
			}
			AcadObject newobj = AcadNet.NewNet().OpenObject(node.AcId);
			// отображаем свойства на закладке "Характеристики" редактора свойств
			if (newobj != null && ObjectCreated != null)
				ObjectCreated(this, new ObjectArg(newobj));
			// Returns the reopened object, not the node built above, so the result is null if the
			// reopen fails or yields a non-AcadNode.
			return newobj as AcadNode;
		}

		/// <summary>
		/// создает объект "Табличный текст"
		/// </summary>
		public bool createTextTable(AcadTextTable table, bool selPos)
		{
			// The caller owns the table; its TableData and selPos go to the creator, and the table
			// receives the new GlbId and is saved.
			int typeId = ToolwareModule.UgoTypes.GetTypeId(table.GetType());
			string typeName = ToolwareModule.UgoTypes.GetTypeName(table.GetType());
			using (IWsWoWrapper fact = ToolwareModule.WoCreator.createTextTable(typeName, typeId, table.TableData, selPos))
			{
				if (fact == null)
				    return false;
				table.AcId = fact.GlbId;
				table.Save();
			}
			return true;
		}
		
		/// <summary>
		/// создает объект "Комплекс"
		/// </summary>
		public AcadNode CreateComplexElement(Type classType, List<ObjectId> subObjIds, Point3d pos) 
		{
		    // An empty list returns null here; only the point-only overload creates a complex with
		    // no sub-objects.
		    if (subObjIds.Count <= 0)
		        return null;
			return CreateComplexElementPrivate(classType, subObjIds, pos);
		}

		/// <summary>
		/// создает объект "Комплекс" в указанной точке
		/// </summary>
		public AcadNode CreateComplexElement(Type classType, Point3d pos) 
		{
		    // Passes an empty list on purpose so the private method builds a complex that holds no
		    // members.
		    return CreateComplexElementPrivate(classType, new List<ObjectId>(), pos);
		}
		
		private AcadNode CreateComplexElementPrivate(Type classType, List<ObjectId> subObjIds, Point3d pos) 
		{
			AcadNode  node      = classType.Assembly.CreateInstance(classType.FullName) as AcadNode;
		    string    typeName  = null;
			int       typeId    = -1;
			typeName = ToolwareModule.UgoTypes.GetTypeName(classType);
			typeId = ToolwareModule.UgoTypes.GetTypeId(classType);

		    // The id is read before the try, so it refers to the wrapper created by
		    // CreateEmptyComplex.
		    GlobalId elemGUID;
		    using (IWsWoWrapper fact = ToolwareModule.WoCreator.CreateEmptyComplex(typeId))
		    {
		        elemGUID = fact.GlbId;
		        try
		        {
                        // Order matters: open, start complex creation, set the data type, set the
                        // center, lay out the cells, then add members.
                        fact.Open();
                        fact.initComplexCreate();
                        if (!string.IsNullOrEmpty(typeName))
                        {
                            fact.SetDataType(typeName);
                        }

		                // устанавливаем комплексу точку создания и раскладываем ячейки
		                fact.ComplexCenter = pos;
		                fact.processComplexMove();
		                
		                // Null ObjectIds are skipped, so a list of only null ids still yields an
		                // empty complex.
		                for (int i = 0; i < subObjIds.Count; i++)
		                {
		                    if (!subObjIds[i].IsNull)
		                    {
		                        fact.addObjectToComplex(subObjIds[i]);
		                    }
		                }
		        		}		
		            
		            catch (Exception e)
		            {
		                // Any failure during setup is logged and the method returns null; the
		                // finally block still closes the wrapper.
		                Studio.Utils.ExceptionLogger.Log(e);
		                return null;
		            }
		            finally
		            {
		                fact.Close();
		            }
		        
		    }

		    // With a non-null id, the node is bound to it and saved; the method then returns
		    // whatever opens at that id as an AcadNode, which may be null.
		    if (!elemGUID.IsNull)
		    {
		        node.AcId = elemGUID;
		        node.Save();
		    }

            // отображаем свойства на закладке "Характеристики" редактора свойств
		    return AcadObject.OpenObject(elemGUID) as AcadNode;
		}
		
		/// <summary>
		/// создает объект "Комплекс" в указанной точке
		/// </summary>
		public AcadNode CreateComplexElement(Type classType, string userPrompt)
		{
		    // Interactive variant: prints the prompt, asks for a center point, then a selection
		    // set, and returns null if the point is not given or nothing is selected.
		    ToolwareModule.AcadServices.HighlightService.acadConsolePrint("\n" + userPrompt);

		    Point3d centPoint;
		    if (ToolwareModule.AcadServices.Selection.selectUserPoint(out centPoint, "\nУкажите центральную точку комплекса:")!= ErrCode.sOK)
		        return null;

		    GlobalId[] guids = ToolwareModule.AcadServices.Selection.selectEntitySet("\nВыберите набор объектов:");
		    if (guids.Length <= 0)
		        return null;

		    List<ObjectId> subObjects = new List<ObjectId>();
		    foreach (GlobalId objGUID in guids)
		    {
		        // Each selected GlobalId's handle is mapped to a current ObjectId; ids that
		        // resolve to null are dropped, and if all are dropped the list overload returns
		        // null.
		        ObjectId objId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(objGUID.handle);
		        if (!objId.IsNull)
		            subObjects.Add(objId);
		    }
		    return CreateComplexElement(classType, subObjects, centPoint);
		}
		
		/// <summary>
		/// Изменяет тип объекта на существующем Wo
		/// </summary>
		public void ChangeWoType(GlobalId id, int newTypeId)
		{
            // The type name is looked up from the new id, and both the data type name and
            // ObjectDepositId are written while the wrapper is open.
            string typeName = ToolwareModule.UgoTypes.GetTypeName(newTypeId);
		    using (IWsWoWrapper wrap = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
		    {
		        wrap.workWith(id);
		        wrap.Open();
		        wrap.ChangeDataType(typeName);
                wrap.ObjectDepositId = newTypeId;
		        wrap.Close();
		    }
		}
		
		/// <summary>
		/// Lookup exceptions are swallowed, so an unknown type id gives null rather than an error.
		/// </summary>
		private AcadNode createAcadWrapperByTypeId(int typeId)
		{
			Type type = null;
			try
			{
				type = ToolwareModule.UgoTypes.GetTypeById(typeId);
			}
			catch (Exception)
			{}
			if (type == null)
				return null;
		    return createAcadWrapper(type);
		}

		private AcadNode createAcadWrapper(Type type)
		{
			// Returns null when the type is not an AcadNode; CreateInstance needs a public
			// parameterless constructor.
			AcadNode node = type.Assembly.CreateInstance(type.FullName) as AcadNode;
			return node;
		}

	    /// <summary>
	    /// Order matters: Create first, Attach only while the wrapper is open, then default data
	    /// and Save after Close.
	    /// </summary>
	    private void CreateDevice(AcadNode device, IWsWoWrapper wo)
	    {
		    device.Create();
		    wo.Open();
		    device.Attach(wo);
		    wo.Close();
		    device.SetDefaultObjectData();
		    device.Save();
	    }

		/// <summary>
		    /// выбор объекта БД и обновление параметров объекта
		    /// </summary>
		    private void SelectDbConnector(IWsWoWrapper wo, bool showDb) 
		    {
                if (wo == null)
                    return;

                // 1 ищем тип объекта базы данных по типу фабрики WO технологического элемента   
                Type refTypeDigital = ToolwareModule.WoCreator.WoDataSettings.ConnType;
                // Stays null unless a connector type is configured and showDb is true, in which
                // case the user's chosen object, if any, supplies the id.
                IDbObject objDig = null;
                if (refTypeDigital != null)
                {
                    if (showDb)
                        objDig = ToolwareModule.DatabaseProxy.SelectDbObject(refTypeDigital) as IDbObject;
                }

                // создаем экземпляр нового объекта
                AcadNode node = null;

                // создаем экземпляр нового объекта
                int typeId = ToolwareModule.WoCreator.WoDataSettings.ConnDataId;
                // The node class comes from the settings' ConnDataId, independent of the database
                // type ConnType.
                Type typeClass = ToolwareModule.UgoTypes.GetTypeById(typeId);
                node = typeClass.Assembly.CreateInstance(typeClass.FullName) as AcadNode;

                // записываем id объекта БД в создаваемый объект
                if (objDig != null && node is IDbIdProvider)
                {
                    (node as IDbIdProvider).DbId = objDig.DbId;
                }

                // производим редактирование базы данных
                CreateDevice(node, wo);
            }

            /// <summary>
            /// Признак того, показывать ли панель свойств при создании объекта (На левой панели инструментов)
            /// </summary>
            public bool IsShowPropPageOnCreate
            {
                // A stored flag with no other use in this class.
                get { return _isShowPropPageOnCreate; }
                set { _isShowPropPageOnCreate = value; }
            }
            [NotCheckedFieldOrPropCwComponent]
            private bool _isShowPropPageOnCreate = false;
            /// <summary>
            /// Признак того, отображать ли кружочек при создании объекта "Контур" (На левой панели инструментов)
            /// </summary>
            public bool IsShowContourCircleOnCreate
            {
                // Read by createContour when it creates an AcadContour.
                get { return _isShowContourCircleOnCreate; }
                set { _isShowContourCircleOnCreate = value; }
            }
            [NotCheckedFieldOrPropCwComponent]
            private bool _isShowContourCircleOnCreate = true;

            /// <summary>
            /// Opens an existing object by id in a new net and raises ObjectCreated for it; does
            /// nothing when there are no subscribers.
            /// </summary>
            public void SendCreatedEvent(GlobalId objId)
            {
                if (ObjectCreated != null)
                {
                    AcadNet net = AcadNet.NewNet();
                    AcadNode node = AcadObject.OpenObject(objId, null) as AcadNode;
                    if (node != null)
                    {
                        net.AddNetNode(node);
                        node.SetDefaultObjectData();
                        node.Save();
                        ObjectCreated(this, new ObjectArg(node));
                    }
                }
            }
        
            /// <summary>
            /// Создает объект-прототип для объекта определенного типа, с временным объектом базы данных.
            /// Этот прототип предназначен для определения свойств объекта, без SDP прокости и без регистрации в базе данных.
            /// </summary>
            /// <param name="type">Тип создаваемого объекта.</param>
            public object CreateFantomWo(Type type)
            {
                // Activator throws when the type has no public parameterless constructor; a type
                // that is not an AcadNode returns null.
                AcadNode fantomObject = System.Activator.CreateInstance(type) as AcadNode;
                if (fantomObject == null)
                    return null;

                // The node gets the wrapper's GlbId and is saved, but is not attached, put in a
                // net or announced by an event.
                using (IWsWoWrapper woWrapper = ToolwareModule.WoCreator.CreateEmptyObject(type))
                {
                    if (woWrapper == null)
                        return null;
                    fantomObject.AcId = woWrapper.GlbId;
                    fantomObject.Save();
                    return fantomObject;
                }
            }
        
            /// <summary>
            /// Raises ObjectCreated for any object the caller passes in, without opening or saving
            /// it.
            /// </summary>
            public void CreatedObject(object newObj)
            {
                if (ObjectCreated != null)
                    ObjectCreated(this, new ObjectArg(newObj));
            }
            
            /// <summary>
            /// удаление сущности по ObjectId
            /// </summary>
            public void EraseEntity(ObjectId entId)
            {
                // Erases by ObjectId in the active database.
                ToolwareModule.AcadServices.DrawService.EraseEntity(entId);
            }
            
            /// <summary>
		    /// удаление сущности по GlobalId и чертежу
		    /// </summary>
		    public void EraseEntity(GlobalId entId)
		    {
		        try
		        {
		            // A positive paperId switches to that drawing's database first; zero or less
		            // uses the current one.
		            if (entId.paperId > 0)
		            {
		                ToolwareModule.AcadServices.Database.setDataBase(entId.paperId);
		            }
		            ObjectId entityId = ToolwareModule.ArxService.getObjectIdByGlobalId(entId);
		            if (!entityId.IsNull)
		            {
		                ToolwareModule.AcadServices.DrawService.EraseEntity(entityId);
		            }
		        }
		        finally
		        {
		            // remDataBase runs only when setDataBase ran, so the switch and restore stay
		            // paired even if the lookup or erase throws.
		            if (entId.paperId > 0)
		            {
		                ToolwareModule.AcadServices.Database.remDataBase();
		            }
		        }
		    }
    }
}
