/*
 * Contract for Spine objects that advance through a parameterless Update call.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
