/*
 * Drives assembly reflection. AddAssemblyReflection creates assembly reflection objects and
 * registers them, and Reflect passes an assembly to each registered object in the order it was
 * added. Reflect throws unless it is called between StartReflection and EndReflection, which raise
 * their events and set or clear the flag that Reflect checks. Each Create method hands this
 * reflector to the object it builds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Galmeria.Reflection
{
	public sealed class Reflector : IReflector
	{
		#region Фабрика

		public IAssemblyReflection AddAssemblyReflection()
		{
			IAssemblyReflection ret = CreateAssemblyReflection();
			_AssemblyReflections.Add(ret);
			return ret;
		}

		#endregion
		#region Отражение

		List<IAssemblyReflection> _AssemblyReflections = new List<IAssemblyReflection>();

		public void Reflect(System.Reflection.Assembly assembly)
		{
			if (!IsReflectionStarted)
			{
				throw new Exception("\"StartReflection\" must be called befor \"Reflect\"");
			}

			for (int i = 0; i < _AssemblyReflections.Count; i++)
			{
				_AssemblyReflections[i].Reflect(assembly);
			}
		}

		private bool IsReflectionStarted
		{
			get;
			set;
		}

		
		public event EventHandler ReflectionStarted;

		public event EventHandler ReflectionFinished;
        
		public void StartReflection()
		{
			if (ReflectionStarted != null)
				ReflectionStarted(this, new EventArgs());

			// The flag is set only after the ReflectionStarted handlers have run, so a handler
			// that calls Reflect still gets the exception.
			IsReflectionStarted = true;
		}

		public void EndReflection()
		{
			if (ReflectionFinished != null)
				ReflectionFinished(this, new EventArgs());

			// The flag is cleared only after the ReflectionFinished handlers have run, so those
			// handlers can still call Reflect.
			IsReflectionStarted = false;
		}

		#endregion

		#region IReflector

	    public IAssemblyReflection CreateAssemblyReflection()
	    {
	        return new AssemblyReflection(this);
	    }

        public ITypeReflection CreateTypeReflection()
	    {
	        return new TypeReflection(this);
	    }

        public IMethodReflection CreateMethodReflection()
	    {
	        return new MethodReflection(this);
	    }

        public IFieldReflection CreateFieldReflection()
	    {
	        return new FieldReflection(this);
	    }

        public IPropertyReflection CreatePropertyReflection()
	    {
	        return new PropertyReflection(this);
	    }

	    #endregion
	}
}
