/*
 * Carries an integer status from an operation.
 */
namespace PritaTia.Wrapper
{
	public class OperationResultWrapper
	{
		public System.Int32 OperationStatus { get; set; }
	}
}
