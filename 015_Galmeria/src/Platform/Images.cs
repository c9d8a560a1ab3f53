using System;

namespace Galmeria.Platform
{
	/// <summary>
	/// Image keys are matched by name and position, so keep members in place and add new ones at
	/// the end, because inserting one shifts every later value. Odd spellings such as
	/// SychronizeList and Qwestion are the keys themselves.
	/// </summary>
	public enum Images
	{
		About,
		Unknown,
		Blank,
		Add,
		Erase,
		Up,
		Down,
		LargeIcon,
		SmallIcon,
		Details,
		Folder,
		FolderOpen,
		Save,
		SaveAll,
		OpenFile,
		Delete,
		Table,
		Copy,
		Sort,
		Categorize,
		Properties,
		DbBarrel,
		DbBarrels,
		Krug,
		NewFolder,
		NewFile,
		Update,
		Paste,
		SychronizeList,
		Calculator,
		PrimaryKey,
		AddTable,
		AddPrimaryKey,
		AddColumn,
		AddRelation,
		AddChildRelation,
		Children,
		Column,
		TableRelation,
		ListBullets,
		DB,
		AddDb,
		undo,
		redo,

		UnknownGreen,
		Library,
		UtilityUnit,
		UtilitySet,
		Edit,

		Good,
		Specification,
		Calc,
		TreeView,
		String,
		Notes,

		Edit2,
		Qwestion,

		Gear,
		ToolBox,
		fault,

		NotChecked,

		refresh,
		PropertiesBd,
		DragDropArea,
	}
}
