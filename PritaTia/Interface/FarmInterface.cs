/*
 * Builds an in-memory view of farms, their process controllers, and each controller's mixtures and
 * curves, using the PDB servers known to the local farm-agent connection. Each public method first
 * makes sure the shared FarmAgentConnector singleton is connected, then reads its PDB tables.
 * Per-controller data comes through PdbServerInterface and the converters, while
 * GetPdbServiceInterface hands back a live remoting proxy for one controller.
 */
namespace PritaTia.Interface
{
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using FarmAgent;

using FarmAgentConnection;

using FarmAgentInterface;

using ComInterfaces;

using PritaTia.Converter;
using PritaTia.Wrapper;

#endregion

public class FarmInterface
{
	/// <summary>
	/// Each access builds a new FarmInterface; no instance is cached.
	/// </summary>
	public static FarmInterface Instance
	{
		get
		{
			return new FarmInterface();
		}
	}
		
	/// <summary>
	/// Returns at once if the shared connector is already connected; otherwise it turns off agent
	/// restart and connects to the agent on localhost port 8889 as a PDB viewer.
	/// </summary>
	private bool connectToFarmAgent()
	{
		if (FarmAgentConnector.Instance.HasConnection)
		{
			return true;
		}
		
		FarmAgentConnector.Instance.RestartFarmAgentIfNone = false;
		
		return FarmAgentConnector.Instance.connectServerToFarmAgent(
		    "localhost", 
		    true, 
		    true, 
		    true, 
		    8889, 
		    SERVER_TYPE.PDB_VIEWER, 
		    -1);
	}

	/// <summary>
	/// Activator.GetObject only builds a proxy, so connectionCheck forces a real round trip; any
	/// failure, such as an unreachable server, yields null instead of an exception.
	/// </summary>
	private IGuiServiceInterface connectToPDBServer(string address)
	{
		try
		{
			var iserver = (IGuiServiceInterface)Activator.GetObject(
			    typeof(IGuiServiceInterface), 
			    "gtcp://" + address + "/ClientTCP");
			
			iserver.connectionCheck();
			
			return iserver;
		}
		catch (Exception)
		{
			return null;
		}
	}
	
	/// <summary>
	/// Addresses the server as "Ip:Port" and returns null for a null pdb or any failure.
	/// </summary>
	private ComInterfaces.IGuiServiceInterface getPdbInterface(FarmAgent.PDBServer pdb)
	{
		try
		{
			if (pdb != null)
			{
				ComInterfaces.IGuiServiceInterface server = this.connectToPDBServer(pdb.Ip + ":" + pdb.Port);

				if (server != null)
				{
					try
					{
						string channelUri;
						Belikov.GenuineChannels.TransportContext.ITransportContext transportContext;
						Belikov.GenuineChannels.GenuineUtility.FetchChannelUriFromMbr((MarshalByRefObject)server, out channelUri, out transportContext);
					}
					catch (Exception)
					{
					}
				}

				return server;
			}
			
			return null;
		}
		catch (Exception)
		{
			return null;
		}
	}
	
	/// <summary>
	/// Groups PDBs by FarmId, making one FarmWrapper per farm and one ProcessControllerWrapper per
	/// PDB. For example, PDBs (farm 2, pc 5), (farm 1, pc 3), (farm 2, pc 1) give farm 1 with [3]
	/// and farm 2 with [1, 5].
	/// </summary>
	public List<FarmWrapper> GetFarms()
	{
		this.connectToFarmAgent();
		
		List<FarmWrapper> farms = new List<FarmWrapper>();
		
		foreach (FarmAgent.PDBServer pdb in FarmAgentConnection.FarmAgentConnector.Instance.PDBsWithRemote.Values)
		{
			// is really the farm not existing in the list
			if (farms.Where(f => f.Id == pdb.FarmId).Count() == 0)
			{
				FarmWrapper farm = new FarmWrapper();
				farm.Id = pdb.FarmId;
				farm.Name = pdb.FarmName;
				farms.Add(farm);
			}
            
			// get the farm
			var pdbFarm = farms.Find(f => f.Id == pdb.FarmId);
			ProcessControllerWrapper pc = new ProcessControllerWrapper();
			pc.Id = pdb.Id;
			pc.Name = pdb.PcName;
			pc.FarmId = pdb.FarmId;
			// Mixtures and curves are fetched once per controller, so the cost grows with the
			// number of PDBs.
			pc.Mixtures = MixesConverter.Instance.GetMixtureWrappers(PdbServerInterface.Instance.GetMixes(pc.FarmId, pc.Id), pc.FarmId, pc.Id);
			pc.Curves = CurveConverter.Instance.GetCurveWrappers(PdbServerInterface.Instance.GetCurves(pc.FarmId ,pc.Id), pc.FarmId, pc.Id);
			pdbFarm.ProcessControllers.Add(pc);
			// Re-sorting after each add keeps the controllers ordered by Id.
			pdbFarm.ProcessControllers = pdbFarm.ProcessControllers.OrderBy(p => p.Id).ToList();			
		}

		// order the lists by id
		return farms.OrderBy(f => f.Id).ToList();
	}
	
	/// <summary>
	/// Ids come back in Hashtable order, unsorted; a farm with no PDBs gives an empty list.
	/// </summary>
	public List<int> GetProcessControllerIds(int farmId)
	{
		this.connectToFarmAgent();
		
		List<int> pcids = new List<int>();
		
		Hashtable pdbsInFarm = FarmAgentConnection.FarmAgentConnector.Instance.getPDBsWithFarmId(farmId);
		
		foreach (FarmAgent.PDBServer pdb in pdbsInFarm.Values)
		{
			pcids.Add(pdb.Id);
		}

		return pcids;
	}
	
	/// <summary>
	/// Returns the proxy for the first PDB whose Id matches pcid, or null if none matches or its
	/// server cannot be reached.
	/// </summary>
	public IGuiServiceInterface GetPdbServiceInterface(int farmId, int pcid)
	{
		this.connectToFarmAgent();
		
		Hashtable pdbsInFarm = FarmAgentConnection.FarmAgentConnector.Instance.getPDBsWithFarmId(farmId);
		
		foreach (FarmAgent.PDBServer pdb in pdbsInFarm.Values)
		{
			if (pdb.Id == pcid)
			{
				return this.getPdbInterface(pdb);
			}
		}
		
		return null;
	}
}
}
