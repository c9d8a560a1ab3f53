using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
	/// <summary>
	/// Дерево подключенных объектов: the shells of an AcadNet (EtModelNet.Build with ShellPredicate) as roots of a
	/// tree, each with what hangs on its ports. Reports the object of the picked node and keeps a selection as the
	/// path of global ids from the root.
	/// </summary>
	public class ConnectedObjTreeControl : UserControl
	{
		/// <summary>
		/// The object of the tree node that was picked.
		/// </summary>
		public class SelectedObjectChangedEventArgs : EventArgs
		{
			public SelectedObjectChangedEventArgs(object selectedObject)
			{
				SelectedObject = selectedObject;
			}

			public object SelectedObject { get; private set; }
		}

		private readonly TreeControl _treeControl;
		private AcadNet _acadNet;
		private EtModelNet _etModelNet;

		public ConnectedObjTreeControl()
		{
			_treeControl = new TreeControl();
			_treeControl.Dock = DockStyle.Fill;
			_treeControl.SelectedItemChanged += OnTreeSelectedItemChanged;
			Controls.Add(_treeControl);
		}

		public event EventHandler<SelectedObjectChangedEventArgs> SelectedObjectChanged;

		public TreeControl TreeControl
		{
			get { return _treeControl; }
		}

		/// <summary>
		/// Предикат проверки, является ли объект корнем дерева (IPortMaster); null: the masters that dictate.
		/// </summary>
		public Predicate<IPortMaster> ShellPredicate { get; set; }

		public ShowObjectsOnPlanDelegate ShowObjectsOnPlan { get; set; }

		internal EtModelNet EtModelNet
		{
			get { return _etModelNet; }
		}

		/// <summary>
		/// Setting the net rebuilds the tree from it; null empties the tree.
		/// </summary>
		public AcadNet AcadNet
		{
			get { return _acadNet; }
			set
			{
				_acadNet = value;
				Rebuild();
			}
		}

		private void Rebuild()
		{
			if (_etModelNet != null)
				_etModelNet.FreeNodeEvents();
			_etModelNet = null;
			_treeControl.ClearTree();
			if (_acadNet == null)
				return;

			_etModelNet = new EtModelNet { AcadNet = _acadNet, ShowObjectsOnPlan = ShowObjectsOnPlan };
			_etModelNet.Build(ShellPredicate);
			_etModelNet.SortShellsByName();
			_treeControl.BeginUpdate();
			try
			{
				foreach (EtNode shell in _etModelNet.Shells)
					_treeControl.AddRoot(shell);
			}
			finally
			{
				_treeControl.EndUpdate();
			}
		}

		private void OnTreeSelectedItemChanged(object sender, EventArgs e)
		{
			var node = _treeControl.SelectedItem as EtNode;
			if (SelectedObjectChanged != null)
				SelectedObjectChanged(this, new SelectedObjectChangedEventArgs(node != null ? node.Object : _treeControl.SelectedItem));
		}

		/// <summary>
		/// The global ids of the CAD objects from the root down to the selected node; null without a selection.
		/// </summary>
		public GlobalId[] GetSelectedPath()
		{
			var path = new List<GlobalId>();
			IItem item = _treeControl.SelectedItem;
			while (item != null)
			{
				var node = item as EtNode;
				var acadObject = node != null ? node.Object as AcadObject : null;
				if (acadObject != null)
					path.Insert(0, acadObject.AcId);
				item = item.Parent;
			}
			return path.Count == 0 ? null : path.ToArray();
		}

		/// <summary>
		/// Selects the deepest node reached by following <paramref name="path"/> from the roots.
		/// </summary>
		public void SetSelectedItemByGlobalIds(GlobalId[] path)
		{
			if (path == null || _etModelNet == null)
				return;
			IEnumerable<EtNode> level = _etModelNet.Shells;
			EtNode found = null;
			foreach (GlobalId id in path)
			{
				EtNode next = null;
				foreach (EtNode node in level)
				{
					var acadObject = node.Object as AcadObject;
					if (acadObject != null && acadObject.AcId.Equals(id))
					{
						next = node;
						break;
					}
				}
				if (next == null)
					break;
				found = next;
				level = next.GetChildren<EtNode>();
			}
			if (found != null)
				_treeControl.SelectedItem = found;
		}
	}
}
