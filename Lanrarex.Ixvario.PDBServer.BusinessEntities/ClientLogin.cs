/*
 * Holds a username and password pair; the class is marked serializable so instances can be
 * serialized.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class ClientLogin
	{
		public ClientLogin(string username, string password)
		{
			Username = username;
			Password = password;
		}

		public string Username { get; set; }
		public string Password { get; set; }
	}
}
