using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Cloning;

/// <summary>
/// Carries over what a cloned product view needs besides its fields (run after the view is cloned).
/// </summary>
public interface IProductViewCloner
{
    void Clone(IReadOnlyProductView sourceView, IReadOnlyProductView clonedView, CloningParameters cloningParameters);
}
