/*
 * A serializable wrapper around a list of mixtures that starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class MixesList
	{
		public List<Mixes> List { get; set; } = new List<Mixes>();
	}
}
