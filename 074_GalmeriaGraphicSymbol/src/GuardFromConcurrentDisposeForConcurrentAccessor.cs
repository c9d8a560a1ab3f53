/*
 * Wraps a disposable accessor so that each read or write call runs inside a scope taken from a
 * scope manager. Dispose first marks the manager and returns at once if that marking fails.
 * Otherwise it waits on the manager for open scopes and only then disposes the wrapped object.
 */
using System;
using System.Diagnostics;

namespace Galmeria.GraphicSymbol
{
	using Galmeria.GraphicSymbol;
	using Galmeria.Interceptors;
	using Guard;
	using Galmeria.Scaffolding;

	[InterceptorProxyClass]
	[DebuggerStepThrough]
    internal sealed class GuardFromConcurrentDisposeForConcurrentAccessor :System.IDisposable, IConcurrentAccessor
    {
    	
    	private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
    
		// ReSharper disable once InconsistentNaming
		private readonly System.IDisposable __item1;
    
		private readonly IConcurrentAccessor __item0;
    
		internal GuardFromConcurrentDisposeForConcurrentAccessor(object __value)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
			__item0 = (Galmeria.GraphicSymbol.IConcurrentAccessor)__value;
			__item1 = (System.IDisposable)__value;
		}
		
		public T PerformWithReadAccess<T>(Func<T> func)
		{
			// The scope is released when the using block ends, whether the wrapped call returns or
			// throws.
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item0.PerformWithReadAccess(func);
			}
		}
		
		public void PerformWithWriteAccess(Action action)
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				// A write runs under the same kind of scope as a read, so both are held against
				// the dispose path alike.
				__item0.PerformWithWriteAccess(action);
			}
		}
		
		public void Dispose()
		{
			if (!_disposeBlockerScopeManager.TryMarkDisposed())
			{
				return;
			}
			_disposeBlockerScopeManager.WaitForAllScopesToComplete();
			__item1.Dispose();
		}
	}
}
