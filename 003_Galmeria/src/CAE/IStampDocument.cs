/*
 * Read-only document label, number, code, page number and title strings, plus a method that builds
 * ReportStampData from a CaeProject.
 */
using System;
using Galmeria.Studio.Solution;

namespace Galmeria.CAE
{
    public interface IStampDocument
    {
        String DocumentLabel { get; }
        String DocumentNumber { get;}           
        String DocumentCode { get; }
        String PageNumber { get; }
        String DocumentTitle { get; }
        ReportStampData CreateStampData(CaeProject project);
    }
}
