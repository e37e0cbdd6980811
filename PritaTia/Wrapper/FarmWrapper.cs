/*
 * Holds one farm and its process controllers, as filled in by FarmInterface.GetFarms.
 */
namespace PritaTia.Wrapper 
{
	using System.Collections.Generic;
	
    public class FarmWrapper
    {
        public int Id { get; set; }
        public string Name { get; set; }
        
        public List<ProcessControllerWrapper> ProcessControllers { get; set; }
        
        public FarmWrapper()
        {
        	// Starting with an empty list lets GetFarms add controllers without a null check.
        	this.ProcessControllers = new List<ProcessControllerWrapper>();
        }
    }
}
