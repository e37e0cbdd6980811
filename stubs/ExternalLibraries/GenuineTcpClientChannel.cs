// Stand-in for Genuine Channels' client channel (Belikov.GenuineChannels), whose library can't be
// had: a client channel for the gtcp:// scheme that hands each call to Mono's TCP remoting channel,
// so that gtcp://host:port/uri reaches a server listening on tcp://host:port/uri.
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;
using Belikov.GenuineChannels.TransportContext;

namespace Belikov.GenuineChannels
{
	public class GenuineTcpClientChannel : IChannelSender, ITransportContext
	{
		public const string Name = "gtcp";
		private const string Scheme = "gtcp://";
		private const string TcpScheme = "tcp://";
		private static readonly object _registerLock = new object();

		private readonly TcpClientChannel _tcpChannel = new TcpClientChannel();

		/// <summary>Registers the channel with remoting unless one of its name is registered already.</summary>
		public static void RegisterOnce()
		{
			lock (_registerLock)
			{
				if (ChannelServices.GetChannel(Name) == null)
				{
					ChannelServices.RegisterChannel(new GenuineTcpClientChannel(), false);
				}
			}
		}

		public string ChannelName
		{
			get { return Name; }
		}

		public int ChannelPriority
		{
			get { return 1; }
		}

		public string Parse(string url, out string objectURI)
		{
			objectURI = null;
			if (!isGenuineUrl(url))
			{
				return null;
			}
			string channelUri = _tcpChannel.Parse(toTcpUrl(url), out objectURI);
			return channelUri == null ? null : Scheme + channelUri.Substring(TcpScheme.Length);
		}

		public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
		{
			objectURI = null;
			if (!isGenuineUrl(url))
			{
				return null;
			}
			IMessageSink tcpSink = _tcpChannel.CreateMessageSink(toTcpUrl(url), remoteChannelData, out objectURI);
			return tcpSink == null ? null : new UriRewritingSink(tcpSink);
		}

		private static bool isGenuineUrl(string url)
		{
			return url != null && url.StartsWith(Scheme, StringComparison.OrdinalIgnoreCase);
		}

		private static string toTcpUrl(string url)
		{
			return isGenuineUrl(url) ? TcpScheme + url.Substring(Scheme.Length) : url;
		}

		/// <summary>
		/// Rewrites a call's target URI from gtcp:// to tcp:// before the TCP channel sends it, since
		/// the server looks its object up by that URI.
		/// </summary>
		private class UriRewritingSink : IMessageSink
		{
			private readonly IMessageSink _next;

			public UriRewritingSink(IMessageSink next)
			{
				_next = next;
			}

			public IMessageSink NextSink
			{
				get { return _next; }
			}

			public IMessage SyncProcessMessage(IMessage msg)
			{
				return _next.SyncProcessMessage(rewrite(msg));
			}

			public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
			{
				return _next.AsyncProcessMessage(rewrite(msg), replySink);
			}

			private static IMessage rewrite(IMessage msg)
			{
				string uri = msg.Properties["__Uri"] as string;
				if (isGenuineUrl(uri))
				{
					msg.Properties["__Uri"] = toTcpUrl(uri);
				}
				return msg;
			}
		}
	}
}
