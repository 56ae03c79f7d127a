/*
 * Carries metadata for one stored content stream of an item: its ID, name, revision, content and
 * data type, modification date, size and hash, plus a location name with a relative stream path.
 */
using System;

using FenveTor.EnterpriseService.Contracts.Dms;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  [Serializable]
  public class ContentItem : BusinessEntity
  {
    public        string              ID                 { get; set; }
    public        string              Name               { get; set; }
    public        string              RevisionID         { get; set; }
    public        ContentType         ContentType        { get; set; }
    public        ContentDataType     ContentDataType    { get; set; }
    /// <summary>
    /// Nullable, so an item without a known modification time holds null rather than a default
    /// date.
    /// </summary>
    public        DateTime?           ModificationDate   { get; set; }
    /// <summary>
    /// Held as long, so sizes beyond the Int32 range still fit.
    /// </summary>
    public        long                Size               { get; set; }
    public        string              Hash               { get; set; }
    public        string              RelativeStreamPath { get; set; }
    public        string              LocationName       { get; set; }
  }
}
