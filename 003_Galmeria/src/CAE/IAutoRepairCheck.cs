using System;

namespace Galmeria.CAE
{
    // For checkables with auto repair feature
    // It means both check and repair
    public interface  IAutoRepairCheck
    {
        /// <summary>
        /// Repairs the error object that the check reported.
        /// </summary>
        void  AutoRepair(Object erroObj);
    }
}
