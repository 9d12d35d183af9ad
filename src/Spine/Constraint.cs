/*
 * Updatable contract; constraints also expose an integer Order.
 */
namespace Spine
{
	public interface IUpdatable
	{
		void Update();
	}

	public interface IConstraint : IUpdatable
	{
		int Order
		{
			get;
		}
	}
}
