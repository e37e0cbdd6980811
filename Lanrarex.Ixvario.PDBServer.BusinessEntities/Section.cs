/*
 * A serializable section record that pairs an id with its summation unit.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class Section
	{
		public int Id { get; set; }
		public SUMMATION_UNIT SummationUnit { get; set; }
	}
}
