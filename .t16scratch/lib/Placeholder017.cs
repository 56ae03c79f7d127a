// scratch only
namespace FenveTor.MeridianToExplorer.Explorer {
 using System; using System.Collections.Generic; using System.Threading.Tasks;
 public class ExplorerImporter {
  public ExplorerImporter(object a) {}
  public static void ResetBaseline(params object[] a) { throw new NotImplementedException(); }
  public static object GetImportStatus(params object[] a) { throw new NotImplementedException(); }
  public static int CountFilesPendingForImport(params object[] a) { throw new NotImplementedException(); }
  public static string GetOutputFolder(params object[] a) { throw new NotImplementedException(); }
  public static string GetArchiveFolder(params object[] a) { throw new NotImplementedException(); }
  public static void GetCustomProperyDefinitions(params object[] a) { throw new NotImplementedException(); }
  public Task ImportToExplorerAsync(params object[] a) { throw new NotImplementedException(); }
  public string ProgressMessage; public List<object> FailedWorkItems; public long TotalCount; public long SucceededCount;
 }
}
