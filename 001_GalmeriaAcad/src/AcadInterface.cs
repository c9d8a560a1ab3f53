using System;
using System.Drawing;
using System.Windows.Interop;
using TextAlignment = System.Drawing.StringAlignment;

using Galmeria.Studio;
using Galmeria.Reflection;


namespace Galmeria.Acad
{
	public delegate void AcadCommandDelegate();
    
	// ------------------------------------------------------
	//  Enumeration for Command Type
	// ------------------------------------------------------
	public enum AcadCommandTypeEnum:int
	{
		/// <summary>
		/// Values start at 1, so an unset value of 0 is none of the listed types.
		/// </summary>
		CMD_MODAL						= 0x01,        // Modal command, unused now
		CMD_SESSION						= 0x02,        // Session command, not modal, not use modal settings
		CMD_MODAL_PICKSET		= 0x03,        // Modal command, use PICKFIRST settings
		CMD_SESSION_PICKSET		= 0x04,        // Session command, use PICKFIRST settings
	}
    

    

	public enum ClassType
	{	// Класс объекта - для выделения УГО и создания других объектов
		CLASS_ELEMENT		= 0x01,
		CLASS_CONNECTOR		= 0x02,
		CLASS_NODE			= 0x03,
		CLASS_ATTRIBUTE		= 0x04,
		CLASS_NOTETEXT		= 0x05,
		CLASS_FITTING		= 0x06,
		CLASS_COMPLEX		= 0x07,
		CLASS_CURVE_CONN	= 0x09,
		CLASS_CIRCLETEXT	= 0x0A,
		CLASS_TEXTELEM		= 0x0B,
		CLASS_REGIONELEM	= 0x0C,
		CLASS_BRACKET		= 0x0D,
		CLASS_TABLELIST		= 0x0E,
		CLASS_CONTOUR		= 0x0F,
		CLASS_DOTFIELD		= 0x10,

	}
	// Типы линий выноски подписи УГО
	public enum AcadNoteLineArrow
	{
		/// <summary>
		/// -1 means no leader line; values from 0 up are real line kinds.
		/// </summary>
		NO_LINE				= -1,
		SIMPLE_LINE			= 0x0,
		HALF_ARROW_LINE		= 0x1,
		ARROW_LINE			= 0x2,
		LEVEL_LINE			= 0x3,
	};
	// Типы линий выноски подписи УГО
	[EnumAttribute(CadNoteTypeList.NO_TYPE, "Не задан",
						   CadNoteTypeList.UP_LINE_TYPE, "Одинарная", 
						   CadNoteTypeList.DBL_TYPE, "Двойная",
                           CadNoteTypeList.FULL_TYPE, "Тройная",
						   CadNoteTypeList.MLIST_TYPE, "Многострочная", 
						   CadNoteTypeList.INCLINE_TYPE, "Уклон", 
						   CadNoteTypeList.INLINE_TEXT_TYPE, "Текстовый элемент")]
	public enum CadNoteTypeList
	{
		NO_TYPE	= 0x0,
		UP_LINE_TYPE			= 0x1,
		DBL_TYPE				= 0x2,
		FULL_TYPE				= 0x3,
		MLIST_TYPE				= 0x4,
		INCLINE_TYPE			= 0x5,
		INLINE_TEXT_TYPE		= 0x6,
		// four text lines (003's NoteService draws it as FULL_TYPE inside a border)
		FOUR_TYPE				= 0x7,
	};

}
