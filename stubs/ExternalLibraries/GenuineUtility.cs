// Stand-in for Genuine Channels' utility class (Belikov.GenuineChannels), whose library can't be
// had: only the member that the project calls.
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Belikov.GenuineChannels.TransportContext;

namespace Belikov.GenuineChannels
{
	public static class GenuineUtility
	{
		/// <summary>
		/// Gives the channel URI (gtcp://host:port) of a proxy to a remote object and the gtcp
		/// channel that carries its calls; throws when the object is not reached over gtcp.
		/// </summary>
		public static void FetchChannelUriFromMbr(MarshalByRefObject mbr, out string channelUri, out ITransportContext transportContext)
		{
			GenuineTcpClientChannel channel = (GenuineTcpClientChannel)ChannelServices.GetChannel(GenuineTcpClientChannel.Name);
			string objectUri;
			channelUri = channel == null ? null : channel.Parse(RemotingServices.GetObjectUri(mbr), out objectUri);
			if (channelUri == null)
			{
				throw new ArgumentException("The object is not reached over a gtcp channel.", "mbr");
			}
			transportContext = channel;
		}
	}
}
