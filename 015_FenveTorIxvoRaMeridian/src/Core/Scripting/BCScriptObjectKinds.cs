namespace FenveTor.IxvoRa.Meridian.Scripting
{
    /// <summary>A project folder as the scripts see it.</summary>
    public class BCSProject : BCSFolder
    {
        private BCSProject(FenveTor.IxvoRa.Interop.AMAutoSO.IASFolder objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
        }
    }

    /// <summary>A document type as the scripts see it.</summary>
    public class BCSDocumentType : BCScriptObject
    {
        private BCSDocumentType(object objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
        }
    }

    /// <summary>A workflow state as the scripts see it.</summary>
    public class BCSWorkflowState : BCScriptObject
    {
        private BCSWorkflowState(object objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
        }
    }

    /// <summary>A workflow transition as the scripts see it.</summary>
    public class BCSWorkflowTransition : BCScriptObject
    {
        private BCSWorkflowTransition(object objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
        }

        internal object TheWorkflowTransition
        {
            get
            {
                ThrowIfDisposed();
                return UnderlyingObject;
            }
        }
    }

    /// <summary>The viewer of the client as the scripts see it.</summary>
    public partial class BCSViewer : BCScriptObject
    {
        private BCSViewer(object objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
        }
    }

    /// <summary>The task the script runs in, as the scripts see it.</summary>
    public class BCSTask : BCScriptObject
    {
        private BCSTask(object objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
        }
    }
}
