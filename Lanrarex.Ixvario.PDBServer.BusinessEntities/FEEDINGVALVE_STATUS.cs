namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The state of a pen's feeding valve. Each member's text is the CLIENT_LANGUAGE key of the
	/// same suffix, FEEDINGVALVE_STATUS_V0 to FEEDINGVALVE_STATUS_V9.
	/// </summary>
	public enum FEEDINGVALVE_STATUS
	{
		V0,
		V1,
		V2,
		V3,
		V4,
		V5,
		V6,
		V7,
		V8,
		V9,
	}
}
