/*
 * Creates, updates, positions and removes CAD notes (callouts) attached to drawing objects,
 * filling their text from note pattern items kept in settings under ConfigPath. Each path first
 * swaps an object implementing INoteWrapperObject for its wrapped object, so pattern lookup and
 * text generation run on that object while the note stays attached to the original id. makeNote
 * and UpdateNotes share one rule set for view type, arrow and border flags: one for a new note,
 * one for the existing notes of an object. CreateNote adds a note beside a device only if none of
 * that type exists yet, picking one of four rotation sectors both to rotate the offset and, in
 * ChangePosition, to align the note's rectangle. InstallNotes must run before the "Notes" schema
 * is used for pattern items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using Galmeria.Acad;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.DocCore;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using Galmeria.Studio.DataBase;
using Galmeria.Reflection;

namespace Galmeria.CAE
{
    public class NoteService : Galmeria.ModuleBase.CwComponent
    {
		[Galmeria.Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
		private string _configPath;

		/// <summary>
		/// Starts ConfigPath as an empty string rather than null; every settings call passes it
		/// through unchanged.
		/// </summary>
		public NoteService()
		{
			ConfigPath = string.Empty;
		}

		public string ConfigPath { get { return _configPath; } set { _configPath = value; } }

		public void ShowConfig()
		{
			NoteSettingsManager.ShowSettings(Notes, ConfigPath);
		}
		public NotePatternsSettingsItem GetNotePatternSettingsItem()
		{
			return NoteSettingsManager.GetSettingsItemSettingsItem(Notes, ConfigPath);
		}
		/// <summary>
		/// Registers the table and field attributes that the schema scans for in the given
		/// assemblies; attrList may be null to add no extra field attributes.
		/// </summary>
		public void InstallNotes(IEnumerable<Assembly> assemblies, IEnumerable<Type> attrList)
		{
			DocSchema schema = DocSchema.Create(Notes);
			schema.ChildProvider = null;

			schema.Assemblies.AddRange(assemblies);

			schema.TableAttributes.Add(typeof(NoteTableAttribute));
			schema.FieldAttributes.Add(typeof(Galmeria.Data.DataFieldPrimitiveAttribute));
			schema.FieldAttributes.Add(typeof(Galmeria.Data.DataFieldParentAttribute));
			schema.FieldAttributes.Add(typeof(SpecFieldAttribute));
			schema.FieldAttributes.Add(typeof(NoteFieldAttribute));

			if(attrList != null)
				schema.FieldAttributes.AddRange(attrList);

			// DocumentItemType is assigned only after BuildSchema has run.
			schema.BuildSchema();

			schema.DocumentItemType = typeof(CaeNotePatternItem);
		}
		/// <summary>
		/// Constant key that names both the schema and the settings section passed to
		/// NoteSettingsManager.
		/// </summary>
		public string Notes { get { return "Notes"; } }
		public NotePattern GetPattern()
		{
			return NoteSettingsManager.GetActivePattern(ConfigPath);
		}

		public NotePatternItem UserSelect()
		{
			return NoteSettingsManager.UserSelectNotePattern(null, ConfigPath);
		}
		public NotePatternItem UserSelect(Type type)
		{
			return NoteSettingsManager.UserSelectNotePattern(type, ConfigPath);
		}
		/// <summary>
		/// Needs exactly one selected id and returns silently otherwise; the user then picks one
		/// pattern item, which is applied to that object and to every object chosen afterwards.
		/// </summary>
		public void OnSpecNote(Galmeria.Acad.GlobalId[] objIds)
		{
			if (objIds.Length != 1)
				return;

			AcadObject obj = AcadNet.NewNet().OpenObject(objIds[0]); ;

			if (obj == null)
				return;

			object o = obj;

			INoteWrapperObject noteWrapper = o as INoteWrapperObject;

			if (noteWrapper != null)
				o = noteWrapper.GetNoteWrapperObject();

			// Calls go through the module's CaeModule.NoteService rather than this instance.
			NotePatternItem noteItem = CaeModule.NoteService.UserSelect(o.GetType());

			if (noteItem == null)
				return;
			CaeModule.NoteService.makeNote(objIds[0], noteItem);

			GlobalId globalId = new GlobalId();
			// Keeps prompting until the selection returns a null id; each chosen object gets the
			// same pattern item, which makeNote may swap for a same-category item if it doesn't
			// fit.
			do
			{
				globalId = ToolwareModule.AcadServices.Selection.selectWo("\nУкажите следующий объект для установки выноски. Отмена[ESC]");
				if (!globalId.IsNull)
					CaeModule.NoteService.makeNote(globalId, noteItem);
			} while (!globalId.IsNull);
		}
		public void makeNote(GlobalId id, NotePatternItem notePattern)
		{
			AcadNode aObj = AcadNet.NewNet().OpenObject(id) as AcadNode;
			if (aObj == null)
				return;

			object o = aObj;

			INoteWrapperObject noteWrapper = o as INoteWrapperObject;

			if (noteWrapper != null)
				o = noteWrapper.GetNoteWrapperObject();

			CaeNotePatternItem noteItem = notePattern as CaeNotePatternItem; 
			if (noteItem == null)
				return;

			// When the chosen item doesn't fit this object's type, the parent pattern is searched
			// for an item of the same Category for that type; if none exists, no note is made.
			if (!noteItem.IsValidForObject(o))
			{
				noteItem = (noteItem.Parent as NotePattern).GetPatternItemByCategory(o.GetType(), noteItem.Category) as CaeNotePatternItem;
				if (noteItem == null)
					return;
			}
			CadNoteTypeList noteType = noteItem.NoteViewType;
			AcadNoteLineArrow arrowType = noteItem.ArrowType;
			// Without an outline the arrow is forced to NO_LINE, whatever ArrowType says.
			if (!noteItem.HasOutLine)
				arrowType = AcadNoteLineArrow.NO_LINE;
			string[] noteString = new string[] { "Пусто" };
			List<string> noteStrings = new List<string>();
			noteStrings.AddRange(noteItem.Process(o));

			// A four-field note with a border but no split line is sent as FULL_TYPE with two
			// empty lines added; e.g. Process giving ["A","B"] sends ["A","B","",""].
			if (noteType == CadNoteTypeList.FOUR_TYPE)
			{
				if (noteItem.HasRectBorder && !noteItem.HasSplitLine)
				{
					noteType = CadNoteTypeList.FULL_TYPE;
					noteStrings.Add(string.Empty);
					noteStrings.Add(string.Empty);
				}
			}

			noteString = noteStrings.ToArray();

			// The text style is set before the note is added, so the new note picks it up.
			ToolwareModule.AcadServices.NoteService.setCurrentTextStyle(noteItem.TextStyle, noteItem.TextSize);
			GlobalId result = ToolwareModule.AcadServices.NoteService.addNoteToObject(id, noteType, noteItem.Name, arrowType, noteString);
			if (result.IsNull)
				return;
			// Border, split-line and shelf flags are applied to the created note afterwards and
			// the tooltip is rebuilt from them.
			AcadAttributeNote note = AcadNet.NewNet().OpenObject(result) as AcadAttributeNote;
			if (note != null)
			{
				note.IsLine = noteItem.HasSplitLine;
				note.IsBorder = noteItem.HasRectBorder;
				note.IsUnderlineML = noteItem.HasShelfLines;
				note.Tooltip = note.GetTooltipString();
			}
		}
		/// <summary>
		/// Re-renders every note already attached to obj; a null object or one with a null id is
		/// skipped.
		/// </summary>
		public void UpdateNotes(AcadNode obj, NotePattern pattern)
		{
			if (obj == null)
				return;

			if (obj.AcId.IsNull)
				return;

			object o = obj;

			INoteWrapperObject noteWrapper = o as INoteWrapperObject;

			if (noteWrapper != null)
				o = noteWrapper.GetNoteWrapperObject();

			GlobalId[] notes = ToolwareModule.AcadServices.NoteService.getObjectNotes(obj.AcId);

			foreach (GlobalId noteId in notes)
			{
				string noteType = string.Empty;
				int dType = 0;
				ToolwareModule.AcadServices.NoteService.getNoteDataType(noteId, out noteType, out dType);
				CaeNotePatternItem noteItem = null;
				// An empty type name marks a legacy note known only by its integer data type; it
				// is converted from obj itself, not from the wrapped object, and skipped if
				// conversion fails.
				if (string.IsNullOrEmpty(noteType))
				{
					noteItem = ConvertFromOldValue(obj, dType) as CaeNotePatternItem;
					if (noteItem == null)
						continue;
				}
				else
					if (pattern != null)
						noteItem = pattern.GetPatternItem(o.GetType(), noteType) as CaeNotePatternItem;
				if (noteItem != null)
				{
					CadNoteTypeList noteViewType = noteItem.NoteViewType;
					AcadNoteLineArrow noteArrowType = noteItem.ArrowType;
					if (!noteItem.HasOutLine)
						noteArrowType = AcadNoteLineArrow.NO_LINE;
					string[] nString = new string[] { "Пусто" };
					List<string> nStrings = new List<string>();
					nStrings.AddRange(noteItem.Process(o));

					if (noteViewType == CadNoteTypeList.FOUR_TYPE)
					{
						if (noteItem.HasRectBorder && !noteItem.HasSplitLine)
						{
							noteViewType = CadNoteTypeList.FULL_TYPE;
							nStrings.Add(string.Empty);
							nStrings.Add(string.Empty);
						}
					}

					nString = nStrings.ToArray();

					// Refreshes the existing note in place under the same view-type and padding
					// rules as makeNote.
					ToolwareModule.AcadServices.NoteService.refreshData(noteId, noteViewType, noteArrowType, nString);

					AcadAttributeNote note = AcadNet.NewNet().OpenObject(noteId) as AcadAttributeNote;
					if (note != null)
					{
						note.IsLine = noteItem.HasSplitLine;
						note.IsBorder = noteItem.HasRectBorder;
						note.IsUnderlineML = noteItem.HasShelfLines;
						note.Tooltip = note.GetTooltipString();
					}
				}
			}
		}
		public NotePatternItem ConvertFromOldValue(object obj, int dataType)
		{
			return CaeModule.NoteConverterService.Convert(obj, dataType);
		}
		/// <summary>
		/// Returns without adding anything when obj already has a note named like patternItem;
		/// unlike UpdateNotes, a legacy note that fails conversion also ends the whole method.
		/// </summary>
		public void CreateNote(AcadNode obj, CaeNotePatternItem patternItem, bool doRotation, Point3d shiftVec)
		{
			GlobalId[] notes = ToolwareModule.AcadServices.NoteService.getObjectNotes(obj.AcId);

			foreach (GlobalId noteId in notes)
			{
				string noteType = string.Empty;
				int dType = 0;
				ToolwareModule.AcadServices.NoteService.getNoteDataType(noteId, out noteType, out dType);
				if (string.IsNullOrEmpty(noteType))
				{
					CaeNotePatternItem noteItem = CaeModule.NoteService.ConvertFromOldValue(obj, dType) as CaeNotePatternItem;
					if (noteItem == null)
						return;
					if (noteItem.Name == patternItem.Name)
						return;
				}
				if (noteType == patternItem.Name)
					return;
			}

			ICaeDevice device = obj as ICaeDevice;
			if (device == null)
				return;

			Point3d pos = device.Position;
			Point3d rot = new Point3d(-1, 0, 0);
			// Without rotation the direction stays (-1,0,0), whatever the device's own rotation.
			if (doRotation)
				rot = device.Rotation;

			double rotAngle = ToolwareModule.AcadServices.MathService.angleToVector(rot, new Point3d(1, 0, 0), new Point3d(0, 0, 1));
			// The offset is scaled by the device's paper scale before it is rotated.
			shiftVec = device.PaperScale * shiftVec;
			Point3d shiftedVector = new Point3d();
			// Four sectors of rotAngle pick the offset rotation: up to π/4 or from 7π/4 rotate by
			// π, (π/4, 3π/4) by π/2, [3π/4, 5π/4] unchanged, [5π/4, 7π/4] by 3π/2. At exactly 5π/4
			// or 7π/4 the later test wins; e.g. rotAngle = π leaves shiftVec as it is.
			if ((rotAngle <= Math.PI / 4) || (rotAngle >= ((Math.PI) / 4) * 7))
				shiftedVector = ToolwareModule.AcadServices.MathService.rotateBy(shiftVec, (Math.PI), new Point3d(0, 0, 1));
			if ((rotAngle > Math.PI / 4) && (rotAngle < ((Math.PI) / 4) * 3))
				shiftedVector = ToolwareModule.AcadServices.MathService.rotateBy(shiftVec, Math.PI / 2, new Point3d(0, 0, 1));
			if ((rotAngle >= ((Math.PI) / 4) * 3) && (rotAngle <= ((Math.PI) / 4) * 5))
				shiftedVector = shiftVec;
			if ((rotAngle >= ((Math.PI) / 4) * 5) && (rotAngle <= ((Math.PI) / 4) * 7))
				shiftedVector = ToolwareModule.AcadServices.MathService.rotateBy(shiftVec, ((Math.PI) / 4) * 6, new Point3d(0, 0, 1));

			Point3d resultPosition = pos + shiftedVector;
			CadNoteTypeList noteViewType = patternItem.NoteViewType;
			AcadNoteLineArrow noteArrowType = patternItem.ArrowType;
			if (!patternItem.HasOutLine)
				noteArrowType = AcadNoteLineArrow.NO_LINE;
			string[] noteStrings = new string[] { "Пусто" };
			List<string> strings = new List<string>();
			// Text comes from the device object itself; no wrapper swap or four-field padding is
			// done here.
			strings.AddRange(patternItem.Process(device));
			noteStrings = strings.ToArray();

			GlobalId result = ToolwareModule.AcadServices.NoteService.addNoteToObject(obj.AcId, noteViewType, patternItem.Name, noteArrowType, noteStrings, resultPosition);
			if (result.IsNull)
				return;
			AcadAttributeNote note = AcadNet.NewNet().OpenObject(result) as AcadAttributeNote;
			note.IsLine = patternItem.HasSplitLine;
			note.IsBorder = patternItem.HasRectBorder;
			note.Tooltip = note.GetTooltipString();

			// The note is first placed at resultPosition, then moved so its rectangle sits by that
			// point in the same sector.
			ChangePosition(note, rotAngle, resultPosition, result);
		}
		private void ChangePosition(AcadAttributeNote noteAttr, double rotAngle, Point3d resultPosition, GlobalId noteId)
		{
			Point3d rPoint = new Point3d();
			Point3d lPoint = new Point3d();
			ToolwareModule.AcadServices.NoteService.getNoteDataRect(noteId, out rPoint, out lPoint);

			// Half the extents of the note's data rectangle, taken from the difference of the two
			// corner points.
			double noteHeight = (lPoint.Y - rPoint.Y) / 2;
			double noteWidth = (lPoint.X - rPoint.X) / 2;


			Point3d modifyingNotePosition = new Point3d();

			// Offsets per sector, e.g. a 40 by 10 rectangle (halves 20 and 5): first sector
			// (-20,0), second (0,-5), third (-20,-10), fourth (-40,-5).
			if ((rotAngle <= Math.PI / 4) || (rotAngle >= ((Math.PI) / 4) * 7))
				modifyingNotePosition.X = -noteWidth;
			if ((rotAngle > Math.PI / 4) && (rotAngle < ((Math.PI) / 4) * 3))
				modifyingNotePosition.Y = -noteHeight;
			if ((rotAngle >= ((Math.PI) / 4) * 3) && (rotAngle <= ((Math.PI) / 4) * 5))
			{
				modifyingNotePosition.X = -noteWidth;
				modifyingNotePosition.Y = -2 * noteHeight;
			}
			if ((rotAngle >= ((Math.PI) / 4) * 5) && (rotAngle <= ((Math.PI) / 4) * 7))
			{
				modifyingNotePosition.X = -2 * noteWidth;
				modifyingNotePosition.Y = -noteHeight;
			}

			resultPosition += modifyingNotePosition;

			// A null note gets no new position; resultPosition is a local copy, so nothing changes
			// for the caller.
			if (noteAttr == null)
				return;

			noteAttr.Position = resultPosition;
		}
		public void RemoveNotes()
		{
			// Loads the 2D net and deletes the notes of every node on the current paper, leaving
			// joint objects out.
			AcadNet net = AcadNet.NewNet();
			ToolwareModule.NetBuilder2D.Load(net, false);
			int currentPaperId = ToolwareModule.AcadServices.Database.getCurrentPaperId();
			List<GlobalId> nodeNotes = new List<GlobalId>();
			foreach (Galmeria.Common.Nets.INode node in net.Nodes)
				if (node is AcadNode && (node as AcadNode).AcId.paperId == currentPaperId && !(node is IJointObject))
					nodeNotes.AddRange(ToolwareModule.AcadServices.NoteService.getObjectNotes((node as AcadNode).AcId));
			// Note ids are all gathered in a first pass over the nodes and deleted in a second
			// pass.
			foreach (GlobalId noteId in nodeNotes)
			{
				AcadAttributeNote attribNote = net.OpenObject(noteId) as AcadAttributeNote;
				if (attribNote != null)
					attribNote.Delete();
			}
			// Called once, after all deletions.
			net.SaveMeModifiedObjects();
		}
	}
}
