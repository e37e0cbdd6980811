/*
 * Turns business-entity Pen records into PenWrapper objects through one lazily created shared
 * instance. GetPenWrappers walks the pens in order, skips those with no section and no animals,
 * copies each remaining pen's fields into a new wrapper and stamps every wrapper with the caller's
 * farm and process controller ids.
 */
using System;
using System.Collections.Generic;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace PritaTia.Converter
{
    public class PenConverter
    {
        /// <summary>
        /// Set only by the Instance getter, on its first read.
        /// </summary>
        private static PenConverter _instance;
        public static PenConverter Instance 
        { 
            get 
            { 
                if (_instance == null)
                {
                    _instance = new PenConverter();
                }
                return _instance; 
            } 
        }

        public List<Wrapper.PenWrapper> GetPenWrappers(List<Lanrarex.Ixvario.PDBServer.BusinessEntities.Pen> pens, int farmId, int processControllerId)
        {
            List<Wrapper.PenWrapper> result = new List<Wrapper.PenWrapper>();
            Wrapper.PenWrapper wrapper = null;
            foreach (Pen pen in pens)
            {
                // A pen is kept if any one of these three values is positive. A pen with
                // Section_Id 0, 0 sows and 0 pigs is dropped.
                if ((pen.Section_Id > 0) || (pen.NoOfSows > 0) || (pen.NoOfPigs > 0))
                {
                    wrapper = new Wrapper.PenWrapper();
                    wrapper.Id = pen.Id;
                    wrapper.Name = pen.Name;
                    wrapper.CurveId = pen.Curve_ID;
                    wrapper.Days = pen.Days;
                    wrapper.Deviation = pen.Deviation;
                    wrapper.DeviationDays = pen.DeviationDays;
                    wrapper.DeviationPercent = pen.DeviationPercent;
                    wrapper.DistributionQuantityKg = pen.DistributionQuantityKg;
                    // Taken from the arguments, so every wrapper in one call gets the same farm
                    // id, whatever the pen holds.
                    wrapper.FarmId = farmId;
                    wrapper.FixedQuantity = pen.FixedQuantity;
                    wrapper.GroupId = pen.Group_ID;
                    wrapper.Mixture = pen.Mixture;
                    wrapper.MultiphaseMixture = pen.MultiphaseMixture;
                    wrapper.NoOfPigs = pen.NoOfPigs;
                    wrapper.NoOfSows = pen.NoOfSows;
                    wrapper.PenDays = pen.PenDays;
                    wrapper.PercentOfMaxDailyQuantity = pen.PercentOfMaxDailyQuantity;
                    wrapper.ProcessControllerId = processControllerId;
                    wrapper.SectionId = pen.Section_Id;
                    wrapper.Summation = pen.Summation;
                    // The wrapper stores the status as its numeric value.
                    wrapper.ValveStatus = (int)pen.ValveStatus;
                    wrapper.Weight = pen.Weight;

                    result.Add(wrapper);
                }
            }

            // Keeps the input order. The list is empty when no pen passes the filter.
            return result;
        }
    }
}
