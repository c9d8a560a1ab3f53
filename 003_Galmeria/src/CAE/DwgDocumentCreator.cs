/*
 * Creates a new document by reflection on a configurable type, which defaults to DwgDocument, and
 * returns it only if its CreateNew call succeeds.
 */
using System;
using Galmeria.Studio.Solution;

namespace Galmeria.CAE
{
   public class DwgDocumentCreator : IObjectCreator
   {
      private Type _Type;
      
      public DwgDocumentCreator():
         this(typeof(DwgDocument))
      {
      }

      public DwgDocumentCreator(Type type)
      { 
         _Type = type;  
      }

      public object Create()
      {
         // Uses the type's parameterless constructor from its own assembly. A type that is not a
         // DwgDocument gives null here.
         DwgDocument doc = _Type.Assembly.CreateInstance(_Type.FullName) as DwgDocument;
         if (doc.CreateNew())
            return doc;
         return null;
      }
   }
}
