/*
 * A serializable wrapper around a list of curves that starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class CurveList
	{
		public List<Curve> List { get; set; } = new List<Curve>();
	}
}
