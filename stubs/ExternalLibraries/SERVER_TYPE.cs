// Stand-in for the farm agent's client kinds (FarmAgentInterface), whose library can't be had: only
// the members that the project names.
namespace FarmAgentInterface
{
	public enum SERVER_TYPE
	{
		INTERFACE_SERVER,
		PDB_VIEWER,
	}
}
