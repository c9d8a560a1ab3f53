/*
 * Wraps one object that implements six disposal and lifetime interfaces and forwards each member
 * call to it. Around every call it writes a debug entry on entry and another on return, giving the
 * return value (if any) and the elapsed milliseconds. The constructor casts the single wrapped
 * object to each interface and keeps one field per cast, and each member forwards through one of
 * those fields, so every call reaches the same instance. A thrown exception is logged as a warning
 * and rethrown unchanged, so callers see the same results and failures as without the wrapper.
 * Apart from the wrapped object and the logger, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Galmeria.Container;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.Collaboration.Server;
#pragma warning disable

/// <summary>
/// Each attribute names one interface that the class forwards, and the list matches the six
/// implemented interfaces and the six fields below. DebuggerStepThrough makes the debugger step
/// over these forwarding members instead of stopping inside them.
/// </summary>
[Galmeria.Interceptors.InterceptorProxyClassAttribute(TypeOfProxyTarget = typeof(global::System.IAsyncDisposable))]
[Galmeria.Interceptors.InterceptorProxyClassAttribute(TypeOfProxyTarget = typeof(global::Galmeria.Container.IAsyncLifetime))]
[Galmeria.Interceptors.InterceptorProxyClassAttribute(TypeOfProxyTarget = typeof(global::Galmeria.Container.IAsyncNestedLifetime))]
[Galmeria.Interceptors.InterceptorProxyClassAttribute(TypeOfProxyTarget = typeof(global::System.IDisposable))]
[Galmeria.Interceptors.InterceptorProxyClassAttribute(TypeOfProxyTarget = typeof(global::Galmeria.Container.ILifetime))]
[Galmeria.Interceptors.InterceptorProxyClassAttribute(TypeOfProxyTarget = typeof(global::Galmeria.Container.INestedLifetime))]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForFakeLifetime : global::System.IAsyncDisposable, global::Galmeria.Container.IAsyncLifetime, global::Galmeria.Container.IAsyncNestedLifetime, global::System.IDisposable, global::Galmeria.Container.ILifetime, global::Galmeria.Container.INestedLifetime

{

   /// <summary>
   /// This field and the five below hold the same wrapped instance, each seen through one
   /// implemented interface. A call through a typed field reaches that interface's implementation
   /// on the wrapped object, including an explicit implementation.
   /// </summary>
   private readonly global::System.IAsyncDisposable __item0;
   private readonly global::Galmeria.Container.IAsyncLifetime __item1;
   private readonly global::Galmeria.Container.IAsyncNestedLifetime __item2;
   private readonly global::System.IDisposable __item3;
   private readonly global::Galmeria.Container.ILifetime __item4;
   private readonly global::Galmeria.Container.INestedLifetime __item5;
   /// <summary>
   /// Receives the call, return and exception entries for every forwarded member.
   /// </summary>
   private readonly ILogger _logger;

#pragma warning restore

   /// <summary>
   /// Takes the target as object and casts it to all six interfaces at once. A value that lacks any
   /// one of them fails here with InvalidCastException, not on a later call. A null value or logger
   /// is rejected before any cast runs.
   /// </summary>
   internal CallLoggerForFakeLifetime(object __value, ILogger logger)
   {
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = (global::System.IAsyncDisposable)(__value);
      __item1 = (global::Galmeria.Container.IAsyncLifetime)(__value);
      __item2 = (global::Galmeria.Container.IAsyncNestedLifetime)(__value);
      __item3 = (global::System.IDisposable)(__value);
      __item4 = (global::Galmeria.Container.ILifetime)(__value);
      __item5 = (global::Galmeria.Container.INestedLifetime)(__value);
   }

   /// <summary>
   /// Forwards asynchronous disposal through the IAsyncDisposable view. The stopwatch stops as soon
   /// as the ValueTask comes back, so the logged time covers only the synchronous part of the call.
   /// An exception raised later inside the task reaches whoever awaits it and does not pass through
   /// the catch below.
   /// </summary>
   public System.Threading.Tasks.ValueTask DisposeAsync()
   {
      // This method has no parameters, so the argument text stays empty and the entry ends right
      // after "is called".
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.DisposeAsync";

      StringBuilder __arguments = new StringBuilder();

      // The entry is written before the stopwatch starts, so the cost of logging stays out of the
      // measured time.
      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         System.Threading.Tasks.ValueTask __returnValue = __item0.DisposeAsync();

         st.Stop();

         // The ValueTask itself is passed as the return value, not its eventual result, so the
         // entry can't show whether disposal finished.
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         // The bare throw rethrows the original exception with its stack trace, so the wrapper
         // adds a log entry and changes nothing else.
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Creates an async nested lifetime through the IAsyncLifetime view. The child comes straight
   /// from the wrapped object and is returned unwrapped, so calls made on the child are not logged.
   /// </summary>
   public global::Galmeria.Container.IAsyncNestedLifetime CreateAsyncLifetime()
   {
      // Every CreateAsyncLifetime overload logs this same fixed name, so log entries can tell the
      // overloads apart only by their argument text.
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.CreateAsyncLifetime";

      StringBuilder __arguments = new StringBuilder();

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         global::Galmeria.Container.IAsyncNestedLifetime __returnValue = __item1.CreateAsyncLifetime();

         st.Stop();

         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Passes the extra registrations through unchanged. The returned ValueTask is handed back
   /// without being awaited, so the logged time leaves out any asynchronous completion of the child
   /// lifetime.
   /// </summary>
   public System.Threading.Tasks.ValueTask<global::Galmeria.Container.IAsyncNestedLifetime> CreateAsyncLifetime(global::Galmeria.Collections.WriteProtected.Constant.List.ConstantList<global::Galmeria.Container.IRegistration> additionalRegistrations)
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.CreateAsyncLifetime";

      StringBuilder __arguments = new StringBuilder();

      // Interpolation calls the list's ToString, so the logged text is whatever that type renders.
      // A null list shows as nothing after the equals sign and does not throw here.
      __arguments.Append($"Galmeria.Collections.WriteProtected.Constant.List.ConstantList<Galmeria.Container.IRegistration> additionalRegistrations = {additionalRegistrations} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         System.Threading.Tasks.ValueTask<global::Galmeria.Container.IAsyncNestedLifetime> __returnValue = __item1.CreateAsyncLifetime(additionalRegistrations);

         st.Stop();

         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// The lifetime tag is passed only as a type argument and never reaches the argument text, so
   /// entries for different tags look identical.
   /// </summary>
   public System.Threading.Tasks.ValueTask<global::Galmeria.Container.IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>()
      where TLifetimeTag : global::Galmeria.Container.INamedLifetimeTag
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.CreateAsyncLifetime";

      StringBuilder __arguments = new StringBuilder();

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         System.Threading.Tasks.ValueTask<global::Galmeria.Container.IAsyncNestedLifetime> __returnValue = __item1.CreateAsyncLifetime<TLifetimeTag>();

         st.Stop();

         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Combines the tag type argument with the extra registrations. Only the registrations show up
   /// in the logged arguments.
   /// </summary>
   public System.Threading.Tasks.ValueTask<global::Galmeria.Container.IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(global::Galmeria.Collections.WriteProtected.Constant.List.ConstantList<global::Galmeria.Container.IRegistration> additionalRegistrations)
      where TLifetimeTag : global::Galmeria.Container.INamedLifetimeTag
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.CreateAsyncLifetime";

      StringBuilder __arguments = new StringBuilder();

      __arguments.Append($"Galmeria.Collections.WriteProtected.Constant.List.ConstantList<Galmeria.Container.IRegistration> additionalRegistrations = {additionalRegistrations} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         System.Threading.Tasks.ValueTask<global::Galmeria.Container.IAsyncNestedLifetime> __returnValue = __item1.CreateAsyncLifetime<TLifetimeTag>(additionalRegistrations);

         st.Stop();

         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Registers a Task-returning callback on the wrapped object. The method returns nothing, so the
   /// completion entry carries only the elapsed time.
   /// </summary>
   public void AddBeforeDisposeAction(System.Func<System.Threading.Tasks.Task> func)
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.AddBeforeDisposeAction";

      StringBuilder __arguments = new StringBuilder();

      // A delegate's default ToString gives its type name, so the entry shows the delegate type
      // and not the target method.
      __arguments.Append($"System.Func<System.Threading.Tasks.Task> func = {func} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         // Forwarded through the IAsyncLifetime view, while the Action overloads below go through
         // the ILifetime view. Both views reach the same object.
         __item1.AddBeforeDisposeAction(func);

         st.Stop();

         _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, st.ElapsedMilliseconds);
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Differs from the overload above only in handing on a ValueTask-returning delegate, and it
   /// logs under the same method name.
   /// </summary>
   public void AddBeforeDisposeAction(System.Func<System.Threading.Tasks.ValueTask> func)
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.AddBeforeDisposeAction";

      StringBuilder __arguments = new StringBuilder();

      __arguments.Append($"System.Func<System.Threading.Tasks.ValueTask> func = {func} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         __item1.AddBeforeDisposeAction(func);

         st.Stop();

         _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, st.ElapsedMilliseconds);
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Registers a Task-returning dispose callback, forwarded and logged the same way as the
   /// before-dispose registrations.
   /// </summary>
   public void AddDisposeAction(System.Func<System.Threading.Tasks.Task> func)
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.AddDisposeAction";

      StringBuilder __arguments = new StringBuilder();

      __arguments.Append($"System.Func<System.Threading.Tasks.Task> func = {func} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         __item1.AddDisposeAction(func);

         st.Stop();

         _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, st.ElapsedMilliseconds);
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// ValueTask-returning variant of the dispose callback registration above.
   /// </summary>
   public void AddDisposeAction(System.Func<System.Threading.Tasks.ValueTask> func)
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.AddDisposeAction";

      StringBuilder __arguments = new StringBuilder();

      __arguments.Append($"System.Func<System.Threading.Tasks.ValueTask> func = {func} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         __item1.AddDisposeAction(func);

         st.Stop();

         _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, st.ElapsedMilliseconds);
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Synchronous disposal through the IDisposable view. On success only the elapsed time is
   /// logged. Any exception is logged and rethrown, so a failing dispose is not swallowed here.
   /// </summary>
   public void Dispose()
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.Dispose";

      StringBuilder __arguments = new StringBuilder();

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         __item3.Dispose();

         st.Stop();

         _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, st.ElapsedMilliseconds);
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Creates a nested lifetime through the ILifetime view. As with the async variants, the child
   /// is returned unwrapped, so its later calls go unlogged.
   /// </summary>
   public global::Galmeria.Container.INestedLifetime CreateLifetime()
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.CreateLifetime";

      StringBuilder __arguments = new StringBuilder();

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         global::Galmeria.Container.INestedLifetime __returnValue = __item4.CreateLifetime();

         st.Stop();

         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Passes the extra registrations through unchanged. Their ToString text is the only argument
   /// logged.
   /// </summary>
   public global::Galmeria.Container.INestedLifetime CreateLifetime(global::Galmeria.Collections.WriteProtected.Constant.List.ConstantList<global::Galmeria.Container.IRegistration> additionalRegistrations)
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.CreateLifetime";

      StringBuilder __arguments = new StringBuilder();

      __arguments.Append($"Galmeria.Collections.WriteProtected.Constant.List.ConstantList<Galmeria.Container.IRegistration> additionalRegistrations = {additionalRegistrations} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         global::Galmeria.Container.INestedLifetime __returnValue = __item4.CreateLifetime(additionalRegistrations);

         st.Stop();

         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Tag-typed creation. The tag type does not appear in the log, and all CreateLifetime overloads
   /// share one logged name.
   /// </summary>
   public global::Galmeria.Container.INestedLifetime CreateLifetime<TLifetimeTag>()
      where TLifetimeTag : global::Galmeria.Container.INamedLifetimeTag
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.CreateLifetime";

      StringBuilder __arguments = new StringBuilder();

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         global::Galmeria.Container.INestedLifetime __returnValue = __item4.CreateLifetime<TLifetimeTag>();

         st.Stop();

         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Tag type and extra registrations together. The entry records only the registrations.
   /// </summary>
   public global::Galmeria.Container.INestedLifetime CreateLifetime<TLifetimeTag>(global::Galmeria.Collections.WriteProtected.Constant.List.ConstantList<global::Galmeria.Container.IRegistration> additionalRegistrations)
      where TLifetimeTag : global::Galmeria.Container.INamedLifetimeTag
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.CreateLifetime";

      StringBuilder __arguments = new StringBuilder();

      __arguments.Append($"Galmeria.Collections.WriteProtected.Constant.List.ConstantList<Galmeria.Container.IRegistration> additionalRegistrations = {additionalRegistrations} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         global::Galmeria.Container.INestedLifetime __returnValue = __item4.CreateLifetime<TLifetimeTag>(additionalRegistrations);

         st.Stop();

         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

         return __returnValue;
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Action overload of the before-dispose registration, forwarded through the ILifetime view
   /// rather than the IAsyncLifetime view used by the delegate overloads above.
   /// </summary>
   public void AddBeforeDisposeAction(System.Action action)
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.AddBeforeDisposeAction";

      StringBuilder __arguments = new StringBuilder();

      __arguments.Append($"System.Action action = {action} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         // The action goes to the wrapped object as given, with no null check added here.
         __item4.AddBeforeDisposeAction(action);

         st.Stop();

         _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, st.ElapsedMilliseconds);
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Action overload of the dispose registration, forwarded through the ILifetime view.
   /// </summary>
   public void AddDisposeAction(System.Action action)
   {
      string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.AddDisposeAction";

      StringBuilder __arguments = new StringBuilder();

      __arguments.Append($"System.Action action = {action} ");

      _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

      Stopwatch st = Stopwatch.StartNew();

      try
      {
         __item4.AddDisposeAction(action);

         st.Stop();

         _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, st.ElapsedMilliseconds);
      }
      catch(Exception ex)
      {
         _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

         throw;
      }
   }

   /// <summary>
   /// Every read of this property writes two debug entries, so a caller that polls it in a loop
   /// adds two log calls for each check.
   /// </summary>
   public bool IsDisposing
   {
      get
      {
         string __methodName = "Galmeria.Collaboration.Server.FakeLifetime.get_IsDisposing";

         StringBuilder __arguments = new StringBuilder();

         _logger.Debug("{MethodName} is called {Arguments}", __methodName,__arguments.ToString());

         Stopwatch st = Stopwatch.StartNew();

         try
         {
            // The value is read from the wrapped object on every access and nothing is cached, so
            // it always follows the wrapped object's current state.
            bool __returnValue = __item4.IsDisposing;

            st.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, st.ElapsedMilliseconds);

            return __returnValue;
         }
         catch(Exception ex)
         {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName,ex);

            throw;
         }
      }
   }
}
