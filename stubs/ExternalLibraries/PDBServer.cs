// Stand-in for the farm agent's description of one PDB server (FarmAgent), whose library can't be
// had: only the members that the project reads.
using System;

namespace FarmAgent
{
	[Serializable]
	public class PDBServer
	{
		/// <summary>The id of the process controller that the server serves.</summary>
		public int Id { get; set; }
		public int FarmId { get; set; }
		public string FarmName { get; set; }
		public string PcName { get; set; }
		public string Ip { get; set; }
		public int Port { get; set; }
	}
}
