/*
 * Links an owning object to another drawing object, stored as an id and opened lazily through the
 * owner's net. Changing the id discards the cached object. RemoveRef takes a list-held reference
 * out of its list and clears the id.
 */
using System;
using System.Collections;

using Galmeria.Studio.Utils;



namespace Galmeria.Acad
{
	[Serializable]
	public class AcadObjectRef
	{
		private IList _refs;
		private bool _isListRef;
		private IAcadObject _refObject = null;
		private AcadObject _myObject;

		private GlobalId _AcId;

		/// <summary>
		/// This form registers the instance itself with the owner.
		/// </summary>
		public AcadObjectRef(AcadObject myObject)
		{
			_myObject = myObject;
			_myObject.AddRef(this);
		}

		/// <summary>
		/// This form registers the list with the owner and keeps it so that RemoveRef can remove
		/// this instance from it.
		/// </summary>
		public AcadObjectRef(AcadObject myObject, IList refs)
		{
			_myObject = myObject;
			_isListRef = true;
			_refs = refs;
			_myObject.AddRef(refs);
		}

		public void RemoveRef()
		{
			if (_isListRef)
			{
				if (_refs != null && _refs.Contains(this))
					_refs.Remove(this);

				_refs = null;
			}

			AcId = new GlobalId();
		}

		public IAcadObject RefObject
		{
			get
			{
				// Returns null when the id is null, the owner has no net, or opening fails. A
				// successful open is cached until AcId changes.
				if (_refObject == null)
				{
					if (AcId.IsNull)
						return null;

					AcadNet net = _myObject.Net;
					try
					{
						if (net == null)
							throw new Exception(string.Format("Объект типа: {0} имя: {1}, создан вне сети", _myObject.GetType(), _myObject.TitleName));
					}
					catch (Exception ex)
					{
						ExceptionLogger.Log(ex);
						return null;
					}

					try
					{
						_refObject = net.OpenObject(AcId);
					}
					catch (Exception ex)
					{
						string message = string.Format("Can't open reference object\nObject name: {0}\nObject type: {1}", 
							_myObject.TitleName, _myObject.GetType().FullName);
						ExceptionLogger.Log(ex, message);

						return null;
					}
				}
				return _refObject;
			}
			set
			{
				// The backing field is set directly, so the cache becomes value instead of being
				// cleared.
				if (value != null)
					_AcId = value.AcId;
				else
					_AcId = new GlobalId();
				
				_refObject = value;
			}
		}

		public AcadObject MyObject { get { return _myObject; } }

		public GlobalId AcId
		{
			get { return _AcId; }
			set
			{
				_AcId = value;
				_refObject = null;
			}
		}
	}
}
