/*
 * Declares a wrapper created from three name strings or opened on an ObjectId, which exposes its
 * Id and an IDoWorker.
 */
using Galmeria.Utils;


namespace Galmeria.Acad
{
    public interface IDoWrapper
    {
        ObjectId Id { get; }
        IDoWorker DoDrive { get; }

        ErrCode Create(string typeName, string doName, 
                       string depName);

        ErrCode Delete();
        ErrCode Delete(ObjectId id);

        ErrCode Open(ObjectId id);
        ErrCode Close();
    }
}
