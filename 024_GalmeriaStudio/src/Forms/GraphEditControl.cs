/*
 * Pairs an object grid on the left with a graph on the right inside a split container. SetData
 * hands a list to the grid as GraphPoint rows and draws the graph from it. Whenever the grid
 * reports a collection change, the same list is read again and its X and Y values are pushed to
 * the graph. The public properties read and write straight through to the graph control and keep
 * no state of their own.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


#endregion

namespace Galmeria.Studio.Forms
{
	public class GraphEditControl : UserControl
	{
		#region Constructor
		
		public GraphEditControl()
		{
			InitializeComponent();

			_dataGridObjects.ShowPropertyPage = false;
			// Attached after InitializeComponent so the grid already exists.
			_dataGridObjects.CollectionChanged += _dataGridObjects_CollectionChanged;
		}
		
		#endregion
		
		#region Methodes
		
		protected override void Dispose(Boolean disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
		
		#region Designer
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer _splitContainer;
		private DataGridObjects _dataGridObjects;
		private GraphControl _graphControl;

		private void InitializeComponent()
		{
			this._splitContainer = new System.Windows.Forms.SplitContainer();
			this._dataGridObjects = new DataGridObjects();
			this._graphControl = new GraphControl();
			this._splitContainer.Panel1.SuspendLayout();
			this._splitContainer.Panel2.SuspendLayout();
			this._splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// _splitContainer
			// 
			this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._splitContainer.Location = new System.Drawing.Point(0, 0);
			this._splitContainer.Name = "_splitContainer";
			// 
			// _splitContainer.Panel1
			// 
			this._splitContainer.Panel1.Controls.Add(this._dataGridObjects);
			// 
			// _splitContainer.Panel2
			// 
			this._splitContainer.Panel2.Controls.Add(this._graphControl);
			this._splitContainer.Size = new System.Drawing.Size(383, 341);
			this._splitContainer.SplitterDistance = 172;
			this._splitContainer.TabIndex = 0;
			// 
			// _dataGridObjects
			// 
			this._dataGridObjects.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dataGridObjects.Location = new System.Drawing.Point(0, 0);
			this._dataGridObjects.Name = "_dataGridObjects";
			this._dataGridObjects.Size = new System.Drawing.Size(172, 341);
			this._dataGridObjects.TabIndex = 0;
			// 
			// _graphControl
			// 
			this._graphControl.AxesColor = System.Drawing.Color.Red;
			this._graphControl.BackColor = System.Drawing.Color.AliceBlue;
			this._graphControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._graphControl.GraphColor = System.Drawing.Color.Green;
			this._graphControl.GraphStyle = GraphControl.GraphTypeRepresentation.Line;
			this._graphControl.Location = new System.Drawing.Point(0, 0);
			this._graphControl.Name = "_graphControl";
			this._graphControl.PointAxesCountX = 10;
			this._graphControl.PointAxesCountY = 10;
			this._graphControl.ShowPointsOnGraph = false;
			this._graphControl.Size = new System.Drawing.Size(207, 341);
			this._graphControl.TabIndex = 1;
			this._graphControl.TextColor = System.Drawing.Color.Blue;
			this._graphControl.TitleXAxis = "Подпись к оси X";
			this._graphControl.TitleYAxis = "Подпись к оси Y";
			this._graphControl.xAxisType = GraphControl.GraphType.Normal;
			// 
			// GraphEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._splitContainer);
			this.Name = "GraphEditControl";
			this.Size = new System.Drawing.Size(383, 341);
			this._splitContainer.Panel1.ResumeLayout(false);
			this._splitContainer.Panel2.ResumeLayout(false);
			this._splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		#endregion
		
		/// <summary>
		/// The element type is fixed to GraphPoint whatever the list holds. SetData must run before
		/// any grid change, since SetGraphPoints walks _items.
		/// </summary>
		public void SetData(System.Collections.IList list)
		{
			_itemsType = typeof(GraphPoint);
			_items = list;
			_dataGridObjects.SetData(_itemsType, _items);
			SetGraphPoints();
		}
		
		private void SetGraphPoints()
		{
			List<Double> _xValues = new List<Double>();
			List<Double> _yValues = new List<Double>();
			
			// The foreach casts each element to GraphPoint and fills both lists in step, so point
			// i is (_xValues[i], _yValues[i]). An empty list sends two empty lists.
			foreach(GraphPoint _point in _items)
			{
				_xValues.Add(_point.XValue);
				_yValues.Add(_point.YValue);
			}
			_graphControl.SetPoints(_xValues, _yValues);
		}

		/// <summary>
		/// Rebuilds every point from _items instead of applying only the change, so the graph
		/// matches the list after each edit.
		/// </summary>
		private void _dataGridObjects_CollectionChanged(object sender, EventArgs e)
		{
			SetGraphPoints();
		}
		#endregion
		
		#region Properties
		
		public GraphControl.GraphType xAxisType {
			get { return _graphControl.xAxisType; }
			set { _graphControl.xAxisType = value; }
		}
		
		public Int32 PointAxesCountX {
			get { return _graphControl.PointAxesCountX; }
			set { _graphControl.PointAxesCountX = value; }
		}
		
		public Int32 PointAxesCountY {
			get { return _graphControl.PointAxesCountY; }
			set { _graphControl.PointAxesCountY = value; }
		}
		
		public Color TextColor {
			get { return _graphControl.TextColor; }
			set { _graphControl.TextColor = value; }
		}
		
		public Color AxesColor{
			get { return _graphControl.AxesColor; }
			set { _graphControl.AxesColor = value; }
		}
		
		public Color GraphColor {
			get { return _graphControl.GraphColor; }
			set { _graphControl.GraphColor = value; }
		}
		
		public String TitleXAxis {
			get { return _graphControl.TitleXAxis; }
			set { _graphControl.TitleXAxis = value; }
		}
		
		public String TitleYAxis {
			get { return _graphControl.TitleYAxis; }
			set { _graphControl.TitleYAxis = value; }
		}
		
		public Boolean ShowPointsOnGraph {
			get { return _graphControl.ShowPointsOnGraph; }
			set { _graphControl.ShowPointsOnGraph = value; }
		}
		
		public GraphControl.GraphTypeRepresentation GraphStyle
		{
			get { return _graphControl.GraphStyle; }
			set { _graphControl.GraphStyle = value; }
		}
		#endregion
		
		#region Fields
		
		private Type _itemsType;
		private System.Collections.IList _items;
		
		#endregion
	}
}
