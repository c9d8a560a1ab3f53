/*
 * Mirrors the attribute-note settings of one drawing object as editable properties. Attach copies
 * the cached settings from the object's wrapper into private fields. Each property setter stores
 * the new value in its field. When AcId is not null, the setter then opens a fresh wrapper on that
 * object, writes the value and closes it, logging failures rather than throwing. The font is
 * handled differently: it is never cached and is read from or written to the object on each
 * access. The property attributes supply the captions, categories and ordering used when the
 * object is edited.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Utils;

using Point = Galmeria.Acad.Point3d;

using Galmeria.Design;
using Galmeria.Utils.NetLib;

namespace Galmeria.Acad
{
	[TypeAttribute(Text = "Выноска")]
	public class AcadAttributeNote: AcadNode, ISchemaObject
	{
		/// <summary>
		/// These fields cache the object's note settings. Attach fills them, the setters update
		/// them, and the getters return them. Because a setter changes its field before writing, a
		/// failed write leaves the field holding a value the drawing does not have.
		/// </summary>
		private string _text1 = "";
		private string _text2 = "";
		private string _text3 = "";
		private bool _isLine = true;
		private Point _pos;
		private bool _isBorder;
		private double _size;
		/// <summary>
		/// Content reads and writes the list through Value on this wrapper rather than holding the
		/// list directly.
		/// </summary>
		private ClearableEmpty<List<string>> _content = new ClearableEmpty<List<string>>();
		private NoteModeType _noteType = NoteModeType.MND_VIEW;
		private bool _isLeftMode;
		private bool _isUnderlineML;

		public override void Attach(IWsWoWrapper wo)
		{
			base.Attach(wo);
			try
			{
				// All three text parts are fetched in one call through ref parameters.
				wo.get_AttrNoteString(ref _text1, ref _text2, ref _text3);
				_isLine = wo.AttrNoteLine;
				_isBorder = wo.AttrNoteBorder;
				_size = wo.AttrNoteSize;
				_isLeftMode = wo.AttrNoteIsLeft;
				// The type is stored as an int on the object, and the NoteType setter casts it
				// back with (int) when writing.
				_noteType = (NoteModeType)wo.AttrNoteType;
				_isUnderlineML = wo.IsUnderlineML;

				_pos = wo.AttrNotePosition;

				// Clearing first stops a repeated Attach from appending the object's lines to the
				// ones already held.
				Content.Clear();
				Content.AddRange(wo.AttrNoteListContent);
			}
			catch (System.Exception ex)
			{
				// Any failure is logged and swallowed. Fields read before the failing call then
				// hold the object's values, and the rest keep their previous ones.
				ExceptionLogger.Log(ex);
			}
		}

		public Point Position
		{
			get { return _pos; }
			// Every cached setter below follows the same steps: update the field, stop if the node
			// has no object id, otherwise write through a short-lived wrapper.
			set
			{
				_pos = value;

				// Without an object id only the cached value changes and nothing is written to the
				// drawing.
				if (AcId.IsNull)
					return;

				try
				{
					// A new wrapper is used for each write. It is pointed at the object with
					// workWith and opened before the property is set, then closed, and the using
					// block disposes it even if a step throws.
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.AttrNotePosition = value;
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
		}

		[PropertyAttribute(Text = "Основной текст", Category = "1. Содержание"), PropertyOrder(100)]
		public string Text1
		{
			get { return _text1; }
			set
			{
				_text1 = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						// Text parts are only written as a triple, so changing one part also
						// resends the current values of the other two.
						wo.set_AttrNoteString(_text1, _text2, _text3);
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
		}

		[PropertyAttribute(Text = "Числитель", Category = "1. Содержание"), PropertyOrder(101)]
		public string Text2
		{
			get { return _text2; }
			set
			{
				_text2 = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.set_AttrNoteString(_text1, _text2, _text3);
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
		}

		[PropertyAttribute(Text = "Знаменатель", Category = "1. Содержание"), PropertyOrder(102)]
		public string Text3
		{
			get { return _text3; }
			set
			{
				_text3 = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.set_AttrNoteString(_text1, _text2, _text3);
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
		}

		[PropertyAttribute(Text = "Наличие разделительной линии", Category = "3. Характеристики"), PropertyOrder(200)]
		public bool IsLine
		{
			get { return _isLine; }
			set
			{
				_isLine = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.AttrNoteLine = _isLine;
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
		}

		[PropertyAttribute(Text = "Наличие рамки", Category = "3. Характеристики"), PropertyOrder(201)]
		public bool IsBorder
		{
			get { return _isBorder; }
			set
			{
				_isBorder = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.AttrNoteBorder = _isBorder;
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
		}

		[PropertyAttribute(Text = "Высота текста", Category = "2. Свойства текста"), PropertyOrder(300)]
		public double TextSize
		{
			get { return _size; }
			set
			{
				_size = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.AttrNoteSize = _size;
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
		}

		[Editor(typeof(CollectionEditor), typeof(UITypeEditor)),
		PropertyAttribute(Text = "Мультистрочный текст", Category = "1. Содержание"), PropertyOrder(103)]
		public System.Collections.Generic.List<string> Content
		{
			get { return _content.Value; }
			set
			{
				_content.Value = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						// The list is sent as an array snapshot. Later edits made directly to the
						// returned list are not written until Content is assigned again.
						wo.AttrNoteListContent = _content.Value.ToArray();
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}

				// В случае пустого мультистрочного текста переводим выноску в однострочный режим
				if (NoteType == NoteModeType.MLINE_VIEW && IsEmptyContent())
					NoteType = NoteModeType.MND_VIEW;
			}
		}

		/// <summary>
		/// Returns true when no line has text. An empty list, or lines such as "" and null, count
		/// as empty, while a line holding only a space does not.
		/// </summary>
		private bool IsEmptyContent()
		{
			foreach (string s in Content)
				if (!string.IsNullOrEmpty(s))
					return false;

			return true;
		}

		[PropertyAttribute(Text = "Тип выноски", Category = "1. Содержание"), PropertyOrder(104)]
		public NoteModeType NoteType
		{
			get { return _noteType; }
			set
			{
				// The Content setter also assigns this property when multiline text becomes empty,
				// which causes a second write to the object.
				_noteType = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.AttrNoteType = (int)_noteType;
						wo.Close();
					}
				}
				catch (System.Exception ex) { ExceptionLogger.Log(ex); }
			}
		}

		
		[TypeConverter(typeof(ValueListConverter<string>)),
		PropertyOrder(301), PropertyAttribute(Text = "Шрифт", Category = "2. Свойства текста")]
		public string FontName
		{
			// Each read opens the object and returns its current font, or an empty string when
			// there is no object id. Errors from the wrapper are not caught here and reach the
			// caller.
			get
			{
				string fnt = "";
				if (AcId.IsNull)
					return fnt;

				using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
				{
					wo.workWith(AcId);
					wo.Open();
					fnt = wo.AttrNoteFont;
					wo.Close();
				}

				return fnt;
			}
			set
			{
				// Without an object id the new font is dropped, since there is no field to keep
				// it.
				if (AcId.IsNull)
					return;

				using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
				{
					wo.workWith(AcId);
					wo.Open();
					wo.AttrNoteFont = value;
					wo.Close();
				}
			}
		}

		public System.Collections.Generic.List<string> FontNameValues
		{
			get
			{
				// The database is switched to the paper's only when paperId is positive. The
				// finally block undoes that switch even if reading the font list throws, so the
				// two calls stay paired.
				if (AcId.paperId > 0)
					ToolwareModule.AcadServices.Database.setDataBase(AcId.paperId);

				List<string> li = new List<string>();
				try
				{
					li.AddRange(ToolwareModule.AcadServices.DrawService.FontDwgList);
				}
				finally
				{
					if (AcId.paperId > 0)
						ToolwareModule.AcadServices.Database.remDataBase();
				}

				return li;
			}
		}

		public bool LeftMode
		{
			get { return _isLeftMode; }
			set
			{
				// Assigning the current value returns at once and skips the write to the object.
				if (_isLeftMode == value)
					return;

				_isLeftMode = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.AttrNoteIsLeft = _isLeftMode;
						wo.Close();
					}
				}
				catch (System.Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
		}

		[PropertyAttribute(Text = "Режим отображения", Category = "4. Отображение")]
		public LeftModeType Mode
		{
			// Mode holds no state of its own and is a view of LeftMode: true maps to LEFT_MODE and
			// false to RIGHT_MODE.
			get
			{
				if (_isLeftMode)
					return LeftModeType.LEFT_MODE;
				
				return LeftModeType.RIGHT_MODE;
			}
			set
			{
				// Any value other than LEFT_MODE selects right mode.
				if (value == LeftModeType.LEFT_MODE)
					LeftMode = true;
				else
					LeftMode = false;
			}
		}

		[PropertyAttribute(Text = "Полки для мультистрочной выноски", Category = "4. Отображение")]
		public bool IsUnderlineML
		{
			get { return _isUnderlineML; }
			set
			{
				// As with LeftMode, an unchanged value causes no write.
				if (_isUnderlineML == value)
					return;

				_isUnderlineML = value;

				if (AcId.IsNull)
					return;

				try
				{
					using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
					{
						wo.workWith(AcId);
						wo.Open();
						wo.IsUnderlineML = _isUnderlineML;
						wo.Close();
					}
				}
				catch (System.Exception ex) { ExceptionLogger.Log(ex); }
			}
		}
		
		public void GetBoundBox(out Point minPoint, out Point maxPoint)
		{
			// Both points start as default values and are returned that way when there is no
			// object id or the query fails.
			minPoint = new Point();
			maxPoint = new Point();
			if (AcId.IsNull)
				return;

			try
			{
				using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
				{
					wo.workWith(AcId);
					wo.Open();
					wo.getTextNoteBoundBox(ref minPoint, ref maxPoint);
					wo.Close();
				}
			}
			catch (System.Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		public override System.Enum Image
		{
			get { return Galmeria.Platform.Images.AttrNote; }
		}

		public override string GetTooltipString()
		{
			// string.Format with no arguments returns the literal unchanged.
			return string.Format("Выноска");
		}

		public override void OnSave(IWsWoWrapper wo)
		{
			// The base save runs first, then the tooltip text is stored on the same wrapper.
			base.OnSave(wo);

			wo.TooltipString = GetTooltipString();
		}
	}
}
