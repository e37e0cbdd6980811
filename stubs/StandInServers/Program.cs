// Stand-in for the farm's servers, which are not rebuilt: it plays the farm agent on port 8889 and
// one PDB server per process controller on that controller's own address, each PDB server in its
// own AppDomain (the object URI ClientTCP is one per AppDomain), all from one data file:
// the first argument, else FarmData.json beside the program. It prints "ready" once all listen.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using FarmAgentConnection;
using Newtonsoft.Json;

namespace StandInServers
{
	public static class Program
	{
		public const int FarmAgentPort = 8889;

		public static void Main(string[] args)
		{
			string dataFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FarmData.json");
			FarmData data = JsonConvert.DeserializeObject<FarmData>(File.ReadAllText(dataFile));

			Listen("127.0.0.1", FarmAgentPort, new FarmAgentService(data), FarmAgentConnector.AgentUri, typeof(IFarmAgent));
			foreach (FarmData.Farm farm in data.Farms)
			{
				foreach (FarmData.ProcessController processController in farm.ProcessControllers)
				{
					PdbServerHost.ServeInOwnDomain(processController);
				}
			}

			Console.WriteLine("ready");
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Serves the object at tcp://ip:port/objectUri on a channel of this AppDomain's own.
		/// </summary>
		public static void Listen(string ip, int port, MarshalByRefObject service, string objectUri, Type serviceType)
		{
			Hashtable properties = new Hashtable();
			properties["name"] = "tcp" + port;
			properties["port"] = port;
			properties["bindTo"] = ip;
			ChannelServices.RegisterChannel(new TcpServerChannel(properties, null), false);
			RemotingServices.Marshal(service, objectUri, serviceType);
		}
	}
}
