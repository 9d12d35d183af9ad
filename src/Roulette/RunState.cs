/*
 * Run state: Waiting (0, the default) or Rotating.
 */
namespace Roulette
{
	public enum RunState
	{
		Waiting,
		Rotating
	}
}
