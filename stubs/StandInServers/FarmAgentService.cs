// Part of the stand-in farm servers: the farm agent, which reports the PDB servers of the data file.
using System;
using System.Collections.Generic;
using FarmAgent;
using FarmAgentConnection;

namespace StandInServers
{
	public class FarmAgentService : MarshalByRefObject, IFarmAgent
	{
		private readonly PDBServer[] _pdbServers;

		public FarmAgentService(FarmData data)
		{
			List<PDBServer> pdbServers = new List<PDBServer>();
			foreach (FarmData.Farm farm in data.Farms)
			{
				foreach (FarmData.ProcessController processController in farm.ProcessControllers)
				{
					pdbServers.Add(new PDBServer
					{
						Id = processController.Id,
						FarmId = farm.Id,
						FarmName = farm.Name,
						PcName = processController.Name,
						Ip = processController.Ip,
						Port = processController.Port,
					});
				}
			}
			_pdbServers = pdbServers.ToArray();
		}

		public PDBServer[] getPDBServers()
		{
			return _pdbServers;
		}

		/// <summary>The agent lives as long as the program.</summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
