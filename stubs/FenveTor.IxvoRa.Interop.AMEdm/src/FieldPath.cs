// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): fieldpath.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMFieldPathBranchClass.</summary>
    public partial interface AMFieldPathBranch : IAMFieldPathBranch
    {
    }

    /// <summary>Coclass interface of AMFieldPathLevelClass.</summary>
    public partial interface AMFieldPathLevel : IAMFieldPathLevel
    {
    }

    public partial interface IAMFieldPathBranch
    {
        AMFieldPathLevel GetLevelWithName(string p1);
        AMFieldPathLevel NewLevel(string p1, int p2);
        string DisplayName { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTypes { get; }
        string ID { get; }
        int IconIndex { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Levels { get; }
        string Name { get; }
        AMFieldPathLevel ParentLevel { get; }
    }

    public partial interface IAMFieldPathDefinition
    {
    }

    public partial interface IAMFieldPathDefinition2 : IAMFieldPathDefinition
    {
        AMFieldPathLevel GetAnyLevelWithID(string p1);
        AMFieldPathLevel GetLevelWithName(string p1);
        object GetNamePartWithName(string p1);
        object LevelValues(string p1, IAMDocumentType6 p2);
        AMFieldPathLevel MapFolder(IAMFolder4 p1, FenveTor.IxvoRa.Interop.AMOm.DAMPropertyDef2 p2, int p3);
        AMDocument NewDocument(IAMDocumentType6 p1, string p2, IAMDocumentTemplate2 p3);
        AMFieldPathLevel NewLevel(string p1, int p2);
        object NewNamePart(string p1);
        int NextNamePartSequence();
        void ResetNamePartSequence(int p1);
        void UnMap(IAMFieldPathLevel p1);
        string DisplayName { get; set; }
        bool DragDropAllowed { get; set; }
        string ID { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Levels { get; }
        string Name { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection NameParts { get; }
        IAMFolder RootFolder { get; set; }
        bool UserCanChangeDocumentName { get; set; }
    }

    public partial interface IAMFieldPathLevel
    {
        object GetBranchWithName(string p1);
        object NewBranch(string p1);
        AMFieldPathLevel NextLevel();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Branches { get; }
        string DisplayName { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        string Name { get; }
        AMFieldPathBranch ParentBranch { get; }
        FenveTor.IxvoRa.Interop.AMOm.DAMPropertyDef2 Property { get; set; }
        bool Required { get; set; }
        bool IsBranchPoint { get; }
    }

    public partial interface IAMFieldPathNamePart
    {
        string DisplayName { get; set; }
        string FillCharacter { get; set; }
        string ID { get; }
        int MaxChars { get; set; }
        int MinChars { get; set; }
        string Name { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef Property { get; set; }
        string Separator { get; set; }
        bool SequenceNumber { get; set; }
    }
}
