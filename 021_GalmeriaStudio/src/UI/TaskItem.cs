/*
 * One entry of a task list, with a priority, description, file name and line that can all be set
 * and default to Normal, empty strings and 0. Delete asks the owning TaskList to remove the entry;
 * Navigate and Select act on the attached ListViewItem and do nothing until one is set.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galmeria.Studio.UI
{
	class TaskItem: ITaskItem
	{
		public TaskItem(TaskList taskList, string description, TaskPriority priority, string file, int line)
		{
			_TaskList = taskList;
			_Description = description;
			_Priority = priority;
			_FileName = file;
			_Line = line;
		}

		public TaskPriority Priority
		{
			get
			{
				return _Priority;
			}
			set
			{
				_Priority = value;
			}
		}
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}
		public string FileName
		{
			get
			{
				return _FileName;
			}
			set
			{
				_FileName = value;
			}
		}
		public int Line
		{
			get
			{
				return _Line;
			}
			set
			{
				_Line = value;
			}
		}

		/// <summary>
		/// The row is attached from elsewhere in the assembly through this property and stays null
		/// until then.
		/// </summary>
		internal ListViewItem ListItem
		{
			get
			{
				return _ListItem;
			}
			set
			{
				_ListItem = value;
			}
		}
		public void Delete()
		{
			_TaskList.Remove(this);
		}
		public void Navigate()
		{
			if (_ListItem != null)
			{
				_ListItem.EnsureVisible();
			}
		}

		public void Select()
		{
			if (_ListItem != null)
			{
				_ListItem.Selected = true;
			}
		}

		private string _Description = "";
		private string _FileName = "";
		private int _Line = 0;
		private TaskPriority _Priority = TaskPriority.Normal;

		private ListViewItem _ListItem = null;
		private TaskList _TaskList = null;
	}
}
