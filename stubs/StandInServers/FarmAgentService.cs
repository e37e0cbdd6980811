// Part of the stand-in farm servers: the farm agent, which reports the PDB servers of the data file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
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

		/// <summary>Listens on 127.0.0.1:port with the agent at the URI that the connector asks.</summary>
		public static void Serve(FarmData data, int port)
		{
			ChannelServices.RegisterChannel(new TcpServerChannel(TcpProperties("127.0.0.1", port), null), false);
			RemotingServices.Marshal(new FarmAgentService(data), FarmAgentConnector.AgentUri, typeof(IFarmAgent));
		}

		public static IDictionary TcpProperties(string ip, int port)
		{
			Hashtable properties = new Hashtable();
			properties["name"] = "tcp" + port;
			properties["port"] = port;
			properties["bindTo"] = ip;
			return properties;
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
