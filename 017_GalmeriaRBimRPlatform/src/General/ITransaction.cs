/*
 * Defines a disposable transaction with Start, Commit and Rollback, plus a preprocessor for delete
 * warnings over given failure definitions.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.General {

    public interface ITransaction : IDisposable  {
        void Start();
        void Commit();
        void Rollback();
        
        void AddDeleteWarningFailurePreprocesor(IEnumerable<IFailureDefinitionId> definitionIds, bool forcedModalHandling);
        
    }
}
