/*
 * Two static helpers for the docking layout. ZoneHelper walks a zone's windows, skips any that are
 * not WindowContent, and gathers their Content objects or titles; it can also move the titles of
 * the window holding a given content to the front. ControlHelper removes child controls, or
 * detaches a form, while focus sits on a hidden temporary button added to the owning form or
 * container, so the control being removed is not the active one at that moment. The button is
 * disposed and taken out again afterwards.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Galmeria.Utils;

namespace Galmeria.Studio.Forms.Docking
    {
    /// <summary>
    /// Класс-помощник для работы с зонами
    /// </summary>
    public class ZoneHelper
      {
      /// <summary>
      /// Возвращает множество содержимого контейнера
      /// </summary>
      /// <param name="z">Зона</param>
      public static ContentCollection Contents(Zone z)
         {
         ContentCollection names = new ContentCollection();
         foreach (Window w in z.Windows)
            {
            // Windows of other types contribute nothing; contents are added in window order, then
            // in each window's own order.
            WindowContent c = w as WindowContent;
            if (c != null)
               {
               foreach (Content cc in c.Contents)
                  names.Add(cc);
               }
            }
         return names;
         }

      /// <summary>
      /// Возвращает список заголовков содержимого контейнера
      /// </summary>
      /// <param name="z">Зона</param>
      public static StringCollection ContentNames(Zone z)
         {
         StringCollection names = new StringCollection();
         foreach (Window w in z.Windows)
            {
            WindowContent c = w as WindowContent;
            if (c != null)
               {
               foreach (Content cc in c.Contents)
                  names.Add(cc.Title);
               }
            }
         return names;
         }

      /// <summary>
      /// Возвращает список заголовков содержимого контейнера в порядке приоритетности окна
      /// </summary>
      /// <param name="z">Зона</param>
      public static StringCollection ContentNamesInPriority(Zone z, Content c)
         {
         // Every title of a window containing c is inserted at index 0, which reverses that
         // window's order: for windows W1 [X, Y] and W2 [A, B] with c in W2, the result is B, A,
         // X, Y.
         StringCollection names = new StringCollection();
         foreach (Window w in z.Windows)
            {
            WindowContent wc = w as WindowContent;
            if (wc != null)
               {
               if (wc.Contents.Contains(c))
                  {
                  foreach (Content cc in wc.Contents)
                     names.Insert(0, cc.Title);
                  }
               else
                  {
                  foreach (Content cc in wc.Contents)
                     names.Add(cc.Title);
                  }
               }
            }
         return names;
         }
      }

   /// <summary>
   /// Класс-помощник для удаления контролов без потери фокуса формы
   /// </summary>
   public class ControlHelper
      {
      /// <summary>
      /// Очистить все вложенные Controls
      /// </summary>
      /// <param name="control">Контрол</param>
      public static void RemoveAll(Control control)
         {
         // A null control or one without children needs no work, so no temporary button is
         // created.
         if (control == null || control.Controls.Count <= 0)
            {
            return;
            }

         Button tempButton = null;

         Form form = control.FindForm();

         if (form != null)
            {
            tempButton = new Button();
            tempButton.Visible = false;
            form.Controls.Add(tempButton);
            // Making the hidden button the active control moves focus off whatever child is about
            // to be cleared.
            form.ActiveControl = tempButton;
            }

         control.Controls.Clear();

         if (form != null)
            {
            tempButton.Dispose();
            form.Controls.Remove(tempButton);
            }
         }

      /// <summary>
      /// Remove control from control.ControlCollection
      /// </summary>
      /// <param name="coll">ControlCollection</param>
      /// <param name="item">Control</param>
      public static void Remove(Control.ControlCollection coll, Control item)
         {
         if (coll == null || item == null)
            {
            return;
            }

         Button tempButton = null;

         Form form = item.FindForm();

         if (form != null)
            {
            tempButton = new Button();
            tempButton.Visible = false;
            form.Controls.Add(tempButton);
            form.ActiveControl = tempButton;
            }

         coll.Remove(item);

         if (form != null)
            {
            tempButton.Dispose();
            form.Controls.Remove(tempButton);
            }
         }

      /// <summary>
      /// Remove control from control.ControlCollection
      /// </summary>
      /// <param name="coll">ControlCollection</param>
      /// <param name="index">index</param>
      public static void RemoveAt(Control.ControlCollection coll, int index)
         {
         // An index outside 0..Count-1 is ignored rather than thrown on; a valid one is removed
         // through Remove with the same focus handling.
         if (coll == null || index < 0 || index >= coll.Count)
            {
            return;
            }

         Remove(coll, coll[index]);
         }

      /// <summary>
      /// Detach form from its parent
      /// </summary>
      /// <param name="source">Source</param>
      /// <param name="form">Form</param>
      public static void RemoveForm(Control source, Form form)
         {
         // source must not be null. When it is not on a form, source itself is used if it is a
         // ContainerControl, and with no container the form is detached without moving focus.
         ContainerControl container = source.FindForm();

         if (container == null)
            {
            container = source as ContainerControl;
            }

         Button tempButton = new Button();

         if (container != null)
            {
            tempButton.Visible = false;
            container.Controls.Add(tempButton);
            container.ActiveControl = tempButton;
            }

         // Setting Parent to null takes the form out of its host's control collection.
         form.Parent = null;

         if (container != null)
            {
            tempButton.Dispose();
            container.Controls.Remove(tempButton);
            }

         }
      }
   }
