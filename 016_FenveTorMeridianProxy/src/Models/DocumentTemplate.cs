/*
 * Plain data holder for a document template's name, description and location.
 */
namespace FenveTor.MeridianProxy.Models
{
    public class DocumentTemplate
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Location { get; set; }
    }
}
