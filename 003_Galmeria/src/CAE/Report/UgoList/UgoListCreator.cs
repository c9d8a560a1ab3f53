/*
 * Draws the symbol register into the current drawing. CreateDoc prepares rows from the document,
 * derives a scale from the current paper data, asks the user for an insertion point and checks the
 * block file before calling Draw. Draw inserts a header block, then stacks one row block per row
 * downward. In each row, MakeUgo places either a copied element symbol through CreateElement or a
 * two-point sample trace through CreateTrace. An empty row list, a cancelled pick or a missing
 * block file ends the run before Draw.
 */
namespace Galmeria.CAE.Report.UgoList
{
    using System.Collections.Generic;
    using System.IO;

    using Galmeria.Acad;
    using static Galmeria.Acad.ToolwareModule;

    internal sealed class UgoListCreator
    {
        /// <summary>
        /// Name of the point symbol looked up in CreateTrace; two copies of it mark the ends of
        /// each sample trace.
        /// </summary>
        private const string POINT_UGO = "UGO_LIST_POINT";

        public void CreateDoc(Galmeria.CAE.UgoList documentObject)
        {
            documentObject.LoadConfig();
            var generator = new UgoListDataProvider();

            List<UgoDataRow> rows = generator.PrepareData(documentObject);
            // With no rows the user is never asked for a point.
            if (rows.Count == 0)
            {
                return;
            }

            PaperData paperData = AcadServices.Project.getCurrentPaperData();
            // The scale maps register units to drawing units: PaperScale 100 and AcadUnit 1 give
            // 100, while a zero or negative AcadUnit keeps 1.
            double scaleCoef = 1;
            if (paperData.AcadUnit > 0)
            {
                scaleCoef = paperData.PaperScale / paperData.AcadUnit;
            }

            // A non-positive ratio falls back to 1, so the factor used below is always positive.
            if (scaleCoef <= 0)
            {
                scaleCoef = 1;
            }

            AcadServices.Project.activateCadWindow();

            Point3d pos3d;
            ErrCode res = AcadServices.Selection.selectUserPoint(out pos3d, "\nУкажите точку вставки схемы");
            // Any result other than sOK, such as a cancelled pick, stops without drawing.
            if (res != ErrCode.sOK)
            {
                return;
            }

            string fileName = documentObject.GetBlockFileName();
            // Header and row blocks are read from this file, so nothing is drawn when it is
            // missing.
            if (!File.Exists(fileName))
            {
                return;
            }

            this.Draw(rows, pos3d, scaleCoef, fileName);
        }

        /// <summary>
        /// Row blocks are built in unscaled coordinates from the header's NEXT widget, then each
        /// row is scaled and moved about the insertion point.
        /// </summary>
        private void Draw(List<UgoDataRow> rows, Point3d point, double scaleCoef, string blockFileName)
        {
            // Block names in the file; the header must hold a NEXT widget and each row BASE,
            // SHIFT, DESCRIPTION, TITLE, BASE1, BASE2 and MIN_H.
            const string HEADER = "DOC_UGO_LIST_HEADER";
            const string ROW = "DOC_UGO_LIST_ROW";

            IRpDocument currentDocument = AcadServices.ReportService.curDocument();
            IRpPage documentPage = currentDocument.MakePageModalSpace(string.Empty);
            if (documentPage == null)
            {
                return;
            }

            // Создание первоначального блока
            IRpBlock docBlock = documentPage.MakeBlock(blockFileName, HEADER, point);
            // NEXT is read before the header is moved and scaled, so the whole row layout below
            // runs in unscaled units.
            IRpWidget nextPoint = docBlock.GetWidget("NEXT");

            // Центральная позиция вставки
            Point3d docCenterPt = nextPoint.Position;
            // Every row is inserted at this X, so subtracting it from a widget X gives that
            // widget's offset inside the row block.
            double nextX = docCenterPt.X;

            // Позиция текущей строки
            Point3d nextInsertionPoint = docCenterPt;

            // Графы А1,А2 главного блока
            double base1PosX = 0;
            double base2PosX = 0;

            // Сдвиг следующей строки по Y
            double yShift = 0;

            // Устанавливаем позицию вставки
            docBlock.Position = point;
            // The header is moved and scaled here; each row is scaled on its own after it is laid
            // out.
            docBlock.SetScale(scaleCoef, scaleCoef);

            IRpBlock prevRowBlock = null;

            foreach (UgoDataRow row in rows)
            {
                // Каждую отдельную строку реестра размещать в отдельном графическом примитиве
                prevRowBlock = docBlock.MakeBlock(blockFileName, ROW, nextInsertionPoint);
              
                // Widgets are read before the row is scaled or moved, so their positions share the
                // unscaled frame of nextX.
                IRpWidget margin = prevRowBlock.GetWidget("BASE");
                IRpWidget targetPosition = prevRowBlock.GetWidget("SHIFT");
                var descriptionWidget = prevRowBlock.GetWidget("DESCRIPTION") as IRpText;
                var textWidget = prevRowBlock.GetWidget("TITLE") as IRpText;

                IRpWidget base1Widget = prevRowBlock.GetWidget("BASE1");
                IRpWidget base2Widget = prevRowBlock.GetWidget("BASE2");
                IRpWidget minHeightWidget = prevRowBlock.GetWidget("MIN_H");

                // Сдвиг УГО в графе "Письма"
                Point3d base1Position = base1Widget.Position;
                base1PosX = base1Position.X;

                // Сдвиг графы "Примечания"
                Point3d base2Position = base2Widget.Position;
                base2PosX = base2Position.X;

                // Устанавливаем примечание
                descriptionWidget.SetText(row.Description);

                // Сдвиг текста
                double descriptionHeight = descriptionWidget.ActualHeight;

                // Базовая точка УГО
                Point3d targetPos = targetPosition.Position;
                // The gap between SHIFT and BASE, with its sign dropped: SHIFT.Y 8 and BASE.Y 10
                // give 2.
                double rowHeight = targetPos.Y - margin.Position.Y;
                if (rowHeight < 0)
                {
                    rowHeight *= -1;
                }

                // Two gaps plus the description height, but never less than BASE to MIN_H: gap 2
                // and text 5 give 9, raised to 15 if MIN_H lies 15 below BASE.
                double fullHeight = (2 * rowHeight) + descriptionHeight;
                if (fullHeight < margin.Position.Y - minHeightWidget.Position.Y)
                {
                    fullHeight = margin.Position.Y - minHeightWidget.Position.Y;
                }

                yShift = -fullHeight;

                // A row whose symbol cannot be made still gets its borders, scale and place, with
                // its symbol cell left empty, so the next row goes below it.
                this.MakeUgo(point, nextInsertionPoint, scaleCoef, base1Widget, textWidget, row, yShift);
                // The left border and the BASE1 and BASE2 column borders run in row-local
                // coordinates from the row top down to yShift.
                prevRowBlock.MakeLine(new Point3d(0, 0, 0), new Point3d(0, yShift, 0), 0, 0);
                prevRowBlock.MakeLine(new Point3d(base1PosX - nextX, 0, 0), new Point3d(base1PosX - nextX, yShift, 0), 0, 0);
                prevRowBlock.MakeLine(new Point3d(base2PosX - nextX, 0, 0), new Point3d(base2PosX - nextX, yShift, 0), 0, 0);
                // The unscaled insertion point moves down by the full height, so the next row
                // starts where this one ends.
                nextInsertionPoint.Y += yShift;
                prevRowBlock.SetScale(scaleCoef, scaleCoef);
                // The row offset is scaled about the picked point: point (0,0), a row at (0,-20)
                // and scale 100 end at (0,-2000).
                prevRowBlock.Position = point + (prevRowBlock.Position - point) * scaleCoef;
            }

            if (prevRowBlock == null)
            {
                return;
            }

            // Closes the table with a bottom line on the last row, from the left border to the
            // BASE2 column.
            prevRowBlock.MakeLine(new Point3d(0, yShift, 0), new Point3d(base2PosX - nextX, yShift, 0), 0, 0);

            // Проверка событий и перерисовка
            AcadServices.LinkService.checkEvents();
            AcadServices.LinkService.commandEnded();
        }

        /// <summary>
        /// Returns false before TITLE is set when the symbol cannot be made; Draw ignores the
        /// result.
        /// </summary>
        private bool MakeUgo(Point3d point, Point3d rowPos, double scaleCoef, IRpWidget base1Widget, IRpText textWidget, UgoDataRow row, double y)
        {
            Point3d targetPosition = rowPos;
            // The symbol sits three quarters of the way from the row edge to BASE1, halfway down
            // the row: row (10,-30), BASE1.X 50 and y -12 give (40,-36).
            targetPosition.X = rowPos.X + ((base1Widget.Position.X - rowPos.X) * 0.75);
            targetPosition.Y = rowPos.Y + (y * 0.5);

            // The spot is mapped to drawing coordinates about the picked point, the same way rows
            // are moved after scaling.
            Point3d planPosition = point + ((targetPosition - point) * scaleCoef);

            if (row.IsTrace)
            {
                if (!CreateTrace(scaleCoef, row, planPosition))
                {
                    return false;
                }
            }
            else
            {
                if (!CreateElement(row, planPosition))
                {
                    return false;
                }
            }

            textWidget.SetText(row.UgoNote);
            Point3d textPosition = rowPos;
            // The title is placed in row-local coordinates, 0.6 of the way to BASE1 and halfway
            // down, left of the symbol at 0.75.
            textPosition.X = (base1Widget.Position.X - rowPos.X) * 0.6;
            textPosition.Y = y * 0.5;
            textWidget.Position = textPosition;
            return true;
        }

        private bool CreateElement(UgoDataRow row, Point3d planPosition)
        {
            var node = row.UgoObject as AcadNode;
            if (node == null)
            {
                return false;
            }

            WoUgoData data;
            // The element's symbol data must be readable before its symbol is copied.
            ErrCode res = AcadServices.Ugo.getWoUgoData(node.AcId, out data);
            if (res != ErrCode.sOK)
            {
                return false;
            }

            // Копируем УГО элемента
            ObjectId planUgoId = AcadServices.Ugo.copyUgoId(node.UgoId, string.Empty);
            // A null copy id places nothing but still returns true, so the row keeps its title.
            if (!planUgoId.IsNull)
            {
                var planObj = ObjFactory.CreateObject(null, planUgoId, typeof(AcadSchemaElement), planPosition, 0.0, new Point3d(0, 0, 1)) as AcadSchemaElement;
                if (planObj == null)
                {
                    return false;
                }

                var targetElement = row.UgoObject as AcadNode;
                if (targetElement == null)
                {
                    return false;
                }

                // Если слой на "плане" не существует - создаем
                if (targetElement.AcId.paperId != planObj.AcId.paperId)
                {
                    AcadServices.Ugo.copyLayer(targetElement.LayerName, targetElement.AcId.paperId, planObj.AcId.paperId);
                }

                planObj.SetAcadLayer(targetElement.LayerName);
                planObj.Save();
            }

            return true;
        }

        private bool CreateTrace(double scaleCoef, UgoDataRow row, Point3d planPosition)
        {
            var trace = row.UgoObject as AcadTrace;
            if (trace == null)
            {
                return false;
            }

            ObjectId planUgoId = new ObjectId();
            WoUgoData data;

            ErrCode res = AcadServices.Ugo.getUgoData(POINT_UGO, out data);
            if (res == ErrCode.sOK)
            {
                // Находим УГО точки  в базе и с  его помощью  создаем 2 УГО  (начала и конца трассы)
                planUgoId = AcadServices.Ugo.getUgoId(data.FileName, data.UgoName);
            }

            Point3d basePosition = planPosition;
            // The end points sit 5 units either side before scaling, so at scale 100 they are 1000
            // apart.
            basePosition.X = basePosition.X - (5 * scaleCoef);

            Point3d targetPosition = planPosition;
            targetPosition.X = targetPosition.X + (5 * scaleCoef);

            var planObj = ObjFactory.CreateObject(null, planUgoId, typeof(AcadSchemaElement), basePosition, 0.0, new Point3d(0, 0, 1)) as AcadSchemaElement;
            var planObj2 = ObjFactory.CreateObject(null, planUgoId, typeof(AcadSchemaElement), targetPosition, 0.0, new Point3d(0, 0, 1)) as AcadSchemaElement;
            if (planObj == null || planObj2 == null)
            {
                return false;
            }

            // Если слой на "плане" не существует - создаем
            if (trace.AcId.paperId != planObj.AcId.paperId)
            {
                AcadServices.Ugo.copyLayer(trace.LayerName, trace.AcId.paperId, planObj.AcId.paperId);
            }

            // The trace links the two end points with an empty list of intermediate points, then
            // all three objects take the source trace's layer and are saved.
            var planTrace = TraceManager.LinkObjects<AcadSchemaTrace>(planObj.AcId, planObj2.AcId, basePosition, targetPosition, 0, 0, new AcadSystemLayer(), string.Empty, new List<Point3d>());
            planTrace.SetAcadLayer(trace.LayerName);
            planObj.SetAcadLayer(trace.LayerName);
            planObj2.SetAcadLayer(trace.LayerName);
            planTrace.Save();
            planObj.Save();
            planObj2.Save();
            return true;
        }
    }
}
