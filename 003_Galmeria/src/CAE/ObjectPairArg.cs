/*
 * Event arguments that carry two arbitrary objects, a target and a dragged object, which the
 * constructor sets and the properties can later replace.
 */
using System;

namespace Galmeria.CAE
{
	public class ObjectPairArg : EventArgs
	{
		private object _targetObject = null;
		private object _draggedObject = null;

		public object TargetObject
		{
			get { return _targetObject; }
			set { _targetObject = value; }
		}

		public object DraggedObject
		{
			get { return _draggedObject; }
			set { _draggedObject = value; }
		}

		public ObjectPairArg(object targetObj, object draggedObj)
		{
			TargetObject = targetObj;
			DraggedObject = draggedObj;
		}
	}
}
