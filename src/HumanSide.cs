/*
 * Declares a class with no state whose parameterless constructor performs no work.
 */
namespace Project
{
	public class HumanSide
	{
		
		public HumanSide()
		{
	
		}
	}
}
