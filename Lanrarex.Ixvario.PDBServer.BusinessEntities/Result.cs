using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The answer of a PDB server call: whether it succeeded, and the entity it hands back.
	/// </summary>
	[Serializable]
	public class Result
	{
		public bool Succeed { get; set; }
		public object EntityObject { get; set; }
	}
}
