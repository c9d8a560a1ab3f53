/*
 * Declares a registry that maps Int32 ids to Type objects, with lookups from an id, a Type or a
 * name and the non-generic enumerations GetTypes and GetTypeIds.
 */
using System;
using System.Collections;


namespace Galmeria.Acad
{       
    public interface IUgoTypes
    {
        Int32 GetTypeCount();        
        IEnumerable GetTypes();        
        IEnumerable GetTypeIds();        
        void AddType(Int32 id, Type type);        
        Type GetTypeById(Int32 id);        
        Int32 GetTypeId(Type type);        
        Int32 GetTypeId(String name);        
        String GetTypeName(Type type);        
        String GetTypeName(Int32 typeId);        
        String GetTypeText(Type type);        
    }

   
}
