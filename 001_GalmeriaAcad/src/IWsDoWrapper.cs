/*
 * Combines IDoWrapper, IDoWorker and IDisposable, so instances should be disposed. It adds a
 * GlobalId property, workWith and Delete by GlobalId, and a parameterless Open.
 */
using System;

using Galmeria.Acad;
 using Galmeria.Kit;

namespace Galmeria.Acad
{    
	public interface IWsDoWrapper : IDoWrapper, IDoWorker, IDisposable
	{
		GlobalId GlbId { get; }
		void workWith(GlobalId id);
 		ErrCode Delete(GlobalId id);
 		ErrCode Open();
	}
}
