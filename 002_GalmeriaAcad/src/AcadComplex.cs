using System;
using System.Collections.Generic;
using Galmeria.Common.Nets;
using Galmeria.Studio.Utils;

namespace Galmeria.Acad
{
	[Serializable]
	public class AcadComplex : AcadNode
	{
        /// <summary>
        /// Format number of this serialized class, used for class conversion.
        /// </summary>
        public const int version = 2; //for class conversion

		private int _drawContextCounter;
		private IWsWoWrapper _drawContext;

		#region class ComplexHelpers
		/// <summary>
		/// Reference-counted: only the outermost call opens a wrapper on AcId, and nested calls
		/// reuse it. Every call needs a matching EndUpdate.
		/// </summary>
		public void BeginUpdate()
		{
			_drawContextCounter++;

			if (_drawContext != null)
				return;

			_drawContext = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
			_drawContext.workWith(AcId);
			_drawContext.Open();
		}

		public void EndUpdate()
		{
			_drawContextCounter--;

			// The wrapper is closed only when the count returns to zero, e.g. at depth 2 the first
			// EndUpdate leaves it open.
			if (_drawContextCounter > 0)
				return;
				
			_drawContext.Close();
			_drawContext.Dispose();
            _drawContext = null;
		}

		#endregion
		
		#region class Contents
		
		public enum ComplexGripMode { OWN_GRIPS, OBJ_GRIPS };
		
		/// <summary>
		/// Занимаемое место
		/// если true, то при расчете баундбокса учитыватся комплекс 
		/// </summary>
		private bool _isEntire = true;

		/// <summary>
		/// Независимость 
		/// </summary>
		private bool _isIndependent = true;
		
		/// <summary>
		/// Добавление пунктов в генератор контекстного меню
		/// </summary>
		public virtual void GetContextMenu()
		{
            IAcadCommandRegisterService service = ToolwareModule.AcadServices.Commands;
            service.objCMenu_AddMenuItem("CW_NOTE", "Выноска", 40002, false);
            service.objCMenu_AddMenuItem("CW_SPEC_NOTE", "Спец. Выноска", 40003, false);
            service.objCMenu_AddMenuItem("CW_PROP_ELEM", "Свойства элемента", 40014, false);
            service.objCMenu_AddMenuItem("CW_NOTE_ELEM", "Выноска элемента", 40015, false);
            service.objCMenu_AddMenuItem("CW_SPEC_NOTE_ELEM", "Спец. выноска элемента", 40016, false);

            service.objCMenu_StartPopupMenu("Повернуть");
            service.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_Z", "Комплекс: Вокруг оси Z", 40018, false);
            service.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_X", "Комплекс: Вокруг оси X", 40019, false);
            service.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_Y", "Комплекс: Вокруг оси Y", 40020, false);
            service.objCMenu_EndPopupMenu();
		}
		
		/// <summary>
		/// Аттач сбивает состояние
		/// </summary>
		/// <param name="wo">атачмент</param>
		public override void Attach(IWsWoWrapper wo)
		{
			base.Attach(wo);
			// The flags are taken from the attached object, replacing the defaults of true.
			_isIndependent = wo.Independence;
			_isEntire = wo.ContentIndependence;
			
			try
			{
				// A failure while loading sub-objects is logged and does not stop the attach.
				LoadSubComplexObjects(wo);
			}
			catch (System.Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}
		
		private void LoadSubComplexObjects(IWsWoWrapper wo)
		{
			// из-за того что во время CASE KeepDataFromWO wo может быть не Open 
			ObjectId[] oIdList = wo.getComplexObjList();
			AcadNet net = Net;
			wo.Close();
			try
			{
				ContentList.Clear();
				foreach (ObjectId id in oIdList)
				{
					GlobalId globalId;
                    globalId.handle = ToolwareModule.AcadServices.WoFactory.GetHandleById(id);
					globalId.paperId = wo.GlbId.paperId;
					if (AcadObject.IsWiseObject(globalId))
					{
					    AcadNode acadObj;
						// Children are opened through the complex's net when there is one,
						// otherwise through AcadObject.
						if (net != null)
						    acadObj = net.OpenObject(globalId) as AcadNode;
						else
                            acadObj = AcadObject.OpenObject(globalId, this.Net) as AcadNode;

                        if (acadObj != null)
                            ContentList.Add(acadObj);
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
			wo.Open();
		}
		
		public override void OnSave(IWsWoWrapper wo)
		{
			// Sub-objects are saved before the complex's own data.
			SaveSubObjects(wo);
            base.OnSave(wo);
		}
		
		
		public void SaveSubObjects(IWsWoWrapper wo)
		{
			// из-за того что во время CASE KeepDataFromWO wo может быть не Open 
			wo.Close();
			try
			{
                System.Collections.IList contentList = ContentList;
                // This return is inside the try block, so wo is reopened before it when ContentList
                // is null.
                if (contentList == null)
                {
                    wo.Open();
                    return;
                }
                for (int i = 0; i < contentList.Count; ++i)
				{
					AcadNode acadObj = contentList[i] as AcadNode;
					if (acadObj != null)
                        if(!acadObj.AcId.IsNull)
						    acadObj.Save();
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
			wo.Open();
		}
		

		public override void Save()
		{
			base.Save();
			
			using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
			{
				wo.workWith(AcId);
				wo.Open();
				// The entire flag is written separately, after base.Save, through a short-lived
				// wrapper.
				wo.ContentIndependence = _isEntire;
				wo.Close();
			}
		}

        /// <summary>
        /// Добавляет в комплекс линию
        /// </summary>
        /// <param name="sPoint">Начальная точка линии</param>
        /// <param name="ePoint">Конечная точка линии</param>
        public void addLineToComplex(Point3d sPoint, Point3d ePoint)
        {
            BeginUpdate();
            // Points given to the add methods are relative to the complex centre; e.g. centre
            // (10,0,0) and sPoint (1,2,0) give (11,2,0).
            sPoint += _drawContext.ComplexCenter;
            ePoint += _drawContext.ComplexCenter;
            _drawContext.addLineToComplex(sPoint, ePoint);
            EndUpdate();
        }

        /// <summary>
        /// Добавляет в комплекс прямоугольный параллелепипед
        /// </summary>
        /// <param name="pos">Позиция вставки</param>
        /// <param name="xLen">Размер по оси X</param>
        /// <param name="yLen">Размер по оси Y</param>
        /// <param name="zLen">Размер по оси Z</param>
        public void addBoxToComplex(Point3d pos, double xLen, double yLen, double zLen)
        {
            BeginUpdate();
            pos += _drawContext.ComplexCenter;
            _drawContext.addBoxToComplex(pos, xLen, yLen, zLen);
            EndUpdate();
        }

        /// <summary>
        /// Добавляет в комплекс сферу
        /// </summary>
        /// <param name="pos">Позиция вставки</param>
        /// <param name="radius">Радиус сферы</param>
        public void addSphereToComplex(Point3d pos, double radius)
        {
            BeginUpdate();
            pos += _drawContext.ComplexCenter;
            _drawContext.addSphereToComplex(pos, radius);
            EndUpdate();
        }

        /// <summary>
        /// Добавляет в комплекс усеченный конус
        /// </summary>
        /// <param name="pos">Позиция вставки</param>
        /// <param name="height">Высота конуса</param>
        /// <param name="xRadius">Нижний радиус</param>
        /// <param name="yRadius">Нижний радиус</param>
        /// <param name="topXRadius">Верхний радиус</param>
        public void addFrustumToComplex(Point3d pos, double height, double xRadius, double yRadius, double topXRadius)
        {
            // Unlike the other shapes, the frustum is drawn as a separate entity and then attached
            // with addObjectToComplex.
            Point3d complexPos = GetComplexCenter();
            ObjectId objectId = ToolwareModule.AcadServices.DrawService.addFrustum(String.Empty, pos + complexPos, height, xRadius, yRadius, topXRadius);
            addObjectToComplex(objectId);
        }
        public void addDimensionToComplex(string dimStyle, bool useXAxis, Point3d definingPoint, Point3d leaderEndPoint, Point3d origin, string dimText, double dimScale)
            {
            BeginUpdate();
            Point3d complexPos = _drawContext.ComplexCenter;
            _drawContext.addDimensionToComplex(dimStyle, useXAxis, definingPoint + complexPos, leaderEndPoint + complexPos, origin + complexPos, dimText, dimScale);
            EndUpdate();
        }

        public void addDimensionToComplex(string dimStyle, double rotation, Point3d xLine1Point, Point3d xLine2Point, Point3d dimLinePoint, string dimText, double dimScale)
        {
            BeginUpdate();
            Point3d complexPos = _drawContext.ComplexCenter;
            _drawContext.addDimensionToComplex(dimStyle, rotation, xLine1Point + complexPos, xLine2Point + complexPos, dimLinePoint + complexPos, dimText, dimScale);
            EndUpdate();
        }

        /// <summary>
        /// Добавляет в комплекс существующие примитивы.
        /// Примечание. Данный метод должен использоваться только в исключительных случаях,
        /// если объект уже был добавлен в комплекс, то он не перерисуется
        /// </summary>
        /// <param name="objectId">Идентификатор объекта, добавляемого в комплекс</param>
        public void addObjectToComplex(ObjectId objectId)
        {
            BeginUpdate();
            _drawContext.addObjectToComplex(objectId);
            EndUpdate();
        }

        /// <summary>
        /// Центр комплекса
        /// </summary>
        public Point3d GetComplexCenter()
        {
            BeginUpdate();
            Point3d center = _drawContext.ComplexCenter;
            EndUpdate();
            return center;
        }

        /// <summary>
        /// Добавляет в комплекс текст
        /// </summary>
        /// <param name="pos">Позиция вставки</param>
        /// <param name="direction">Направление текста</param>
        /// <param name="text">Текст</param>
        /// <param name="fontName">Имя шрифта</param>
        /// <param name="fontHeight">Высота шрифта</param>
        public void addTextToComplex(Point3d pos, Point3d direction, string text, string fontName, double fontHeight)
        {
            BeginUpdate();
            pos += _drawContext.ComplexCenter;
            _drawContext.addTextToComplex(pos, direction, text, fontName, fontHeight);
            EndUpdate();
        }

        /// <summary>
        /// Добавляему в комплекс круг
        /// </summary>
        /// <param name="center">Центр окружности</param>
        /// <param name="radius">Радиус окружности</param>
        /// <param name="normal">Вектор нормали</param>
        public void addCircleToComplex(Point3d center, double radius, Point3d normal)
        {
            BeginUpdate();
            center += _drawContext.ComplexCenter;
            _drawContext.addCircleToComplex(center, radius, normal);
            EndUpdate();
        }

        /// <summary>
        /// Добавляем в комплекс эллипс
        /// </summary>
        /// <param name="center">Точка центра эллипса</param>
        /// <param name="normal">Вектор нормали</param>
        /// <param name="majorAxis">Длина большой полуоси</param>
        /// <param name="radiusRatio">Коэффициент длины малой полуоси по сравнению большй. Должен быть не больше 1 и не меньше 0</param>
        public void addEllipseToComplex(Point3d center, Point3d normal, Point3d majorAxis, double radiusRatio)
        {
            BeginUpdate();
            center += _drawContext.ComplexCenter;
            _drawContext.addEllipseToComplex(center, normal, majorAxis, radiusRatio);
            EndUpdate();
        }

        /// <summary>
        /// Добавляем в комплекс дугу
        /// </summary>
        /// <param name="center">Центр окружности</param>
        /// <param name="radius">Радиус окружности</param>
        /// <param name="startAngle">Начальный угол раствора</param>
        /// <param name="endAngle">Конечный угол раствора</param>
        public void addArcToComplex(Point3d center, double radius, double startAngle, double endAngle)
        {
            BeginUpdate();
            center += _drawContext.ComplexCenter;
            _drawContext.addArcToComplex(center, radius, startAngle, endAngle);
            EndUpdate();
        }

        /// <summary>
        /// Скалирует объекты комплекса с использованием коэффициента скалирования
        /// </summary>
        /// <param name="scaleFactor">Коэффициент скалирования</param>
        public void ScaleView(double scaleFactor)
        {
            BeginUpdate();
            _drawContext.ComplexScaleView(scaleFactor);
            EndUpdate();
        }

        /// <summary>
        /// Вращает объекты комплекса вокруг начала координат
        /// </summary>
        /// <param name="direction">Направление вращения. 
        /// Числовые значения вектора задают локальные координаты вращения: 
        /// координата x задает угол вращения вокруг оси x, 
        /// координата y — вокруг оси y, 
        /// координата z — вокруг оси z
        /// </param>
        public void Rotate(Point3d direction)
        {
            BeginUpdate();
            _drawContext.ComplexRotate(direction);
            EndUpdate();
        }

        /// <summary>
        /// Вращает объекты комплекса
        /// </summary>
        /// <param name="angle">Угол поворота</param>
        /// <param name="rotAxe">Ось вращения</param>
        public void Rotate(double angle, Point3d rotAxe)
        {
            BeginUpdate();
            _drawContext.ComplexRotate(angle, rotAxe);
            EndUpdate();
        }

        /// <summary>
        /// Устанавливает границы габаритов комплекса
        /// </summary>
        /// <param name="minPoint">Минимальная точка объекта</param>
        /// <param name="maxPoint">Максимальная точка объекта</param>
        public void CalcBoundBox(out Point3d minPoint, out Point3d maxPoint)
        {
            minPoint = new Point3d();
            maxPoint = new Point3d();
            BeginUpdate();
            _drawContext.calcComplexBoundBox(ref minPoint, ref maxPoint);
            EndUpdate();
        }

        /// <summary>
        /// Устанавливает границы габаритов комплекса
        /// </summary>
        /// <param name="minPoint">Минимальная точка объекта</param>
        /// <param name="maxPoint">Максимальная точка объекта</param>
        public void GetBoundBox(out Point3d minPoint, out Point3d maxPoint)
        {
            minPoint = new Point3d();
            maxPoint = new Point3d();
            BeginUpdate();
            _drawContext.getComplexBoundBox(ref minPoint, ref maxPoint);
            EndUpdate();
        }

        /// <summary>
        /// Удаляет все объекты из комплекса. Не стирает объекты !
        /// </summary>
        public void ClearComplex()
        {
            // Detaches every primitive but leaves the entities in the drawing; Clear erases them.
            BeginUpdate();
            ObjectId[] objectsInComplex = _drawContext.getComplexObjList();
            for (int i = 0; i < objectsInComplex.Length; i++)
            {
                _drawContext.remObjectFromComplex(objectsInComplex[i]);
            }
            EndUpdate();
        }

        /// <summary>
        /// Позиция комплекса
        /// </summary>
        public Point3d ComplexPosition
        {
            get
            {
                BeginUpdate();
                Point3d result = _drawContext.ComplexCenter;
                EndUpdate();
                return result;
            }
            set
            {
                BeginUpdate();
                _drawContext.ComplexCenter = value;
                EndUpdate();
            }
        }

        /// <summary>
        /// Возвращает список объектов входящих в комплекс.
        /// </summary>
        public List<ObjectId> GetComplexObjList()
        {
            List<ObjectId> resultList = new List<ObjectId>();
            BeginUpdate();
            resultList.AddRange(_drawContext.getComplexObjList());
            EndUpdate();
            return resultList;
        }

        /// <summary>
        /// Комплекс или объекты комплекса определяют грипы 
        /// </summary>
        public ComplexGripMode GripMode
        {
            get
            {
                // The engine flag true means OWN_GRIPS and false means OBJ_GRIPS.
                ComplexGripMode gripMode = ComplexGripMode.OWN_GRIPS;
                BeginUpdate();
                if (_drawContext.ComplexGripMode)
                    gripMode = ComplexGripMode.OWN_GRIPS;
                else
                    gripMode = ComplexGripMode.OBJ_GRIPS;
                EndUpdate();
                return gripMode;
            }
            set
            {
                BeginUpdate();
                if (value == ComplexGripMode.OWN_GRIPS)
                    _drawContext.ComplexGripMode = true;
                else
                    _drawContext.ComplexGripMode = false;
                EndUpdate();
            }
        }

		/// <summary>
		/// Независимость 
		/// </summary>
		public virtual bool IsIndependent
		{
			get
			{
				return _isIndependent;
			}
		}
		
		/// <summary>
		/// Занимаемое место
		/// если true, то при расчете баундбокса учитыватся комплекс 
		/// </summary>
		public virtual bool IsEntire
		{
			get
			{
				return _isEntire;
			}
			set
			{
				_isEntire = value;
			}
		}
		
		/// <summary>
		/// Returns only the children's sub-nodes, never the complex itself.
		/// </summary>
		public override List<Galmeria.Common.Nets.INode> GetSubNodes()
		{
			List<Galmeria.Common.Nets.INode> result = new List<Galmeria.Common.Nets.INode>();
			List<AcadNode> children = GetChildren<AcadNode>(typeof(AcadNode));
			foreach(AcadNode child in children)
			{
				result.AddRange(child.GetSubNodes());
			}
			return result;
		}

        public void Clear()
        {
            List<ObjectId> _childrenIdList = new List<ObjectId>(); //список примитивов
            try
            {                
                // The list is read and the complex emptied inside one update; the finally block
                // balances this BeginUpdate.
                BeginUpdate();
                _childrenIdList = GetComplexObjList(); // получить список примитивов
                ClearComplex();
            }
            finally
            {
                EndUpdate();
            }

            // The entities are erased only after they have been detached from the complex and the
            // context has been released.
            foreach (var childObjectId in _childrenIdList)
            {
                ToolwareModule.ObjFactory.EraseEntity(childObjectId);//удалить каждый из приимитивов
            }
        }
		#endregion
	}
}
