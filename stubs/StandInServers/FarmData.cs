// Part of the stand-in farm servers: the shape of the data file.
using System;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace StandInServers
{
	public class FarmData
	{
		public List<Farm> Farms { get; set; } = new List<Farm>();

		public class Farm
		{
			public int Id { get; set; }
			public string Name { get; set; }
			public List<ProcessController> ProcessControllers { get; set; } = new List<ProcessController>();
		}

		/// <summary>What one PDB server holds; handed to the AppDomain that serves it.</summary>
		[Serializable]
		public class ProcessController
		{
			public int Id { get; set; }
			public string Name { get; set; }
			public string Ip { get; set; }
			public int Port { get; set; }
			public List<Pen> Pens { get; set; } = new List<Pen>();
			public List<Section> Sections { get; set; } = new List<Section>();
			public List<Curve> Curves { get; set; } = new List<Curve>();
			public List<Mixes> Mixes { get; set; } = new List<Mixes>();
			public List<ClientLogin> Users { get; set; } = new List<ClientLogin>();
		}
	}
}
