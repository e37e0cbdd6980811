/*
 * Exposes the XML farm and pen operations as SOAP web methods. Each one hands its arguments
 * straight to a new FarmAgentServiceAgent and returns that agent's string unchanged. ScriptService
 * also allows calls from script.
 */
using System.Web;
using System.Web.Services;
using FarmAgent;
using FarmAgentConnection;
using ComInterfaces;
using Belikov.GenuineChannels;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using PritaTia.Interface;
using PritaTia.Converter;

namespace PritaTia
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class IxvarioService : System.Web.Services.WebService
    {

        public IxvarioService ()
        {
        }

        [WebMethod]
        public string GetFarmList()
        {
            return FarmAgentServiceAgent.Instance.GetFarmList();
        }

        [WebMethod]
        public string GetPenData(int farmId)
        {
            return FarmAgentServiceAgent.Instance.GetPenData(farmId);
        }

        [WebMethod]
        public string UpdateWithPens(int farmId, string penXmlString)
        {
            return FarmAgentServiceAgent.Instance.UpdateWithPens(farmId, penXmlString);
        }
    }
}
