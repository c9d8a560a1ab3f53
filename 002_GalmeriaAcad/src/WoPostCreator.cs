/*
 * Builds a post as a complex of three drawing objects at a point the user picks. The three objects
 * are a connector and two link objects made from the "-" UGO, one link at the picked point and one
 * 40 units above it. makePost creates the empty complex first and then the content; if the content
 * fails, the complex is deleted. CreateComplexPostContent creates the wrappers, places them, links
 * the connector ends to the links and returns their ObjectIds. On any failure it deletes what it
 * created and returns null; on success it only disposes the wrappers, so the objects remain.
 */
using System;
using System.Collections;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio;
using Galmeria.Studio.Utils;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public class WoPostCreator : CwComponent
    {
        [NotCheckedFieldOrPropCwComponent]
        private const string IncutPointLinkUgo = "-";

        public void makePost()
        {
            Point3d pos;
            // Any result other than sOK ends the command before anything is created.
            if (ToolwareModule.AcadServices.Selection.selectUserPoint(out pos, "\nУкажите точку вставки стояка:") !=
                ErrCode.sOK)
                return;

            // The complex exists before its content, so every later failure path must delete it.
            var complexWrapper = ToolwareModule.WoCreator.CreateEmptyComplex(-1);
            if (complexWrapper == null) return;
            using (complexWrapper)
            {
                var idList = CreateComplexPostContent(pos);
                complexWrapper.Open();
                // The center is written even when the content failed, just before the complex is
                // deleted.
                complexWrapper.ComplexCenter = pos;
                complexWrapper.Close();

                // A null list means the content was not built; deleting the complex leaves no
                // empty complex in the drawing.
                if (idList == null)
                {
                    complexWrapper.Delete();
                    return;
                }
                complexWrapper.Open();
                complexWrapper.setComplexFromObjList(idList);
                complexWrapper.Close();
            }
        }

        private ObjectId[] CreateComplexPostContent(Point3d pos)
        {
            var ar = new ArrayList();
            var objArr = new ArrayList();

            IWsWoWrapper conW = null;
            IWsWoWrapper downLink = null;
            IWsWoWrapper upLink = null;
            WoUgoData ugo;
            // UGO data for the link objects is fetched before any object is created, so a failure
            // here leaves nothing to clean up.
            var result = ToolwareModule.AcadServices.Ugo.getUgoData(IncutPointLinkUgo, out ugo);
            if (result != ErrCode.sOK)
                return null;

            conW = ToolwareModule.WoCreator.CreateEmptyConnector();
            downLink = ToolwareModule.WoCreator.CreateEmptyObject(ugo);
            upLink = ToolwareModule.WoCreator.CreateEmptyObject(ugo);

            objArr.Add(conW);
            objArr.Add(downLink);
            objArr.Add(upLink);

            var isCreateOk = false;

            // If any of the three creations returned null, the ones that did succeed are deleted
            // and disposed.
            if (!ComponentCreated(objArr))
            {
                DestroyComponents(objArr);
                return null;
            }

            try
            {
                Point3d upPos;
                var downPos = pos;
                // The upper point has the picked Z plus 40; a pick at Z=0 gives an upper end at
                // Z=40.
                pos.Z += 40;
                upPos = pos;

                // Connector point 0 receives upPos and point 1 receives downPos, matching the
                // links made below: end 0 goes to upLink and end 1 to downLink.
                setPostConnector(conW, upPos, downPos);
                setLinkPos(upLink, upPos);
                setLinkPos(downLink, downPos);

                ToolwareModule.AcadServices.LinkService.makeLink(conW.GlbId, 0, upLink.GlbId, 0);
                ToolwareModule.AcadServices.LinkService.makeLink(conW.GlbId, 1, downLink.GlbId, 0);

                // Order of the returned ids: connector, upper link, lower link.
                ar.Add(conW.ObjId);
                ar.Add(upLink.ObjId);
                ar.Add(downLink.ObjId);

                isCreateOk = true;
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }
            // isCreateOk is set only after every step in the try block ran, so a logged exception
            // leads to deleting all three objects.
            if (!isCreateOk)
            {
                DestroyComponents(objArr);
                return null;
            }
            // Success path: the wrappers are released but the objects stay in the drawing for
            // setComplexFromObjList.
            DisposeComponents(objArr);
            return (ObjectId[]) ar.ToArray(typeof (ObjectId));
        }

        private void setPostConnector(IWsWoWrapper wo, Point3d downPos, Point3d upPos)
        {
            wo.Open();
            var con = wo.Connector;
            con[0] = downPos;
            con[1] = upPos;

            wo.Close();
        }

        private void setLinkPos(IWsWoWrapper link, Point3d pos)
        {
            link.Open();
            link.Element.Center = pos;
            // Each post link has VolumeIncut turned off.
            link.WoDrive.VolumeIncut = false;
            link.Close();
        }

        private bool ComponentCreated(ArrayList objArr)
        {
            foreach (IWsWoWrapper w in objArr)
                if (w == null) return false;
            return true;
        }

        /// <summary>
        /// Deletes each object from the drawing, then disposes its wrapper; null entries are
        /// skipped.
        /// </summary>
        private void DestroyComponents(ArrayList objArr)
        {
            foreach (IWsWoWrapper w in objArr)
            {
                if (w == null) continue;
                w.Delete();
                w.Dispose();
            }
        }

        private void DisposeComponents(ArrayList objArr)
        {
            foreach (IWsWoWrapper w in objArr)
            {
                if (w == null) continue;
                w.Dispose();
            }
        }
    }
}
