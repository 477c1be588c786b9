namespace Drasalix.RapidLayout.Behavior {
	/// <summary>
	/// Default implementation of ControlBehavior
	/// </summary>
	public class DefaultBehavior : ControlBehavior {}
}
