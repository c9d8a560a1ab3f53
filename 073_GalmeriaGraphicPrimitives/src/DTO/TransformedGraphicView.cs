/*
 * Serializable form of a view made of shell entities, each with its own transformation.
 * TransformedGraphicViewDataTransferObject holds the list and converts each entry through
 * TransformedShellEntityDataTransferObject. That class rebuilds the transformation and shell from
 * their DTOs and re-creates the mesh through SharedVerticesMeshFactory.
 */
using Galmeria.Mesh;

namespace Galmeria.GraphicPrimitives.DTO
{
    [Serializable]
    public sealed class TransformedGraphicViewDataTransferObject
    {
        readonly IReadOnlyList<TransformedShellEntityDataTransferObject> _entities;


        public TransformedGraphicViewDataTransferObject( IReadOnlyList<TransformedShellEntityDataTransferObject> entities )
        {
            Guard.ThrowIf.Argument.IsNull( entities, nameof( entities ) );

            _entities = entities;
        }


        public TransformedGraphicView ToTransformedGraphicView()
        {
            // Entries are converted in list order, and an empty list gives a view with no
            // entities.
            return new TransformedGraphicView(
                                              _entities.Select( entityData => entityData.ToTransformedShellEntity() )
                                                       .ToList() );
        }
    }

    [Serializable]
    public sealed class TransformedShellEntityDataTransferObject
    {
        public TransformedShellEntityDataTransferObject( ShellEntityDataTransferObject shell, TransformationDataTransferObject transformation )
        {
            // Only shell is null-checked, because the transformation is a struct and cannot be
            // null.
            Guard.ThrowIf.Argument.IsNull( shell, nameof( shell ) );

            Transformation = transformation;
            Shell = shell;
        }


        public ShellEntityDataTransferObject Shell { get; }
        public TransformationDataTransferObject Transformation { get; }


        public TransformedShellEntity ToTransformedShellEntity()
        {
            var transformation = this.Transformation.ToTransformation();
            var shell = this.Shell.ToShellEntity();

            // The shell's mesh, possibly the empty fallback, is rebuilt from its vertices and
            // faces by SharedVerticesMeshFactory, and its colour is kept.
            var new_shell = new ShellEntity( SharedVerticesMeshFactory.ToSharedVerticesMesh( shell.Mesh.Vertices, shell.Mesh.Faces ), shell.Color );
            return new TransformedShellEntity( new_shell, transformation );
        }
    }
}
