// Part of the stand-in farm servers: one PDB server. It keeps its controller's pens in memory, so an
// update is seen by the next read; an unknown pen id fails, and a login is checked against the
// controller's users.
using System;
using System.Collections.Generic;
using System.Linq;
using ComInterfaces;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace StandInServers
{
	public class PdbServer : MarshalByRefObject, IGuiServiceInterface
	{
		public const string ObjectUri = "ClientTCP";

		private readonly FarmData.ProcessController _processController;
		private readonly object _lock = new object();

		public PdbServer(FarmData.ProcessController processController)
		{
			_processController = processController;
		}

		public Result connectionCheck()
		{
			return succeeded(null);
		}

		public Result getAllPens()
		{
			lock (_lock)
			{
				return succeeded(new PenList { List = new List<Pen>(_processController.Pens) });
			}
		}

		public Result getAllSections()
		{
			return succeeded(new SectionList { List = new List<Section>(_processController.Sections) });
		}

		public Result getAllCurves()
		{
			return succeeded(new CurveList { List = new List<Curve>(_processController.Curves) });
		}

		public Result getAllMixes()
		{
			return succeeded(new MixesList { List = new List<Mixes>(_processController.Mixes) });
		}

		public Result getPen(int penId)
		{
			lock (_lock)
			{
				Pen pen = _processController.Pens.FirstOrDefault(p => p.Id == penId);
				return pen == null ? failed() : succeeded(pen);
			}
		}

		/// <summary>Stores the pen in place of the one with its id.</summary>
		public Result updatePen(Pen pen, bool fromClient)
		{
			lock (_lock)
			{
				int index = _processController.Pens.FindIndex(p => p.Id == pen.Id);
				if (index < 0)
				{
					return failed();
				}
				_processController.Pens[index] = pen;
				return succeeded(pen);
			}
		}

		public Result updatePenFromImportExportServer(Pen pen, bool fromClient)
		{
			return updatePen(pen, fromClient);
		}

		public Result login(ClientLogin clientLogin, string clientInfo)
		{
			bool known = _processController.Users.Any(u => u.Username == clientLogin.Username && u.Password == clientLogin.Password);
			return known ? succeeded(null) : failed();
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		private static Result succeeded(object entity)
		{
			return new Result { Succeed = true, EntityObject = entity };
		}

		private static Result failed()
		{
			return new Result { Succeed = false };
		}
	}

	/// <summary>Starts one PDB server in an AppDomain of its own.</summary>
	public class PdbServerHost : MarshalByRefObject
	{
		public static void ServeInOwnDomain(FarmData.ProcessController processController)
		{
			AppDomain domain = AppDomain.CreateDomain("PDB server " + processController.Ip + ":" + processController.Port);
			PdbServerHost host = (PdbServerHost)domain.CreateInstanceAndUnwrap(typeof(PdbServerHost).Assembly.FullName, typeof(PdbServerHost).FullName);
			host.Serve(processController);
		}

		public void Serve(FarmData.ProcessController processController)
		{
			Program.Listen(processController.Ip, processController.Port, new PdbServer(processController), PdbServer.ObjectUri, typeof(IGuiServiceInterface));
		}
	}
}
