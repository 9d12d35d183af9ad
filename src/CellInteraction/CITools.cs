/*
 * An empty class that has only a parameterless constructor.
 */
using EventHandleModel;
using GarreTro;

namespace CellInteraction
{
	public class CITools
	{
		public CITools()
		{
		}
		
	}
}
