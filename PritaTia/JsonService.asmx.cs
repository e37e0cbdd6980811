/*
 * Gives script clients JSON access to farms, pens and pen updates. Each method serializes its
 * result with Json.NET and writes it straight to the HTTP response instead of returning a value.
 * Reads go through FarmInterface and PdbServerInterface. UpdatePen loads the stored pen, overlays
 * the client's fields, then logs in and saves through PdbServerInterface.
 */
using System;
using System.Web;
using System.Web.Services;
using FarmAgent;
using FarmAgentConnection;
using ComInterfaces;
using Belikov.GenuineChannels;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using PritaTia.Converter;
using PritaTia.Interface;
using Newtonsoft.Json;
using PritaTia.Wrapper;

namespace PritaTia
{
    [System.Web.Script.Services.ScriptService]
    public class JsonService : System.Web.Services.WebService
    {

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public void GetFarms()
        {
            String jsonFarms = JsonConvert.SerializeObject(FarmInterface.Instance.GetFarms());

            System.Web.HttpContext.Current.Response.Write(jsonFarms);
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(UseHttpGet=true, ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
        public void GetPens(int farmId, int processControllerId)
        {
            // Pens are passed through PenConverter together with the farm and controller ids. An
            // unknown controller gives an empty list rather than an error.
            String jsonPens = JsonConvert.SerializeObject(PenConverter.Instance.GetPenWrappers(PdbServerInterface.Instance.GetPens(farmId, processControllerId), farmId, processControllerId));
            
            System.Web.HttpContext.Current.Response.Write(jsonPens);
        }

        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        [WebMethod]
        public void UpdatePen(String penJson, String username, String password)
        {
            // Only POST is accepted. Other methods get 405 with an Allow header and no body.
            if (System.Web.HttpContext.Current.Request.HttpMethod != "POST")
            {
                System.Web.HttpContext.Current.Response.StatusCode = 405;
                System.Web.HttpContext.Current.Response.AppendHeader("Allow", "POST");
                return;
            }
            PenWrapper penWrapper =
                (PenWrapper) JsonConvert.DeserializeObject(penJson, typeof (PenWrapper));
            // The stored pen is fetched before login, so a missing pen reports status 0 whatever
            // the credentials are.
            Pen pen = PdbServerInterface.Instance.GetPen(penWrapper.FarmId, penWrapper.ProcessControllerId, penWrapper.Id);
            if (pen == null)
            {
                OperationResultWrapper notFoundResult = new OperationResultWrapper();
                notFoundResult.OperationStatus = 0;
                System.Web.HttpContext.Current.Response.Write(JsonConvert.SerializeObject(notFoundResult));
                return;
            }
            // These fields are copied from the client, including Section_Id and Mixture, which the
            // XML path leaves alone. GroupId and the computed values keep their stored values.
            pen.Name = penWrapper.Name;
            pen.Section_Id = penWrapper.SectionId;
            pen.Days = penWrapper.Days;
            pen.Weight = penWrapper.Weight;
            pen.NoOfSows = penWrapper.NoOfSows;
            pen.NoOfPigs = penWrapper.NoOfPigs;
            pen.Deviation = penWrapper.Deviation;
            pen.DeviationDays = penWrapper.DeviationDays;
            pen.DeviationPercent = penWrapper.DeviationPercent;
            pen.FixedQuantity = penWrapper.FixedQuantity;
            pen.Mixture = penWrapper.Mixture;
            pen.Curve_ID = penWrapper.CurveId;
            // The integer from the JSON is cast directly to FEEDINGVALVE_STATUS, so any int is
            // accepted here.
            pen.ValveStatus = (FEEDINGVALVE_STATUS) penWrapper.ValveStatus;

            bool isInvalidLogin = false;
            bool result = PdbServerInterface.Instance.UpdatePen(penWrapper.FarmId, penWrapper.ProcessControllerId, pen,
                                                                username, password, out isInvalidLogin);
            OperationResultWrapper operationResult = new OperationResultWrapper();
            // Status codes: 1 means saved, -1 means login rejected, and 0 means any other failure,
            // such as no server or a failed update.
            if(result)
            {
                operationResult.OperationStatus = 1;
            }
            else if(isInvalidLogin)
            {
                operationResult.OperationStatus = -1;
            }
            else
            {
                operationResult.OperationStatus = 0;
            }


            String jsonResult = JsonConvert.SerializeObject(operationResult);

            System.Web.HttpContext.Current.Response.Write(jsonResult);
        }

    }
}
