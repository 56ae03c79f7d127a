/*
 * Combines a source id and an item id into one dotted identifier and parses such identifiers back.
 */
using System;
using System.Linq;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    public class ItemIdentifier
    {
        public string Id => SourceId + "." + ItemId;

        public string ItemId { get; set; }

        public string SourceId { get; set; }

        public ItemIdentifier(string sourceId, string itemId)
        {
            SourceId = sourceId;
            ItemId = itemId;
        }

        public override string ToString()
        {
            return Id ?? "";
        }

        public static ItemIdentifier Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException("value");

            // Empty segments are dropped, so "a..b" splits into "a" and "b" and leading or
            // trailing dots are ignored; fewer than two segments is a format error.
            var split = value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length < 2)
                throw new FormatException("Identifier '" + value + "' format is invalid.");

            // The last segment becomes the item id and the rest is rejoined as the source id, so
            // "x.y.z" parses to source "x.y" and item "z"; an item id containing a dot therefore
            // does not round-trip.
            var itemId = split.Last();
            var sourceId = string.Join(".", split.Take(split.Length - 1));
            return new ItemIdentifier(sourceId, itemId);
        }
    }
}
