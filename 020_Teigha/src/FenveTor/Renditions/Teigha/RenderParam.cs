/*
 * Carries one publish work item with its source and target paths and an error description.
 */
using FenveTor.Publisher;

namespace FenveTor.Renditions.Teigha
{
    sealed class RenderParam
    {
        internal PublishWorkItem WorkItem { get; set; }
        internal string SourcePath { get; set; }
        internal string TargetPath { get; set; }
        internal string ErrorDescription { get; set; }
    }
}
