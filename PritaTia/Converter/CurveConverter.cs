/*
 * Converts curve entities into CurveWrapper records and stamps each one with the farm and
 * controller ids that the caller supplies. Callers reach the converter through one shared
 * instance, which is created the first time it is accessed.
 */
using System;
using System.Collections.Generic;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace PritaTia.Converter
{
    public class CurveConverter
    {
        private static CurveConverter _instance;
        public static CurveConverter Instance 
        { 
            get 
            { 
                // The converter holds no per-call state, so every caller can share the single
                // instance built on first access.
                if (_instance == null)
                {
                    _instance = new CurveConverter();
                }
                return _instance; 
            } 
        }

        /// <summary>
        /// Returns one record for each curve in the input order; the farm and controller ids come from
        /// the arguments.
        /// </summary>
        public List<Wrapper.CurveWrapper> GetCurveWrappers(List<Curve> curves, int farmId, int processControllerId)
        {
            List<Wrapper.CurveWrapper> result = new List<Wrapper.CurveWrapper>();
            // An empty list gives an empty result, and a null list throws as soon as the foreach
            // starts. Each wrapper copies only the curve's id and name.
            foreach (Curve curve in curves)
            {
                Wrapper.CurveWrapper wrapper = new Wrapper.CurveWrapper();
                wrapper.Id = curve.Id;
                wrapper.Name = curve.Name;
                wrapper.FarmId = farmId;
                wrapper.ProcessControllerId = processControllerId;
                result.Add(wrapper);
            }

            return result;
        }
    }
}
