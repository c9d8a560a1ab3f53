using System;
using System.Collections.Generic;
using System.Drawing;
using Galmeria.Kit;
using System.Drawing.Drawing2D;
using Galmeria.Utils;

namespace Galmeria.Studio.Drawing
   {
   /// <summary>
   /// Абстрактный класс контекста рисования, основанный на
   /// .Net GDI+; не зависит от способа рисования, т.е.
   /// на GraphicsPath или непосредственно используя примитивы рисования.
   /// </summary>
   public abstract class DrawAcadContextBase : IDrawContext, IDisposable
      {
      /// <summary>
      /// Held by reference and null until Transform is set. TranslateTransform, RotateTransform and
      /// ResetTransform change this Matrix object in place, so they throw NullReferenceException
      /// before it is assigned.
      /// </summary>
      private Matrix _matrix;

      /// <summary>
      /// Матрица трансформации, расчитывается как
      /// Мэтрица трансформации модели * матрица трансформации вида
      /// </summary>
      public Matrix Transform
         {
         get
            {
            return _matrix;
            }
         set
            {
            _matrix = value;
            }
         }

      /// <summary>
      /// Инициалиазция контекста после сброса его состояния,
      /// в том числе: 
      /// Height // Высота двумерной модели
      /// Width // Ширина двумерной модели
      /// Т.е. данный метод должен быть вызван после вызова InitNew(int width, int height)
      /// </summary>
      protected virtual void Init()
         {
         }
      /// <summary>
      /// Инициализация рисования
      /// Вызывается перед вызовом каких либо методов рисования в отдельной пинии
      /// графического представления
      /// </summary>
      /// <param name="width">Width of new context</param>
      /// <param name="height">Height of new context</param>
      public virtual void InitNew(int width, int height)
         {
         // Width and Height are stored before Init so that overrides of Init see the new size.
         Width = width;
         Height = height;

         Init();
         }

      /// <summary>
      /// Отзеркалить вывод в данный контекст, вызов метода обратимый
      /// исправляет матрицу трансформации таким образом, чтобы зеркалить
      /// надпись не нужно, т.к. координаты всего контекста зерклаят через матрицу трансформации
      /// </summary>
      public void Mirror()
         {
         // Flips only the X axis and shifts by Width, so from the identity x maps to Width - x:
         // with Width 200, an x of 50 becomes 150. The Y scale is left unchanged, and a new Matrix
         // replaces the previous reference.
         IsMirrored = !IsMirrored;
         this.Transform = new Matrix(
            -this.Transform.Elements[0], this.Transform.Elements[1],
            this.Transform.Elements[2], this.Transform.Elements[3],
            (float)this.Width - this.Transform.OffsetX, this.Transform.OffsetY);
         }

      /// <summary>
      /// Является ли вывод зеркальным
      /// </summary>
      public bool IsMirrored { get; set; }

      /// <summary>
      /// Ширина
      /// </summary>
      public double Width { get; protected set; }

      /// <summary>
      /// Высота
      /// </summary>
      public double Height { get; protected set; }

      /// <summary>
      /// Линия
      /// </summary>
      /// <param name="pen">Кисть</param>
      /// <param name="start">Начальная точка линии</param>
      /// <param name="end">Конечная точка линии</param>
      public abstract void DrawLine(DrawPen pen, PointF start, PointF end);

      /// <summary>
      /// Нарисовать несколько линий
      /// </summary>
      /// <param name="pen">Кисть</param>
      /// <param name="points">Конечные точки линии</param>
      /// <remarks>
      /// Является стандартной реализацией через отрисовку множества линий.
      /// Можно переопределить по необходимости.
      /// </remarks>
      public virtual void DrawLines(DrawPen pen, PointF[] points)
         {
         // Draws one segment per adjacent pair, so n points give n - 1 lines and fewer than two
         // points draw nothing.
         for (int index = 0; index < points.Length - 1; index++)
            {
            DrawLine(pen, points[index], points[index + 1]);
            }
         }

      /// <summary>
      /// Очистить палитру установленным цветом
      /// </summary>
      /// <param name="color">Новый цвет на палитре</param>
      public abstract void Clear(CwColor color);

      /// <summary>
      /// Нарисовать сплошной прямоугольник со стандартной кисти
      /// </summary>
      /// <param name="brush">Кисти, должна быть взята из IDrawContext.Brushes</param>
      /// <param name="rect">Прямоугольник.</param>
      public abstract void FillRectangle(IDrawBrush brush, RectangleF rect);

      /// <summary>
      /// Нарисовать сплошной прямоугольник с заданой кистью
      /// </summary>
      /// <param name="brush">Кисть для заполнения прямоугольника</param>
      /// <param name="x">X координата</param>
      /// <param name="y">Y координата</param>
      /// <param name="width">Ширина</param>
      /// <param name="height">Высота</param>
      public virtual void FillRectangle(IDrawBrush brush, double x, double y, double width, double height)
         {
         // Coordinates are narrowed from double to float.
         RectangleF rect = new RectangleF((float)x, (float)y, (float)width,(float)height);
         FillRectangle(brush, rect);
         }

      /// <summary>
      /// Нарисовать прямоугольник
      /// </summary>
      /// <param name="pen">Кисть</param>
      /// <param name="x">X левого укласноего угла прямоугольника</param>
      /// <param name="y">Y левого укласноего угла прямоугольника</param>
      /// <param name="width">Ширина прямоугольника</param>
      /// <param name="height">Высота прямоугольника</param>
      public virtual void DrawRectangle(DrawPen pen, double x, double y, double width, double height)
         {
         List<PointF> points = new List<PointF>
         {
            new PointF((float)x, (float)y),
            new PointF((float)(x + width), (float)(y)),
            new PointF((float)(x + width), (float)(y + height)),
            new PointF((float)(x), (float)(y + height))
         };

         // The four corners are listed in order starting at (x, y) and drawn as a closed polygon
         // of four lines.
         DrawPolygon(pen, points.ToArray());
         }
      
      /// <summary>
      /// Нарисовать полигон
      /// </summary>
      /// <param name="pen">Кисть</param>
      /// <param name="points">Точки, которые нужно соединить отрезками</param>
      public virtual void DrawPolygon(DrawPen pen, PointF[] points)
         {
         // The array must not be empty, because the closing segment reads points[0]. A single
         // point yields a zero-length line from the point to itself.
         for (int index = 0; index < points.Length - 1; index++)
            {
            DrawLine(pen, points[index], points[index + 1]);
            }

         // Closing segment between the first point and the last.
         DrawLine(pen, points[0], points[points.Length - 1]);
         }

      /// <summary>
      /// Получить размер выводимой строки в единицах модели.
      /// </summary>
      /// <param name="text">Выводимый текст</param>
      /// <param name="fontName">Имя шрифта</param>
      /// <param name="fontHeight">Высота шрифта, hi</param>
      public abstract SizeF MeasureString(string text, string fontName, int fontHeight);

      /// <summary>
      /// Вывод текста, стандартная версия
      /// </summary>
      /// <param name="text">Выводимый текст</param>
      /// <param name="fontName">Имя шрифта</param>
      /// <param name="fontHeight">Высота шрифта, hi</param>
      /// <param name="brush">Кисть создано через IDrawContext.Brushes</param>
      /// <param name="pos">Левый нижний угол текста в текущих единицах</param>
      public virtual void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos) 
         {
         // The simple form draws unrotated text with no extra shift.
         DrawString(text, fontName, fontHeight, brush, pos, 0, new PointF());
	      }

      /// <summary>
      /// Вывод текста, продвинутая версия
      /// </summary>
      /// <param name="text">Выводимый текст</param>
      /// <param name="fontName">Имя шрифта</param>
      /// <param name="fontHeight">Высота шрифта, hi</param>
      /// <param name="brush">Кисть создано через IDrawContext.Brushes</param>
      /// <param name="pos">Левый нижний угол текста в текущих единицах</param>
      /// <param name="angle">Угол в градусах</param>
      /// <param name="addShift">Сдвиг в текущих единицах относительно pos</param>
      public abstract void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos, double angle,
         PointF addShift);

      /// <summary>
      /// Нарисовать прямоугольники
      /// </summary>
      /// <param name="pen">Кисть</param>
      /// <param name="rects">Прямоугольники для отрисовки</param>
      public virtual void DrawRectangles(DrawPen pen, RectangleF[] rects)
         {
         for (int i = 0; i < rects.Length; i++)
            {
            // Each rectangle is drawn as its own closed polygon.
            DrawRectangle(pen, rects[i].Left, rects[i].Top, rects[i].Width, rects[i].Height);
            }
         }

      /// <summary>
      /// Нарисовать эллипс
      /// </summary>
      /// <param name="pen">Кисть</param>
      /// <param name="x">X левого верхнего угла эллипса</param>
      /// <param name="y">Y левого верхнего угла эллипса</param>
      /// <param name="width">Ширина эллипса</param> 
      /// <param name="height">Высота эллипса</param>
      public abstract void DrawEllipse(DrawPen pen, double x, double y, double width, double height);

      /// <summary>
      /// Набор кистей
      /// </summary>
      public abstract IDrawBrushes Brushes { get; }
      /// <summary>
      /// Создать штриховую кисту.
      /// </summary>
      /// <param name="hatchstyle">Вид штриховки</param>
      /// <param name="foreColor">Цвет переднего плана</param>
      /// <param name="backColor">Цвет Заднего плана</param>
      public abstract IDrawBrush CreateDrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor);

      /// <summary>
      /// Сдвиг относительно границ области клиента контрола
      /// </summary>
      /// <param name="dx">Сдвиг по X</param>
      /// <param name="dy">Сдвиг по Y</param>
      /// <param name="order">Кончатенация</param>
      public void TranslateTransform(double dx, double dy, MatrixOrder order)
         {
         // With MatrixOrder.Append the shift is applied after the existing transform, in output
         // coordinates. With Prepend it is applied first, in model coordinates.
         this._matrix.Translate((float)dx, (float)dy, order);
         }

      /// <summary>
      /// Поворот вокруг появившихся координат (0,0)
      /// </summary>
      /// <param name="angle">Угол</param>
      /// <param name="order">Кончатенация</param>
      public void RotateTransform(double angle, MatrixOrder order)
         {
         // The angle is in degrees, as Matrix.Rotate expects, and the rotation is about the
         // current origin.
         this._matrix.Rotate((float)angle, order);
         }

      /// <summary>
      /// Приращение всех следующих преобразований
      /// </summary>
      /// <param name="dx">Сдвиг по X</param>
      /// <param name="dy">Сдвиг по Y</param>
      public void TranslateTransform(double dx, double dy)
         {
         // Without an order argument, Matrix.Translate prepends, so the shift applies in model
         // coordinates before the existing transform.
         _matrix.Translate((float)dx, (float)dy);
         }

      /// <summary>
      /// Сбрасывает трансформацию с учетом зеркалирования.
      /// </summary>
      public void ResetTransform()
         {
         _matrix.Reset();
       
         // Unlike Mirror, this negates both axes: with Width 200, the point (50, 30) maps to (150,
         // -30).
         if (IsMirrored)
            {
             Transform = new Matrix(
            -Transform.Elements[0], Transform.Elements[1],
            Transform.Elements[2], -Transform.Elements[3],
            Transform.OffsetX + (float)this.Width, Transform.OffsetY);
            }
         }

         public virtual void DrawLine(DrawPen pen, double x1, double y1, double x2, double y2)
            {
            // Coordinates are narrowed from double to float before drawing.
            this.DrawLine(pen, new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2));
            }
         /// <summary>
         /// Освобождение ресурсов
         /// </summary>
         public abstract void Dispose();
      }
   }
