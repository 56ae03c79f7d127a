/*
 * Lists, looks up by name, and creates branches of a wrapped field path level, returning each raw
 * branch it gets back as a repository wrapper.
 */
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor;
namespace FenveTor.IxvoRa.Meridian.Server
{
	public class BCFieldPathBranchPoint : BCFieldPathLevel
	{
		private BCFieldPathBranchPoint(IAMFieldPathLevel objectToWrap, BCRepository repository) : base(objectToWrap, repository)
		{
		}
		public BCCollection<BCFieldPathBranch> Branches
		{
			get
			{
				// A new collection is built on every read, and its items are wrapped by the
				// repository's factory for this type.
				return new BCCollection<BCFieldPathBranch>(base.TheFieldPathLevel.Branches, base.Repository.GetWrapperFactory<BCFieldPathBranch>());
			}
		}
		public BCFieldPathBranch GetBranchWithName(string name)
		{
			return base.Repository.GetWrapper<BCFieldPathBranch>(base.TheFieldPathLevel.GetBranchWithName(name));
		}
		public BCFieldPathBranch NewBranch(string name)
		{
			return base.Repository.GetWrapper<BCFieldPathBranch>(base.TheFieldPathLevel.NewBranch(name));
		}
	}
}
