// Stand-in for the farm agent's client (FarmAgentConnection), whose library can't be had: only the
// members that the project calls. It connects over gtcp://host:port/FarmAgent to a farm agent (the
// stand-in in ../StandInServers plays one) and answers from what that agent reports at each read;
// with no connection it knows no PDB servers.
using System;
using System.Collections;
using System.Linq;
using Belikov.GenuineChannels;
using FarmAgent;
using FarmAgentInterface;

namespace FarmAgentConnection
{
	public class FarmAgentConnector
	{
		/// <summary>The object URI of the farm agent on its port.</summary>
		public const string AgentUri = "FarmAgent";

		private static readonly FarmAgentConnector _instance = new FarmAgentConnector();
		private IFarmAgent _agent;

		private FarmAgentConnector()
		{
			GenuineTcpClientChannel.RegisterOnce();
		}

		public static FarmAgentConnector Instance
		{
			get { return _instance; }
		}

		public bool HasConnection
		{
			get { return _agent != null; }
		}

		/// <summary>Kept as set; this stand-in never starts a farm agent itself.</summary>
		public bool RestartFarmAgentIfNone { get; set; }

		/// <summary>
		/// Connects to the farm agent at host:port and keeps the connection when the agent answers.
		/// The three flags, the client's kind and its id are taken as the callers pass them; the
		/// stand-in agent answers every kind of client alike.
		/// </summary>
		public bool connectServerToFarmAgent(string host, bool flag1, bool flag2, bool flag3, int port, SERVER_TYPE serverType, int serverId)
		{
			IFarmAgent agent = (IFarmAgent)Activator.GetObject(typeof(IFarmAgent), "gtcp://" + host + ":" + port + "/" + AgentUri);
			try
			{
				agent.getPDBServers();
			}
			catch (Exception)
			{
				return false;
			}
			_agent = agent;
			return true;
		}

		/// <summary>Every PDB server the agent reports, keyed by its address (ip:port).</summary>
		public Hashtable PDBsWithRemote
		{
			get { return toHashtable(reportedServers()); }
		}

		/// <summary>The PDB servers of one farm, keyed by their address (ip:port).</summary>
		public Hashtable getPDBsWithFarmId(int farmId)
		{
			return toHashtable(reportedServers().Where(pdb => pdb.FarmId == farmId));
		}

		/// <summary>The ids of the farms that the agent reports a PDB server for, ascending.</summary>
		public ArrayList FarmIdList
		{
			get { return new ArrayList(reportedServers().Select(pdb => pdb.FarmId).Distinct().OrderBy(id => id).ToArray()); }
		}

		/// <summary>Asks the agent; when it no longer answers, the connection is dropped.</summary>
		private PDBServer[] reportedServers()
		{
			IFarmAgent agent = _agent;
			if (agent != null)
			{
				try
				{
					return agent.getPDBServers();
				}
				catch (Exception)
				{
					_agent = null;
				}
			}
			return new PDBServer[0];
		}

		private static Hashtable toHashtable(System.Collections.Generic.IEnumerable<PDBServer> pdbs)
		{
			Hashtable table = new Hashtable();
			foreach (PDBServer pdb in pdbs)
			{
				table[pdb.Ip + ":" + pdb.Port] = pdb;
			}
			return table;
		}
	}
}
