/*
 * Serves farm pen data as XML and applies pen edits sent back in the same XML shape. Every public
 * method first makes sure the local farm-agent connection exists. It then asks that connection for
 * the farm's PDB servers and opens a remote GUI interface to each one over Genuine Channels.
 * GetPenData writes one Pen element per pen and tags it with the NodeId of the server it came
 * from. UpdateWithPens groups the incoming pens by that NodeId, so each edit is routed back to the
 * same server. The class holds no fields, so calls share only the FarmAgentConnector singleton.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using ComInterfaces;
using FarmAgent;
using FarmAgentConnection;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Xml;
using Belikov.GenuineChannels;
using Belikov.GenuineChannels.TransportContext;
using System.Linq;
using FarmAgentInterface;

namespace PritaTia
{
    public class FarmAgentServiceAgent
    {


        /// <summary>
        /// Each access builds a new, field-less object, so callers get no cached state from it.
        /// </summary>
        public static FarmAgentServiceAgent Instance
        {
            get { return new FarmAgentServiceAgent(); }
        }

        public void ConnectToFarmAgent()
        {
            // Connects only when the connector has none, so repeated calls from every public
            // method are cheap after the first. RestartFarmAgentIfNone is cleared before the
            // connect call, so the setting is already in place when connecting starts.
            if (!FarmAgentConnector.Instance.HasConnection)
            {
               
                FarmAgentConnector.Instance.RestartFarmAgentIfNone = false;
                FarmAgentConnector.Instance.connectServerToFarmAgent("localhost", true, true, true, 8889, SERVER_TYPE.INTERFACE_SERVER,-1);
            }
        }


       



        /// <summary>
        /// Activator.GetObject only builds a proxy and does not contact the server. The
        /// connectionCheck round-trip is what makes an unreachable or wrong address fail here
        /// rather than at first real use. Any exception gives null, so callers must test for null.
        /// </summary>
        private IGuiServiceInterface connectToPDBServer(string address)
        {
            try
            {
                IGuiServiceInterface serverInterface = (IGuiServiceInterface)Activator.GetObject(typeof(IGuiServiceInterface), "gtcp://" + address + "/ClientTCP");

                serverInterface.connectionCheck();

                return serverInterface;
            }
            catch (Exception)
            {

                return null;
            }
        }

        private IGuiServiceInterface getPdbInterface(PDBServer pdb)
        {
            try
            {
                if(pdb != null)
                {
                    IGuiServiceInterface pdbInt = connectToPDBServer(pdb.Ip + ":" + pdb.Port);
                    if (pdbInt != null)
                    {
                        try
                        {
                            String channelUri;
                            ITransportContext transportContext;
                            GenuineUtility.FetchChannelUriFromMbr((MarshalByRefObject)pdbInt, out channelUri, out transportContext);
                        }
                        catch (Exception)
                        {

                        }
                    }
                    
                    return pdbInt;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up the farm's server table and returns the interface for the first server whose Id
        /// equals pcid. It returns null when no server matches or when the connection fails.
        /// </summary>
        private IGuiServiceInterface GetPdbServiceInterface(int farmId, int pcid)
        {
            ConnectToFarmAgent();
            Hashtable pdbs = FarmAgentConnector.Instance.getPDBsWithFarmId(farmId);
            foreach (PDBServer pdb in pdbs.Values)
            {
                if (pdb.Id == pcid)
                {
                    return getPdbInterface(pdb);
                }
            }
            return null;
        }

        /// <summary>
        /// Joins the connector's farm ids with ";". For example, ids 3 and 7 give "3;7", and no
        /// farms give an empty string.
        /// </summary>
        public string GetFarmList()
        {
            ConnectToFarmAgent();
            string farms = "";
       


            foreach (object farm in FarmAgentConnector.Instance.FarmIdList)
            {
                if (farms.Length > 0)
                    farms += ";";

                farms += farm;
            }
           

            return farms;
      
        }


        /// <summary>
        /// Builds the XML by string concatenation. Only Name, Deviation and MultiphaseMixture go
        /// through SecurityElement.Escape. Numbers are written with the current culture's default
        /// formatting, which the Convert calls in UpdateWithPens also use when reading them back.
        /// </summary>
        public string GetPenData(int farmId)
        {
            ConnectToFarmAgent();

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            sb.AppendLine("<Data>");
            Hashtable pdbs = FarmAgentConnector.Instance.getPDBsWithFarmId(farmId);
         
            foreach (PDBServer pdb in pdbs.Values)
            {
                IGuiServiceInterface guiInterface = getPdbInterface(pdb);
                // A server that cannot be reached is skipped, so its pens are simply missing from
                // the output and no error is reported.
                if (guiInterface == null)
                {
                    continue;
                }
                SectionList sectionList = new SectionList();
                Result sectionResult = guiInterface.getAllSections();
                // If the section query fails, pens are matched against a newly constructed
                // SectionList, so their summation unit is written as 0.
                if (sectionResult.Succeed)
                {
                    sectionList = (SectionList)sectionResult.EntityObject;
                }
                Result res = guiInterface.getAllPens();
                if (res.Succeed)
                {
                    PenList penList = (PenList)res.EntityObject;
                    foreach (Pen pen in penList.List)
                    {
                        sb.Append("<Pen id=\"" + pen.Id + "\">");
                        sb.Append("<Name>" + System.Security.SecurityElement.Escape(pen.Name) + "</Name>");
                        sb.Append("<Days>" + pen.Days + "</Days>");
                        sb.Append("<Weight>" + pen.Weight + "</Weight>");
                        sb.Append("<NoOfSows>" + pen.NoOfSows + "</NoOfSows>");
                        sb.Append("<NoOfPigs>" + pen.NoOfPigs + "</NoOfPigs>");
                        sb.Append("<Mixture>" + pen.Mixture + "</Mixture>");
                        sb.Append("<Deviation>" + System.Security.SecurityElement.Escape(pen.Deviation.ToString()) + "</Deviation>");
                        sb.Append("<DeviationDays>" + pen.DeviationDays + "</DeviationDays>");
                        sb.Append("<DeviationPercent>" + pen.DeviationPercent + "</DeviationPercent>");
                        sb.Append("<DistributionQuantityKg>" + pen.DistributionQuantityKg + "</DistributionQuantityKg>");
                        sb.Append("<PercentOfMaxDailyQuantity>" + pen.PercentOfMaxDailyQuantity + "</PercentOfMaxDailyQuantity>");
                        sb.Append("<PenDays>" + pen.PenDays + "</PenDays>");
                        // A pen gets its section's SummationUnit as an integer only when
                        // Section_Id is positive and present in the list; otherwise it gets 0. If
                        // several sections share that Id, one element is written per match.
                        if (pen.Section_Id > 0 && sectionList.List.Any(section => section.Id == pen.Section_Id))
                        {
                            foreach (Section section in sectionList.List)
                            {
                                if (section.Id == pen.Section_Id)
                                {
                                    sb.Append("<Section_SummationUnit>" + (int)section.SummationUnit + "</Section_SummationUnit>");
                                }
                            }
                        }
                        else
                        {
                            sb.Append("<Section_SummationUnit>0</Section_SummationUnit>");
                        }
                        sb.Append("<Summation>" + pen.Summation + "</Summation>");
                        sb.Append("<FixedQuantity>" + pen.FixedQuantity + "</FixedQuantity>");
                        sb.Append("<ValveStatus>" + (int)pen.ValveStatus + "</ValveStatus>");
                        sb.Append("<MultiphaseMixture>" + System.Security.SecurityElement.Escape(pen.MultiphaseMixture) + "</MultiphaseMixture>");
                        sb.Append("<SectionId>" + pen.Section_Id + "</SectionId>");
                        sb.Append("<CurveId>" + pen.Curve_ID + "</CurveId>");
                        sb.Append("<GroupId>" + pen.Group_ID + "</GroupId>");
                        // NodeId records which server the pen came from; UpdateWithPens uses it to
                        // send edits back to that server.
                        sb.Append("<NodeId>" + pdb.Id + "</NodeId>");
                        sb.Append("</Pen>");
                    }
                }
            }
            sb.AppendLine("</Data>");
            return sb.ToString();
        }


        public string UpdateWithPens(int farmId, string penXmlString)
        {
            XmlDocument doc = new XmlDocument();
            // Clearing the resolver stops external DTDs and entities from being fetched while
            // parsing. Malformed XML still throws from LoadXml, and that exception is not caught
            // here.
            doc.XmlResolver = null;
            doc.LoadXml(penXmlString);
            bool failed = false;
            Dictionary<int, PenList> nodeDic = new Dictionary<int, PenList>();
            // Only direct children of the root named Pen are read, and other nodes are ignored. A
            // Pen with a missing element, a bad number or an empty Deviation throws inside the try
            // and sets failed. Parsing then continues, but no server is updated if any pen failed.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    if (node.Name == "Pen")
                    {
                        try
                        {
                            Pen pen = new Pen();
                            pen.Id = Convert.ToInt32(node.Attributes["id"].Value);
                            pen.Name = node["Name"].InnerText;
                            pen.Days = Convert.ToInt32(node["Days"].InnerText);
                            pen.Weight = Convert.ToDouble(node["Weight"].InnerText);
                            pen.NoOfSows = Convert.ToInt32(node["NoOfSows"].InnerText);
                            pen.NoOfPigs = Convert.ToInt32(node["NoOfPigs"].InnerText);
                            // Only the first character of Deviation is kept, so "AB" stores 'A'.
                            pen.Deviation = node["Deviation"].InnerText.ToCharArray()[0];
                            pen.DeviationDays = Convert.ToInt32(node["DeviationDays"].InnerText);
                            pen.DeviationPercent = Convert.ToInt32(node["DeviationPercent"].InnerText);
                            pen.FixedQuantity = Convert.ToDouble(node["FixedQuantity"].InnerText);
                            pen.ValveStatus = (FEEDINGVALVE_STATUS)Convert.ToInt32(node["ValveStatus"].InnerText);
                            pen.Curve_ID = Convert.ToInt32(node["CurveId"].InnerText);
                            pen.Group_ID = Convert.ToInt32(node["GroupId"].InnerText);
                            int nodeId = Convert.ToInt32(node["NodeId"].InnerText);
                            // Groups pens by server so each server's interface is fetched once.
                            if (!nodeDic.Keys.Contains(nodeId))
                            {
                                nodeDic.Add(nodeId, new PenList());
                            }
                            nodeDic[nodeId].List.Add(pen);
                        }
                        catch (Exception)
                        {
                            failed = true;
                        }
                    }
                }
            }
            if (failed)
            {
                // A single format error rejects the whole batch before any update is made.
                return "Pens had wrong format or was not present";
            }
            else
            {
                string updateFailed = "";
                foreach (int nodeId in nodeDic.Keys)
                {
                    PenList penList = nodeDic[nodeId];
                    // If no server matches nodeId this is null, and each pen's call below throws,
                    // is caught and is listed as failed.
                    IGuiServiceInterface guiIf = GetPdbServiceInterface(farmId, nodeId);
                    foreach (Pen pen in penList.List)
                    {
                        try
                        {
                            // Fetches the stored pen and overwrites only the twelve fields parsed
                            // above. Mixture, Section_Id and the computed values keep their stored
                            // values.
                            Pen updatePen = (Pen)guiIf.getPen(pen.Id).EntityObject;
                            updatePen.Name = pen.Name;
                            updatePen.Days = pen.Days;
                            updatePen.Weight = pen.Weight;
                            updatePen.NoOfSows = pen.NoOfSows;
                            updatePen.NoOfPigs = pen.NoOfPigs;
                            updatePen.Deviation = pen.Deviation;
                            updatePen.DeviationDays = pen.DeviationDays;
                            updatePen.DeviationPercent = pen.DeviationPercent;
                            updatePen.FixedQuantity = pen.FixedQuantity;
                            updatePen.ValveStatus = pen.ValveStatus;
                            updatePen.Curve_ID = pen.Curve_ID;
                            updatePen.Group_ID = pen.Group_ID;
                            if (!guiIf.updatePenFromImportExportServer(updatePen, false).Succeed)
                            {
                                throw new Exception("Update failed!");
                            }
                        }
                        catch (Exception)
                        {
                            failed = true;
                            // Failed ids build up with a trailing separator; for example, pens 4
                            // and 9 failing give "4;9;". Updates of the other pens still go ahead.
                            updateFailed = updateFailed + pen.Id + ";";
                        }
                    }
                }
                if (failed)
                {
                    return updateFailed;
                }
                else
                {
                    return "UpdatedOK";
                }
            }
        }

    }
}
