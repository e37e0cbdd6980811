/*
 * Describes one mixture, carrying its farm and controller ids so it can be traced to where it came
 * from.
 */
namespace PritaTia.Wrapper
{
#region using

using System.Runtime.Serialization;

#endregion

/// <summary>
/// With DataContractSerializer, only members marked DataMember are serialized.
/// </summary>
[DataContract]
public class MixtureWrapper
{
	[DataMember] 
	public int Id { get; set; }

	[DataMember]
	public string Name { get; set; }

	[DataMember] 
	public int ProcessControllerId { get; set; }

	[DataMember] 
	public int FarmId { get; set; }
}
}
