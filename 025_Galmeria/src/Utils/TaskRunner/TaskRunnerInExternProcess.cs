using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace Galmeria.Utils.TaskRunner
{
	/// <summary>
	///  Данный класс предназначен для запуска определенного типа задач в отдельном процессе
	/// </summary>
	public class TaskRunnerInExternProcess
	{
		private readonly string _appName;
		private readonly string _pipeName;
		private const int MessageSize = 10 * 1024;

		/// <param name="appName">Имя исполняемого модуля</param>
		/// <param name="pipeName">Имя канала для передачи сообщений (для каждой задачи должно быть уникальным) </param>
		protected TaskRunnerInExternProcess(string appName, string pipeName)
		{
			_appName = appName;
			_pipeName = pipeName;
		}

		/// <summary>
		///  Запускает задачу в отдельном процессе
		/// </summary>
		/// <param name="arguments">Входные параметры, необходимые для старта задачи в отдельном процессе</param>
		/// <param name="cancellationToken">Токен отмены задачи</param>
		/// <returns>Возвращает объект, содержащий в себе результат выполнения операции, null, если результат не найден</returns>
		protected object RunTask(string arguments, CancellationToken cancellationToken)
		{
			try
			{
				// The server pipe exists before the child starts, so the child can connect at
				// once. With one allowed instance, a second runner using the same pipe name fails
				// here.
				using (var pipeServer = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
				{
					using (var process = Process.Start(_appName, arguments))
					{
						if (process == null)
						{
							return null;
						}

						var result = pipeServer.BeginWaitForConnection(null, null);
						var connected = false;

						// Polls every 200 ms so that cancellation and child exit are noticed while
						// waiting. A child that exits without connecting yields null.
						do
						{
							result.AsyncWaitHandle.WaitOne(200);
							if (cancellationToken.IsCancellationRequested)
							{
								// The child is killed so it does not keep running with no reader.
								process.Kill();
								return null;
							}

							if (result.IsCompleted)
							{
								pipeServer.EndWaitForConnection(result);
								connected = true;
								break;
							}
						} while (!process.HasExited);

						if (!connected)
						{
							return null;
						}

						using (var profileStream = new MemoryStream())
						{
							var buffer = new byte[MessageSize];

							int length;
							// Reads until the child closes its end and 0 bytes are returned.
							// Canceling the token makes Result throw AggregateException, which is
							// handled below.
							while ((length = pipeServer.ReadAsync(buffer, 0, MessageSize, cancellationToken).Result) > 0)
							{
								profileStream.Write(buffer, 0, length);
							}

							if (cancellationToken.IsCancellationRequested)
							{
								return null;
							}

							// An empty stream means the child sent nothing, so null is returned.
							if (profileStream.Length > 0)
							{
								profileStream.Position = 0;
								var formatter = new BinaryFormatter();
								return formatter.Deserialize(profileStream);
							}
						}
					}
					return null;
				}
			}
			catch (OutOfMemoryException)
			{
				return null;
			}
			catch (AggregateException)
			{
				// A canceled read returns null like the other cancellation paths. Any other read
				// failure propagates.
				if (!cancellationToken.IsCancellationRequested)
				{
					throw;
				}
				return null;
			}
		}
	}
}
