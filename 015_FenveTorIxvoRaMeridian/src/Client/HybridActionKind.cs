/*
 * Lists hybrid actions as sequential values 1 to 5; with no Flags attribute, one value selects one
 * action.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported hybrid actions. 
	/// </summary>
	public enum HybridActionKind
	{
		AS_HYBRID_ACTION_ATTACH = 1,
		AS_HYBRID_ACTION_DETACH = 2,
		AS_HYBRID_ACTION_DELETE = 3,
		AS_HYBRID_ACTION_IMPORT = 4,
		AS_HYBRID_ACTION_CREATE = 5
	}
}
