// Part of the stand-in for the farm agent's client (FarmAgentConnection): the remote interface that
// FarmAgentConnector asks and that the stand-in farm agent in ../StandInServers implements.
using FarmAgent;

namespace FarmAgentConnection
{
	public interface IFarmAgent
	{
		/// <summary>Every PDB server that the agent knows of.</summary>
		PDBServer[] getPDBServers();
	}
}
