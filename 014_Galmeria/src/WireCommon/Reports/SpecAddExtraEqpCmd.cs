/*
 * Abstract command that opens the extra-equipment editor for a specification document, using a
 * data source that a derived class supplies. The editor works on a file next to the document that
 * has the .sxd extension; for example, a document at a.dwg gives a.sxd.
 */
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Studio.Tree;

namespace Galmeria.WireCommon.Reports
{
    public abstract class SpecAddExtraEqpCmd : DocReportCommand<Specification>
    {
	    public override bool Enabled
	    {
			get { return Supported; }
	    }

	    public override bool Supported
		{
			get
			{
				return base.Supported || CaeAddin.Studio.ActiveItem is Specification;
			}
		}

	    public override void DoImpl()
	    {
			// PrjPath is static and shared by every instance, so the command does nothing until
			// some caller assigns a non-empty value.
			if (string.IsNullOrEmpty(_prjPath))
				return;
		    string path = System.IO.Path.ChangeExtension(DocumentObject.Document.Path, ".sxd");

			IDataSource dataSource = GetActiveDataSource();
			SpecExtraEquipment extraEquip = new SpecExtraEquipment();
			extraEquip.EditExtraEquipment(path, dataSource);
	    }

	    protected abstract IDataSource GetActiveDataSource();

		private static string _prjPath = "";
		public static string PrjPath
		{
            get
            {
                return _prjPath;
            }
            set
            {
                _prjPath = value;
            }
		}
    }
}
