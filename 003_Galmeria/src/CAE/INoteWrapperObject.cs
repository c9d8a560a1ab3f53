using System;

namespace Galmeria.CAE
{
    //This object connected with note wrapper object
    //Example of object IElecSectionView
    public interface INoteWrapperObject
    {
        Object GetNoteWrapperObject();
    }
}
