/*
 * Copies Ugo-described data from one AcadObject to another, using the per-type property tables
 * that UgoDataBank returns for each runtime type. Copy copies fields first, then child properties.
 * Fields are matched to the destination by property name, and children by PropertyInfo equality.
 * Plain values are assigned directly. List contents are replaced by the source items, and object
 * references keep their destination objects but take the source AcId. CopyFieldsWoCollections
 * repeats the field pass without any list copying. Property types not named in a switch are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using System.Linq;
using Galmeria.Data;

namespace Galmeria.Acad {
  public class CopyUgoDataService {

    public static void Copy(AcadObject src, AcadObject dest) {
      CopyFields(src, dest);
      CopyChildren(src, dest);
    }

    private static void CopyChildren(AcadObject src, AcadObject dest) {
      UgoTypeInfo srcUgoInfo = ToolwareModule.UgoDataBank.GetUgoTypeInfo(src.GetType());
      UgoTypeInfo dstUgoInfo = ToolwareModule.UgoDataBank.GetUgoTypeInfo(dest.GetType());

      // The loop counts children but indexes child_props and child_attrs, so the three arrays are
      // read as parallel, index for index.
      int count = srcUgoInfo.children.Length;
      for(int i = 0; i < count; i++) {
        PropertyInfo srcChildProp = srcUgoInfo.child_props[i];
        UgoPropertyAttribute srcChildAttr = srcUgoInfo.child_attrs[i];

        // A child is copied only if the destination's table holds the same PropertyInfo; otherwise
        // it is skipped without error. The source PropertyInfo is then used to set the value on
        // dest.
        if(dstUgoInfo.child_props.Contains(srcChildProp)) {
          if(srcChildAttr.PrpType == PropertyType.ASCII
             || srcChildAttr.PrpType == PropertyType.LIST) {
            switch(srcChildAttr.PrpType) {
              case PropertyType.ASCII: {
                  Object srcChildVal = srcChildProp.GetValue(src, null);
                  srcChildProp.SetValue(dest, srcChildVal, null);
                  break;
                }

              case PropertyType.LIST: {
                  IList srcChildValList = srcChildProp.GetValue(src, null) as IList;
                  IList dstChildValList = srcChildProp.GetValue(dest, null) as IList;
                  if(srcChildValList != null && dstChildValList != null) {
                    // The destination list is cleared and refilled with the same item references.
                    // Items are shared, not cloned. If either list is null, the destination is
                    // left as it was.
                    dstChildValList.Clear();
                    foreach(Object obj in srcChildValList)
                      dstChildValList.Add(obj);
                  }

                  break;
                }
            }
          }
        }
      }
    }

    private static void CopyFields(AcadObject src, AcadObject dest) {
      UgoTypeInfo srcUgoInfo = ToolwareModule.UgoDataBank.GetUgoTypeInfo(src.GetType());
      UgoTypeInfo dstUgoInfo = ToolwareModule.UgoDataBank.GetUgoTypeInfo(dest.GetType());

      int count = srcUgoInfo.attrs.Length;
      for(int i = 0; i < count; i++) {
        PropertyInfo p = srcUgoInfo.props[i];
        UgoPropertyAttribute a = srcUgoInfo.attrs[i];
        var dstProp = GetDstProperty(dstUgoInfo.props, p);
        if(dstProp == null) continue;
        switch(a.PrpType) {
          case PropertyType.ASCII:
          case PropertyType.NOTE_TITLE: {
              dstProp.SetValue(dest, p.GetValue(src, null), null);
              break;
            }

          // Replaces the destination list's contents with the source items, sharing references as
          // in the LIST case.
          case PropertyType.JMP_LIST: {
              IList srcChildValList = p.GetValue(src, null) as IList;
              IList dstChildValList = dstProp.GetValue(dest, null) as IList;
              if(srcChildValList != null && dstChildValList != null) {
                dstChildValList.Clear();
                foreach(Object obj in srcChildValList)
                  dstChildValList.Add(obj);
              }

              break;
            }

          // Copies only the AcId into the destination's existing reference object, so that object
          // keeps its own owner. Nothing happens if either side is null.
          case PropertyType.ASCII_JMP: {
              var srcObjRef = p.GetValue(src, null) as AcadObjectRef;
              var dstObjRef = dstProp.GetValue(dest, null) as AcadObjectRef;
              if(srcObjRef != null && dstObjRef != null) {
                dstObjRef.AcId = srcObjRef.AcId;
              }

              break;
            }

          // Each source AcadObjectRef becomes a new reference owned by dest and its list, carrying
          // the source AcId. Items of other types are dropped. For example, a source list of two
          // refs and one string yields a destination list of two new refs.
          case PropertyType.JMP: {
              IList srcChildValList = p.GetValue(src, null) as IList;
              IList dstChildValList = dstProp.GetValue(dest, null) as IList;
              if(srcChildValList != null && dstChildValList != null) {
                dstChildValList.Clear();
                foreach(Object obj in srcChildValList) {
                  var objRef = obj as AcadObjectRef;
                  if(objRef != null) {
                    var newObjRef = new AcadObjectRef(dest, dstChildValList);
                    newObjRef.AcId = objRef.AcId;
                    dstChildValList.Add(newObjRef);
                  }
                }
              }

              break;
            }
        }
      }
    }

    /// <summary>
    /// Linear search by name that returns the first match, or null when the destination type has no
    /// property of that name.
    /// </summary>
    private static PropertyInfo GetDstProperty(PropertyInfo[] props, PropertyInfo prop) {
      foreach(var p in props)
        if(p.Name == prop.Name)
          return p;
      return null;
    }


    /// <summary>
    /// Same as CopyFields for ASCII, NOTE_TITLE and ASCII_JMP, but JMP_LIST and JMP lists are left
    /// untouched and children are not copied.
    /// </summary>
    public static void CopyFieldsWoCollections(AcadObject src, AcadObject dest) {
      UgoTypeInfo srcUgoInfo = ToolwareModule.UgoDataBank.GetUgoTypeInfo(src.GetType());
      UgoTypeInfo dstUgoInfo = ToolwareModule.UgoDataBank.GetUgoTypeInfo(dest.GetType());

      int count = srcUgoInfo.attrs.Length;
      for(int i = 0; i < count; i++) {
        PropertyInfo p = srcUgoInfo.props[i];
        UgoPropertyAttribute a = srcUgoInfo.attrs[i];
        var dstProp = GetDstProperty(dstUgoInfo.props, p);
        if(dstProp == null) continue;
        switch(a.PrpType) {
          case PropertyType.ASCII:
          case PropertyType.NOTE_TITLE:
            dstProp.SetValue(dest, p.GetValue(src, null), null);
            break;
          case PropertyType.ASCII_JMP: {
              var srcObjRef = p.GetValue(src, null) as AcadObjectRef;
              var dstObjRef = dstProp.GetValue(dest, null) as AcadObjectRef;
              if(srcObjRef != null && dstObjRef != null) {
                dstObjRef.AcId = srcObjRef.AcId;
              }

              break;
            }
        }
      }
    }
  }
}
