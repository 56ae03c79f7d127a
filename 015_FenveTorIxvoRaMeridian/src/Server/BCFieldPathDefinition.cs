using System;
using System.Diagnostics.CodeAnalysis;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a Field Path definition.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "Validation is done by theFieldPathDefinition.MapFolder method.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "2", Justification = "Validation is done by theFieldPathDefinition.MapFolder method.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "Validation is done by theFieldPathDefinition.UnMap method.")]
    public class BCFieldPathDefinition : BCRepositoryObject
    {
        /// <summary>
        /// Holds version 2 of the interface, cast once in the constructor; creating a wrapper over
        /// an object that lacks it fails at once.
        /// </summary>
        private readonly IAMFieldPathDefinition2 _theFieldPathDefinition;

        internal IAMFieldPathDefinition2 TheFieldPathDefinition
        {
            get
            {
                ThrowIfDisposed();
                return _theFieldPathDefinition;
            }
        }

        private BCFieldPathDefinition(IAMFieldPathDefinition objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theFieldPathDefinition = Utils.QueryInterface<IAMFieldPathDefinition2>(objectToWrap);
        }

        /// <summary>
        /// Gets/sets field path definition's name.
        /// </summary>
        public string DisplayName
        {
            get { return TheFieldPathDefinition.DisplayName; }
            set { TheFieldPathDefinition.DisplayName = value; }
        }

        /// <summary>
        /// Gets/sets whether the field path definition is drag drop enabled.
        /// </summary>
        public bool DragDropAllowed
        {
            get { return TheFieldPathDefinition.DragDropAllowed; }
            set { TheFieldPathDefinition.DragDropAllowed = value; }
        }

        /// <summary>
        /// Gets any level with a specified ID.
        /// </summary>
        /// <param name="objectID">Level's ID.</param>
        /// <returns>Level, if found, <see langword="null" /> otherwise.</returns>
        public BCFieldPathLevel GetAnyLevelWithID(string objectID)
        {
            // The ID is searched across the whole definition, branches included, and the level is
            // wrapped as its concrete level type.
            AMFieldPathLevel level = TheFieldPathDefinition.GetAnyLevelWithID(objectID);
            return Repository.GetWrapper<BCFieldPathLevel>(level);
        }

        /// <summary>
        /// Gets level with a specified name.
        /// </summary>
        /// <param name="name">Level's name.</param>
        /// <returns>Level, if found, <see langword="null" /> otherwise.</returns>
        public BCFieldPathLevel GetLevelWithName(string name)
        {
            AMFieldPathLevel level = TheFieldPathDefinition.GetLevelWithName(name);
            return Repository.GetWrapper<BCFieldPathLevel>(level);
        }

        /// <summary>
        /// Gets a name part with a specified name.
        /// </summary>
        /// <param name="name">Name part's name.</param>
        /// <returns>Name part, if found, <see langword="null" /> otherwise.</returns>
        public BCFieldPathNamePart GetNamePartWithName(string name)
        {
            return Repository.GetWrapper<BCFieldPathNamePart>(TheFieldPathDefinition.GetNamePartWithName(name));
        }

        /// <summary>
        /// Gets field path definition's ID.
        /// </summary>
        public string ID
        {
            get { return TheFieldPathDefinition.ID; }
        }

        /// <summary>
        /// Gets level values at a certain partial path.
        /// </summary>
        /// <param name="partialPath">Partial path</param>
        /// <returns>Array containing the level values.</returns>
        public Array LevelValues(string partialPath)
        {
            return LevelValues(partialPath, null);
        }

        /// <summary>
        /// Gets level values at a certain partial path.
        /// </summary>
        /// <param name="partialPath">Partial path.</param>
        /// <param name="documentType">Document type checked by LevelValues.</param>
        /// <returns>Array containing the level values.</returns>
        public Array LevelValues(string partialPath, BCDocumentType documentType)
        {
            Array levelValues = (Array)TheFieldPathDefinition.LevelValues(
                partialPath, 
                documentType == null ? null : documentType.TheDocumentType);
            // A null result from the server becomes an empty array, so callers can loop over the
            // result without a null check; nothing is done for any other non-array value.
            return levelValues ?? new object[0];
        }

        /// <summary>
        /// Gets field path definition's levels.
        /// </summary>
        public BCCollection<BCFieldPathLevel> Levels
        {
            get { return new BCCollection<BCFieldPathLevel>(TheFieldPathDefinition.Levels, Repository.GetWrapperFactory<BCFieldPathLevel>()); }
        }

        /// <summary>
        /// Maps a folder.
        /// </summary>
        /// <param name="folder">Folder being mapped.</param>
        /// <param name="propertyDef">Property Def being mapped.</param>
        /// <param name="type">Map kind.</param>
        /// <returns>A new level.</returns>
        public BCFieldPathLevel MapFolder(BCFolder folder, BCPropertyDef propertyDef, FieldPathMapKind type)
        {
            // Both arguments are checked here because their interop members are read before the
            // server call, which would fail with NullReferenceException instead.
            if (folder == null) throw new ArgumentNullException("folder");
            if (propertyDef == null) throw new ArgumentNullException("propertyDef");
            AMFieldPathLevel level = TheFieldPathDefinition.MapFolder(folder.TheFolder,
                                                                      propertyDef.ThePropertyDef,
                                                                      (int)type);
            return Repository.GetWrapper<BCFieldPathLevel>(level);
        }

        /// <summary>
        /// Gets field path definition's name.
        /// </summary>
        public string Name
        {
            get { return TheFieldPathDefinition.Name; }
        }

        /// <summary>
        /// Gets field path defintion's name parts.
        /// </summary>
        public BCCollection<BCFieldPathNamePart> NameParts
        {
            get { return new BCCollection<BCFieldPathNamePart>(TheFieldPathDefinition.NameParts, Repository.GetWrapperFactory<BCFieldPathNamePart>()); }
        }

        /// <summary>
        /// Creates a new document.
        /// </summary>
        /// <param name="type">Document type.</param>
        /// <param name="path">Document path.</param>
        /// <returns>The new document.</returns>
        public BCDocument NewDocument(BCDocumentType type, string path)
        {
            return NewDocument(type, path, null);
        }

        /// <summary>
        /// Creates a new document.
        /// </summary>
        /// <param name="type">Document type.</param>
        /// <param name="path">Document path.</param>
        /// <param name="template">Document template type.</param>
        /// <returns>The new document.</returns>
        public BCDocument NewDocument(BCDocumentType type, string path, BCDocumentTemplate template)
        {
            // Only the type is required; a null template is passed through as null and the path is
            // handed on without checks.
            if (type == null) throw new ArgumentNullException("type");
            AMDocument document = TheFieldPathDefinition.NewDocument(
                type.TheDocumentType,
                path,
                template == null ? null : template.TheDocumentTemplate);
            return Repository.GetWrapper<BCDocument>(document);
        }

        /// <summary>
        /// Creates a new level.
        /// </summary>
        /// <param name="name">Level's name.</param>
        /// <returns>The new level.</returns>
        public BCFieldPathLevel NewLevel(string name)
        {
            // An index of -1 is forwarded unchanged; the one-argument form relies on it as its
            // default position.
            return NewLevel(name, -1);
        }

        /// <summary>
        /// Creates a new level.
        /// </summary>
        /// <param name="name">Level's name.</param>
        /// <param name="index">Index at which the new star will be inserted.</param>
        /// <returns>The new level.</returns>
        public BCFieldPathLevel NewLevel(string name, int index)
        {
            AMFieldPathLevel level = TheFieldPathDefinition.NewLevel(name, index);
            return Repository.GetWrapper<BCFieldPathLevel>(level);
        }

        /// <summary>
        /// Creates a new name part.
        /// </summary>
        /// <param name="name">Name part's name.</param>
        /// <returns>The new name part.</returns>
        public BCFieldPathNamePart NewNamePart(string name)
        {
            return Repository.GetWrapper<BCFieldPathNamePart>(TheFieldPathDefinition.NewNamePart(name));
        }

        /// <summary>
        /// Gets next sequence number for a name part.
        /// </summary>
        public int NextNamePartSequence
        {
            // Read as a property but it calls a server method each time, so two reads may give
            // different numbers.
            get { return TheFieldPathDefinition.NextNamePartSequence(); }
        }

        /// <summary>
        /// Reset name parts sequence number.
        /// </summary>
        /// <param name="newSequenceNumber">New sequence number.</param>
        public void ResetNamePartSequence(int newSequenceNumber)
        {
            // Sets the value the next name part sequence starts from; the number is not checked
            // here.
            TheFieldPathDefinition.ResetNamePartSequence(newSequenceNumber);
        }

        /// <summary>
        /// Gets/sets field path definition's root folder.
        /// </summary>
        public BCFolder RootFolder
        {
            get
            {
                IAMFolder folder = TheFieldPathDefinition.RootFolder;
                // A definition without a root folder returns null instead of a wrapper.
                return folder == null ? null : Repository.GetWrapper<BCFolder>(folder);
            }
            // Setting null clears the root folder on the server rather than throwing.
            set { TheFieldPathDefinition.RootFolder = value == null ? null : value.TheFolder; }
        }

        /// <summary>
        /// Unmaps a level.
        /// </summary>
        /// <param name="level">Level being unmapped.</param>
        /// <exception cref="ArgumentNullException">Level is <see langword="null" /> .</exception>
        public void UnMap(BCFieldPathLevel level)
        {
            // Checked first because TheFieldPathLevel would otherwise throw NullReferenceException
            // on a null level.
            if (level == null) throw new ArgumentNullException("level");
            TheFieldPathDefinition.UnMap(level.TheFieldPathLevel);
        }

        /// <summary>
        /// Gets/sets whether the user can change the name of the document created by the Field Path Definition.
        /// </summary>
        public bool UserCanChangeDocumentName
        {
            get { return TheFieldPathDefinition.UserCanChangeDocumentName; }
            set { TheFieldPathDefinition.UserCanChangeDocumentName = value; }
        }

        /// <summary>
        /// Gets creatable folder types.
        /// </summary>
        public BCCollection<BCFolderType> CreatableFolderTypes
        {
            // Folder type availability sits on a separate interface; it is queried on every access
            // and not cached.
            get { return new BCCollection<BCFolderType>(Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(TheFieldPathDefinition).CreatableFolderTypes, Repository.GetWrapperFactory<BCFolderType>()); }
        }

        /// <summary>
        /// Gets/sets whether folder creation is disabled.
        /// </summary>
        public bool DisableAMFolder
        {
            get { return Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(TheFieldPathDefinition).DisableAMFolder; }
            // Each set queries the interface again; a get followed by a set makes two casts.
            set { Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(TheFieldPathDefinition).DisableAMFolder = value; }
        }
    }
}
