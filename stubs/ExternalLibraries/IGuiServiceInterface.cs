// Stand-in for the PDB server's remoting interface (ComInterfaces), whose library can't be had:
// only the members that the project calls. The stand-in PDB servers in ../StandInServers implement it.
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace ComInterfaces
{
	public interface IGuiServiceInterface
	{
		Result connectionCheck();
		Result getAllPens();
		Result getAllSections();
		Result getAllCurves();
		Result getAllMixes();
		Result getPen(int penId);
		Result updatePen(Pen pen, bool fromClient);
		Result updatePenFromImportExportServer(Pen pen, bool fromClient);
		Result login(ClientLogin clientLogin, string clientInfo);
	}
}
