namespace FenveTor.Hyperion.Feeds
{
    using FenveTor.Explorer.Common.BusinessObjects.Comments;
    using FenveTor.Hyperion.Feeds.FeedDto;

    /// <summary>
    /// A feed that the web application pushes to its browser clients: its type and its data.
    /// </summary>
    public abstract class Feed
    {
        public abstract FeedType Type { get; }

        public abstract object FeedData { get; }
    }

    /// <summary>
    /// A comment was added, changed or deleted: the clients showing its item reload its comments.
    /// </summary>
    public class CommentChangedFeed : Feed
    {
        public override FeedType Type => FeedType.CommentChanged;

        public Comment Data { get; set; }

        public override object FeedData => Data;
    }
}
