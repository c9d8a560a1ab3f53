/*
 * Exposes a Word document template name and resolves a given template to its full path.
 */
namespace Galmeria.CAE
{
    public interface IWordPattern
    {
        string WordDocTemplate { get; }
        string GetDocTemplateFullPath(string template);
    }
}
