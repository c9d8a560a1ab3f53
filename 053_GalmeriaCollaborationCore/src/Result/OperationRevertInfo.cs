/*
 * Pairs the description of the revert-direction change with the object that performs the revert,
 * as OperationResultBuilder.Build creates them; both must be non-null.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;


namespace Galmeria.Collaboration.Core.Result;

public sealed class OperationRevertInfo
{
	public ChangeDescription ChangeDescription { get; }

	public IOperationRevert OperationRevert { get; }


	internal OperationRevertInfo( ChangeDescription changeDescription,
	                              IOperationRevert  operationRevert )
	{
		Guard.ThrowIf.Argument.IsNull( changeDescription, nameof(changeDescription) );
		Guard.ThrowIf.Argument.IsNull( operationRevert,   nameof(operationRevert)   );
		
		ChangeDescription = changeDescription;
		OperationRevert   = operationRevert;
	}
}
