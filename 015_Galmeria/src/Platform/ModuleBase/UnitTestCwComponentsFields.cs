/*
 * Reflection-based test that reports every platform component declaring its own non-primitive,
 * non-string fields or auto-properties. CheckCwComponents sums per-component results from
 * CheckFields, which emits one error message per flagged member; members marked
 * NotCheckedFieldOrPropCwComponentAttribute are exempt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Studio.UnitTest;   
using Galmeria.ModuleBase;
using System.Reflection;
using System.Runtime.CompilerServices;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.Platform.ModuleBase
{
  [CwTestClass(Text = "Проверка наличия полей или свойств у CwComponents", Category = @"Unit Tests")]
  class UnitTestCwComponentsFields
  {
    
    [CwTest()]
    public void CheckCwComponents()
    {
      // With no platform there is nothing to inspect, so the test logs an Ok message and returns
      // without asserting.
      if (CwModulePlatform.ApplicationPlatform == null)
      {
        Assert.Message(new TestMessage("ApplicationPlatform == null", TestMessageType.Ok));
        return;
      }
      bool isError = false;
      int totalFields = 0;
      int failedCount = 0;
      int componentsCount = 0;
      foreach (var cwComponent in CwModulePlatform.ApplicationPlatform.Components)
      {
        int cf;
        // OR-accumulates, so one failing component fails the whole run.
        isError |= CheckFields(cwComponent, out cf);
        totalFields += cf;
        if (cf > 0)
          failedCount++;
        componentsCount++;
      }
      Assert.Message(new TestMessage(String.Format("Общее число компонентов с полями ({0}/{1})", failedCount, componentsCount), TestMessageType.Ok));
      Assert.Message(new TestMessage(String.Format("Общее число полей ({0})", totalFields), TestMessageType.Ok));
      Assert.False(isError, "Проверка наличия полей или свойств у CwComponents не прошла");

    }



    private bool CheckFields(ICwComponent cwComponent, out int fieldsCount)
    {
      fieldsCount = 0;
      // DeclaredOnly skips inherited members. The CompilerGenerated check drops auto-property
      // backing fields, and the IsAssignableFrom filters drop fields whose type EventHandler
      // converts to, including object and Delegate.
      var fi = cwComponent.GetType().GetFields(
        System.Reflection.BindingFlags.Public
        | System.Reflection.BindingFlags.NonPublic
        | System.Reflection.BindingFlags.Instance
        | System.Reflection.BindingFlags.Static
        | System.Reflection.BindingFlags.DeclaredOnly)
        .Where(f => !f.FieldType.IsPrimitive)
        .Where(f => f.FieldType != typeof(String))
        .Where(f => !f.IsDefined(typeof(CompilerGeneratedAttribute), true))
        .Where(f => !f.FieldType.IsAssignableFrom(typeof(EventHandler)))
        .Where(f => !f.FieldType.IsAssignableFrom(typeof(EventHandler<>)))

        ;

      // A property passes only when its getter, or its setter if no getter exists, is
      // compiler-generated, so computed properties are not reported.
      var pi = cwComponent.GetType().GetProperties(        
        System.Reflection.BindingFlags.Public
        | System.Reflection.BindingFlags.NonPublic
        | System.Reflection.BindingFlags.Instance
        | System.Reflection.BindingFlags.Static
        | System.Reflection.BindingFlags.DeclaredOnly)
       .Where(f => !f.PropertyType.IsPrimitive)
        .Where(f => f.PropertyType != typeof(String))
        .Where(p => (p.GetGetMethod(true) ?? p.GetSetMethod(true)).IsDefined(typeof(CompilerGeneratedAttribute), true))
        
        ;


      bool isError = false;

      var all = new List<MemberInfo>();
      all.AddRange(fi);
      all.AddRange(pi);


      // isError also marks that the header naming the component and its assembly was printed.
      // Example: two flagged members give the header, two field lines and the count line with 2,
      // returning true.
      foreach(var m in all.Where(m => !m.IsDefined(typeof(NotCheckedFieldOrPropCwComponentAttribute), true)))
      {
        if (!isError)
        {
          Assert.Message(new TestMessage(String.Format("Сборка: \"{1}\" Компонент: \"{0}\"", cwComponent, cwComponent.GetType().Assembly.GetName().Name), TestMessageType.Error));
        }

        Assert.Message(new TestMessage(String.Format("Поле: \"{0}\"", m.Name), TestMessageType.Error));
        isError = true;
        fieldsCount++;
      }

      if (isError)
      {
        Assert.Message(new TestMessage(String.Format("Число полей({0})",fieldsCount), TestMessageType.Error));
      }
      return isError;
    }


  }

}
