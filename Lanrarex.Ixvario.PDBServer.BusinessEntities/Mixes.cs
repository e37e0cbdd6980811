/*
 * A serializable mixture record that holds only a numeric id and a name.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class Mixes
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
