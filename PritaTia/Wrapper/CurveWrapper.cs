/*
 * Carries a curve's id and name together with the controller and farm it belongs to, as a data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace PritaTia.Wrapper
{
    [DataContract]
    public class CurveWrapper
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public int ProcessControllerId { get; set; }
        [DataMember]
        public int FarmId { get; set; }
    }
}
