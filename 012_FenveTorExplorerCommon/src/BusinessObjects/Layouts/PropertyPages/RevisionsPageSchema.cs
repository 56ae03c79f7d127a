/*
 * Page schema with no members of its own; all data comes from PageSchemaBase.
 */
namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [System.Serializable]
    public class RevisionsPageSchema : PageSchemaBase
    {
    }
}
