// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): fieldpath.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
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
        AMFieldPathLevel GetLevelWithName(string name);
        AMFieldPathLevel NewLevel(string name, int index);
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
        AMFieldPathLevel GetAnyLevelWithID(string objectID);
        AMFieldPathLevel GetLevelWithName(string name);
        object GetNamePartWithName(string name);
        object LevelValues(string partialPath, IAMDocumentType6 p2);
        AMFieldPathLevel MapFolder(IAMFolder4 theFolder, FenveTor.IxvoRa.Interop.AMOm.DAMPropertyDef2 thePropertyDef, int p3);
        AMDocument NewDocument(IAMDocumentType6 theDocumentType, string path, IAMDocumentTemplate2 p3);
        AMFieldPathLevel NewLevel(string name, int index);
        object NewNamePart(string name);
        int NextNamePartSequence();
        void ResetNamePartSequence(int newSequenceNumber);
        void UnMap(IAMFieldPathLevel theFieldPathLevel);
        string DisplayName { get; set; }
        bool DragDropAllowed { get; set; }
        string ID { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Levels { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection NameParts { get; }
        string Name { get; }
        IAMFolder RootFolder { get; set; }
        bool UserCanChangeDocumentName { get; set; }
    }

    public partial interface IAMFieldPathLevel
    {
        object GetBranchWithName(string name);
        object NewBranch(string name);
        AMFieldPathLevel NextLevel();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Branches { get; }
        string DisplayName { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        bool IsBranchPoint { get; }
        string Name { get; }
        AMFieldPathBranch ParentBranch { get; }
        FenveTor.IxvoRa.Interop.AMOm.DAMPropertyDef2 Property { get; set; }
        bool Required { get; set; }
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
