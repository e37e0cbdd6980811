namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The unit a section sums its feed in; written out by its number.
	/// </summary>
	public enum SUMMATION_UNIT
	{
		KG,
		GRAM,
	}
}
