/*
 * Records which group or feeder a segment belongs to, and shows that link as note and property
 * fields. The link lives in an AcadObjectRef created against this object and is backed by a stored
 * GlobalId. The Group getter refills the reference from that id when the reference is empty. Every
 * derived field reads through Group: owner name, number, source marking and title. UpdateTitleName
 * has to be called after the link changes for the title to follow it, and it marks the object
 * modified only when the text actually differs.
 */
using System;
using Galmeria.Acad;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.DocCore;
using static Galmeria.Acad.ToolwareModule;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using Galmeria.Studio;

namespace Galmeria.CAE
{
    [UgoType(3045, Name = "ElGroupSegment", Version = version, IsDo = true)]
    [NoteTable(Text = "Группа", Visible = false)]
    public class ElGroupSegment : AcadData, IGroupSegment
    {
        /// <summary>
        /// Serialization version, passed to the UgoType attribute on this class.
        /// </summary>
        public const int version = 2;
        private double _height;
        private AcadObjectRef _groupRef = null;
        private GlobalId _groupId;
        public ElGroupSegment()
        {
            // A new segment is neither master nor slave, starts with a default title, and gets an
            // empty reference owned by this segment.
            _isMaster = false;
            _isSlave = false;
            TitleName = "Группа";
            _groupRef = new AcadObjectRef(this);
        }

        [NoteField(Text = "Высота")]
        [Property(Text = "Высота", Category = "Характеристики", ReadOnly = true)]
        [UgoProperty]
        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        [UgoProperty(PrpType = PropertyType.Conditional)]
        public AcadObjectRef GroupRef
        {
            get { return _groupRef; }
            set { _groupRef = value; }
        }

        [NoteField(Text = "Маркировка обрудования владельца группы")]
        public string GroupOwnerName
        {
            get
            {
                // A feeder reports its own owner name, any other resolved group falls back to its
                // title, and no group at all yields a dash.
                CaeFider fider = Group as CaeFider;
                if (fider != null)
                {
                    return fider.FiderOwnerName;
                }
                else if (Group != null)
                {
                    return Group.TitleName;
                }
                return "-";
            }
        }

        [NoteField(Text = "Номер группы")]
        public string GroupNumber
        {
            get
            {
                // Only a feeder has a number; other groups and a missing group both give a dash.
                CaeFider fider = Group as CaeFider;
                if (fider != null)
                {
                    return fider.FiderNumber;
                }
                return "-";
            }
        }

        [NoteField(Text = "Группа/Фидер")]
        [Property(Text = "Группа/Фидер", Category = "Характеристики", ReadOnly = true)]
        public IAcadObject Group
        {
            get
            {
                // When the reference is empty, it is rebuilt from GroupId, but only if the id is
                // set, the main node owner is an ScsTrace and the far-link service reports that
                // object alive. Otherwise null is returned and the reference is left untouched.
                if (GroupRef == null || GroupRef.RefObject == null)
                {
                    if (GroupId.IsNull) return null;
                    if (!(MainAcadNodeOwner is ScsTrace)) return null;
                    if (!Galmeria.Acad.ToolwareModule.AcadServices.FarLinkService.isObjectAlive(GroupId)) return null;
                    GroupRef.AcId = GroupId;
                }
                return GroupRef.RefObject;
            }
            set
            {
            }
        }

        [UgoProperty]
        public GlobalId GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        public void UpdateTitleName()
        {
            if (GroupRef.RefObject == null)
            {
                return;
            }
            // Builds "<main owner title> [<group title>]"; for example, an owner titled Panel1
            // with a group titled F3 gives "Panel1 [F3]". Modify is called only when this differs
            // from the current title.
            string name = string.Format("{0} [{1}]", GroupRef.RefObject.MainOwner.TitleName, GroupRef.RefObject.TitleName);

            if (TitleName != name)
            {
                TitleName = name;
                Modify();
            }
        }


        string IGroupSegment.GroupName
        {
            get
            {
                if (Group == null)
                {
                    return "-";
                }
                else
                {
                    return "CaeFider";
                }
            }
        }

        string IGroupSegment.SrcName
        {
            get
            {
                if (Group == null)
                {
                    return "-";
                }
                else
                {
                    // The source name is the marking of the group's main owner, or a dash when
                    // that owner does not implement ILabeledObject.
                    ILabeledObject lab = Group.MainOwner as ILabeledObject;
                    if (lab == null) return "-";
                    return lab.Marking;
                }
            }
        }

        public override Enum Image
        {
            get
            {
                return Galmeria.ObjectLib.WireCommon.Images.GroupSegment;
            }
        }

    }
}
