/*
 * Base composer device whose virtual members do nothing by default. Its static helpers move an
 * object one step up or down among its parent's children.
 */
using Galmeria.Acad;


namespace Galmeria.CAE.Composer
{
	public class ComposeBase : IComposeDevice
    {
		public virtual void AddDevice(AcadObject obj)
		{
		}
		/// <summary>
		/// The default reports false without touching the object.
		/// </summary>
		public virtual bool DeleteDevice(AcadObject obj)
		{
			return false;
		}

		public virtual void ReplaceItem(AcadObject obj)
		{
		}

	    /// <summary>
	    /// An object without a parent is left as is. Otherwise the parent does the reordering.
	    /// </summary>
	    public static void UpItem(AcadObject obj)
	    {
	        IAcadObject parent = obj.ParentObject;
	        if (parent == null)
	            return;
	        parent.UpChild(obj);
	    }
        public static void DownItem(AcadObject obj)
        {
            IAcadObject parent = obj.ParentObject;
            if (parent == null)
                return;
            parent.DownChild(obj);
        }
	}
}
