/*
 * Gives typed access to one process controller's pens, curves and mixes and applies single pen
 * updates. Every method first resolves the server's remote interface through
 * FarmInterface.Instance. Readers return an empty list (or null for GetPen) when the server is not
 * found or its call reports failure. Updates log in first on the same interface and then write the
 * pen.
 */
using System;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using ComInterfaces;
using FarmAgentConnection;
using FarmAgent;

namespace PritaTia.Interface
{
    public class PdbServerInterface
    {
        /// <summary>
        /// Each access returns a new, field-less object.
        /// </summary>
        public static PdbServerInterface Instance
        {
            get { return new PdbServerInterface(); }
        }

        public List<Pen> GetPens(int farmId, int pcid)
        {
            List<Pen> pens = new List<Pen>();
            IGuiServiceInterface serviceInterface = FarmInterface.Instance.GetPdbServiceInterface(farmId, pcid);
            if (serviceInterface != null)
            {
                Result result = serviceInterface.getAllPens();

                if (result.Succeed)
                {
                    pens.AddRange(((PenList)result.EntityObject).List);
                }
            }
            return pens;
        }

        public List<Curve> GetCurves(int farmId, int pcid)
        {
            List<Curve> curves = new List<Curve>();
            IGuiServiceInterface serviceInterface = FarmInterface.Instance.GetPdbServiceInterface(farmId, pcid);
            if (serviceInterface != null)
            {
                Result result = serviceInterface.getAllCurves();

                if (result.Succeed)
                {
                    curves.AddRange(((CurveList)result.EntityObject).List);
                }
            }
            return curves;
        }

        public List<Mixes> GetMixes(int farmId, int pcid)
        {
            List<Mixes> mixes = new List<Mixes>();
            IGuiServiceInterface serviceInterface = FarmInterface.Instance.GetPdbServiceInterface(farmId, pcid);
            if (serviceInterface != null)
            {
                Result result = serviceInterface.getAllMixes();
                
                if (result.Succeed)
                {
                    mixes.AddRange(((MixesList)result.EntityObject).List);
                }
            }
            return mixes;
        }

        /// <summary>
        /// Returns null both when the server is missing and when the pen lookup fails, so callers
        /// cannot tell these cases apart.
        /// </summary>
        public Pen GetPen(int farmId, int pcid, int penId)
        {
            IGuiServiceInterface serviceInterface = FarmInterface.Instance.GetPdbServiceInterface(farmId, pcid);
            if (serviceInterface != null)
            {
                Result result = serviceInterface.getPen(penId);

                if (result.Succeed)
                {
                    return (Pen)result.EntityObject;
                }
            }
            return null;
        }

        /// <summary>
        /// invalidLogin is true only when the server was found and login failed. A missing server
        /// or a failed update returns false with invalidLogin false. Login and update use the same
        /// interface object, so the login must succeed before updatePen is sent.
        /// </summary>
        public bool UpdatePen(int farmId, int pcid, Pen pen, String username, String password, out bool invalidLogin)
        {
            invalidLogin = false;
            IGuiServiceInterface serviceInterface = FarmInterface.Instance.GetPdbServiceInterface(farmId, pcid);
            if (serviceInterface != null)
            {
                Result result = serviceInterface.login(new ClientLogin(username, password), "");

                if (result.Succeed)
                {
                    Result updateResult = serviceInterface.updatePen(pen, true);
                    return updateResult.Succeed;
                }
                else
                {
                    invalidLogin = true;
                    return false;
                }
            }
            return false;
        }
    }
}
