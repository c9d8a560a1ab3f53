/*
 * Gives the children of an object and says whether an object is used in the document.
 */
using System.Collections;

namespace Galmeria.Studio.DocCore {
    public interface IChildProvider {
        IList GetChildren(object obj);
        bool UseObjectInDocument(object obj);
    }
}
