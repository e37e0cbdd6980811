// Stand-in for Genuine Channels' transport context type (Belikov.GenuineChannels), whose library
// can't be had: here the context of a call is the gtcp client channel that carries it.
namespace Belikov.GenuineChannels.TransportContext
{
	public interface ITransportContext
	{
	}
}
