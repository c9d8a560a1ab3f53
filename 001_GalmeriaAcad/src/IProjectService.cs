/*
 * Declares a project of papers addressed by name or by int id, with conversion between the two. It
 * also covers paper data and format queries and access to the CAD window.
 */
using System;
using System.Windows.Interop;
using System.Windows;

using Galmeria.Acad;
using Galmeria.Utils;
using Galmeria.Kit;


namespace Galmeria.Acad
{
	public interface IProjectService
	{
		ErrCode openProject(string[] fNames);
		ErrCode closeProject();
		ErrCode saveProject();
		bool isProjectOpened();
		ErrCode addNewPaper(string fileName, string tmplName);
		ErrCode addExistingPaper(string fileName);
		ErrCode remPaper(string fileName);
        ErrCode remPaper(int paperId);
		/// <summary>
		/// Returns the paper list as two out arrays, one of ids and one of names.
		/// </summary>
		ErrCode getPaperList(out int[] paperIds, out string[] paperNames);
		int getPaperId(string paperName);
		string getPaperName(int paperId);
		ErrCode showPaper(string paperName);
		ErrCode hidePaper(string paperName);
		bool isPaperVisible(string paperName);
		bool isCurrentPageInProject();
		bool isQuiescentState();
		bool isCurPaperGalmeRia();
		bool isClosePossible();
		PaperData getPaperData(string paperName);
		void setPaperData(string paperName,PaperData paperData);
		PaperData getCurrentPaperData();
		void setCurrentPaperData(PaperData paperData);
		string[] getPaperFormats();
		/// <summary>
		/// Width and height come back through out doubles for the named format.
		/// </summary>
		void getPaperFormat(string name, out double width, out double height);
		void activateCadWindow();
		IntPtr getCadWindowHandle();
        /// <summary>
        /// Hosts a WPF FrameworkElement and returns the HwndSource, a Win32 window wrapper from
        /// System.Windows.Interop.
        /// </summary>
        HwndSource createDockControlBar(System.Windows.FrameworkElement frameworkElement, 
                                        string docControlName, bool hasCloseButton);
    };
}
