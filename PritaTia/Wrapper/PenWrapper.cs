/*
 * Holds one pen as a flat data contract for JSON. It has the pen fields plus ProcessControllerId
 * and FarmId, which JsonService.UpdatePen uses to find the server and the stored pen. When
 * updating, JsonService copies only some fields back into the pen. DistributionQuantityKg,
 * PercentOfMaxDailyQuantity, PenDays, Summation, MultiphaseMixture and GroupId are not written
 * back.
 */
using System;
using System.Runtime.Serialization;

namespace PritaTia.Wrapper
{
    [DataContract]
    public class PenWrapper
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public int Days { get; set; }
        [DataMember]
        public Double Weight { get; set; }
        [DataMember]
        public int NoOfSows { get; set; }
        [DataMember]
        public int NoOfPigs { get; set; }
        [DataMember]
        public int Mixture { get; set; }
        /// <summary>
        /// A single character; JsonService copies it unchanged into the pen's Deviation.
        /// </summary>
        [DataMember]
        public Char Deviation { get; set; }
        [DataMember]
        public int DeviationDays { get; set; }
        [DataMember]
        public int DeviationPercent { get; set; }
        [DataMember]
        public Double DistributionQuantityKg { get; set; }
        [DataMember]
        public Double PercentOfMaxDailyQuantity { get; set; }
        [DataMember]
        public int PenDays { get; set; }
        [DataMember]
        public Double Summation { get; set; }
        [DataMember]
        public Double FixedQuantity { get; set; }
        /// <summary>
        /// Kept as an int here; JsonService casts it to FEEDINGVALVE_STATUS when updating.
        /// </summary>
        [DataMember]
        public int ValveStatus { get; set; }
        [DataMember]
        public String MultiphaseMixture { get; set; }
        [DataMember]
        public int SectionId { get; set; }
        [DataMember]
        public int CurveId { get; set; }
        [DataMember]
        public int GroupId { get; set; }
        [DataMember]
        public int ProcessControllerId { get; set; }
        [DataMember]
        public int FarmId { get; set; }
    }
}
