/*
 * Abstract base for creators that build something from an object argument, sharing one static
 * DoCreator service.
 */
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;

namespace Galmeria.CAE
{
    public abstract class DeviceCreator
    {
        protected static DoCreatorService _doCreatorService = Galmeria.Acad.ToolwareModule.DoCreator;

        public abstract void Create(object obj);
    }
}
