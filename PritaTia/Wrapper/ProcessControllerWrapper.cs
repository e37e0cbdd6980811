/*
 * Holds one process controller with its curves and mixtures.
 */
namespace PritaTia.Wrapper
{
	using System.Collections.Generic;
	
    /// <summary>
    /// There is no constructor, so Curves and Mixtures stay null until assigned; GetFarms sets
    /// both.
    /// </summary>
    public class ProcessControllerWrapper
    {
        public int Id { get; set; }
        public int FarmId { get; set; }
        public string Name { get; set; }
        public List<CurveWrapper> Curves { get; set; }
        public List<MixtureWrapper> Mixtures { get; set; }
    }
}
