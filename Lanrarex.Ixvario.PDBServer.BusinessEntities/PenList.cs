/*
 * A serializable wrapper around a list of pens that starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class PenList
	{
		public List<Pen> List { get; set; } = new List<Pen>();
	}
}
