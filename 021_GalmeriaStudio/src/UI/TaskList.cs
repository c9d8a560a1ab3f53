/*
 * Shows tasks in a list view with three columns, one row per TaskItem. Add creates the row and
 * keeps it on the TaskItem it returns. Remove later uses that same row to take the task out of the
 * list.
 */
using System.Windows.Forms;

namespace Galmeria.Studio.UI
{
	/// <summary>
	/// The task list: one list view row per TaskItem (description, file, line).
	/// </summary>
	class TaskList : UserControl
	{
		private readonly ListView _listView = new ListView();

		public TaskList()
		{
			_listView.Dock = DockStyle.Fill;
			_listView.View = View.Details;
			_listView.Columns.Add("Описание", 300);
			_listView.Columns.Add("Файл", 200);
			_listView.Columns.Add("Строка", 60);
			Controls.Add(_listView);
		}

		public ITaskItem Add(string description, TaskPriority priority, string file, int line)
		{
			var item = new TaskItem(this, description, priority, file, line);
			// The row is stored on the item after the item is built, so Remove can find it. The
			// priority is kept on the item but does not appear in the list.
			item.ListItem = _listView.Items.Add(new ListViewItem(new[] { description, file, line.ToString() }));
			return item;
		}

		public void Remove(TaskItem item)
		{
			// A TaskItem that was never given a row is ignored.
			if (item.ListItem != null)
				_listView.Items.Remove(item.ListItem);
		}
	}
}
