/*
 * Holds the title-block stamp values for a report. It combines values copied from a project with
 * values read from an attached stamp document. The Markable attributes label properties that can
 * be used in masks. DocumentCode expands the StampDocumentCode mask against this object.
 */
using Galmeria.CAE.MarkService;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE
{
	public class ReportStampData
	{
		private IStampDocument _document;

		/// <summary>
		/// A null document is allowed. The document-backed properties then return empty strings.
		/// </summary>
		public void SetDocument(IStampDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// Copies the project's stamp fields one by one, so a null project throws. Derived classes
		/// can extend the copy.
		/// </summary>
		public virtual void SetProject(CaeProject project)
		{
			StampCustomerName = project.StampCustomerName;
			StampCustomerAddress = project.StampCustomerAddress;
			StampProjectName = project.StampProjectName;
			StampProjectStage = project.StampProjectStage;
			StampOrganizationName = project.StampOrganizationName;
			StampOrganizationCode = project.StampOrganizationCode;

			StampDocumentCode = project.StampDocumentCode;
			StampBasicMark = project.StampBasicMark;
			StampExDeveloper = project.StampExDeveloper;
			StampExCheck = project.StampExCheck;
			StampExManager = project.StampExManager;
			StampExDepManager = project.StampExDepManager;
			StampExNControl = project.StampExNControl;
			StampExConfirm = project.StampExConfirm;
			StampGIP = project.StampGIP;
		}

		public string StampBasicMark { get; set; }
		public string StampCustomerName { get; set; }
		public string StampCustomerAddress { get; set; }
		public string StampProjectName { get; set; }

		[Markable("Стадия проекта")]
		public string StampProjectStage { get; set; }

		public string StampOrganizationName { get; set; }

		[Markable("Шифр комплекта документации")]
		public string StampOrganizationCode { get; set; }

		public string StampDocumentCode { get; set; }
		public string StampExDeveloper { get; set; }
		public string StampExCheck { get; set; }
		public string StampExManager { get; set; }
		public string StampExDepManager { get; set; }
		public string StampExNControl { get; set; }
		public string StampExConfirm { get; set; }
		public string StampGIP { get; set; }
		public string DocumentLabel
		{
			get
			{
				if (_document == null)
				{
					return string.Empty;
				}
				return _document.DocumentLabel;
			}
		}

		[Markable("Порядковый номер документа")]
		public string DocumentNumber
		{
			get
			{
				if (_document == null)
				{
					return string.Empty;
				}
				return _document.DocumentNumber;
			}
		}

		[Markable("Обозначение документа")]
		public string DocumentTitle
		{
			get
			{
				if (_document == null)
				{
					return string.Empty;
				}
				return _document.DocumentTitle;
			}
		}

		public string PageNumber
		{
			get
			{
				if (_document == null)
				{
					return string.Empty;
				}
				return _document.PageNumber;
			}
		}

		/// <summary>
		/// Rebuilt on each read. The field list is loaded for the runtime type, so a subclass's
		/// markable properties are included. The mask is parsed, and the text is produced from this
		/// instance's current values.
		/// </summary>
		public string DocumentCode
		{
			get
			{
				MarkableInfo info = new MarkableInfo();
				info.MarkType = GetType();
				info.Mask = StampDocumentCode;
				CaeModule.MarkableService.LoadFields(info);
				info.ParseMask();
				return CaeModule.MarkableService.MakeText(this, info);
			}
		}
	}
}
