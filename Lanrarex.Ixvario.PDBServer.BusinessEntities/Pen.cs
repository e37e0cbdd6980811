using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One pen of a process controller, as a PDB server hands it out and takes it back.
	/// </summary>
	[Serializable]
	public class Pen
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int Section_Id { get; set; }
		public int Curve_ID { get; set; }
		public int Group_ID { get; set; }
		public int Days { get; set; }
		public double Weight { get; set; }
		public int NoOfSows { get; set; }
		public int NoOfPigs { get; set; }
		public int Mixture { get; set; }
		public string MultiphaseMixture { get; set; }
		public char Deviation { get; set; }
		public int DeviationDays { get; set; }
		public int DeviationPercent { get; set; }
		public double DistributionQuantityKg { get; set; }
		public double PercentOfMaxDailyQuantity { get; set; }
		public int PenDays { get; set; }
		public double Summation { get; set; }
		public double FixedQuantity { get; set; }
		public FEEDINGVALVE_STATUS ValveStatus { get; set; }
	}
}
