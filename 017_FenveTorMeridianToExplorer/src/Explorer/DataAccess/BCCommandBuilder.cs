/*
 * Abstract base for builders that each produce one SQL command string.
 */
namespace FenveTor.MeridianToExplorer.Explorer.DataAccess {
	public abstract class BCCommandBuilder {
		public abstract string BuildCommandText();
	}
}
