namespace IXMEFEN.MeridianEdm.Domain.Models
{
    /// <summary>
    /// The kind of repository item a request is about: a document or an asset (tag object).
    /// </summary>
    public enum ItemType
    {
        Document,
        Asset
    }
}
