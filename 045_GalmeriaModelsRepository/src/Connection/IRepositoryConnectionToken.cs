/*
 * Declares a connection token whose only member is the project location the connection belongs to.
 */
namespace Galmeria.ModelsRepository.Connection;

using System.Diagnostics.CodeAnalysis;
using Core.Container.ProjectScope;

[SuppressMessage("ReSharper", "UnusedMemberInSuper.Global")]
public interface IRepositoryConnectionToken
{
  IProjectLocation ProjectLocation { get; }
}
