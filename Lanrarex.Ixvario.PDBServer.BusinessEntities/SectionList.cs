/*
 * A serializable wrapper around a list of sections that starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class SectionList
	{
		public List<Section> List { get; set; } = new List<Section>();
	}
}
