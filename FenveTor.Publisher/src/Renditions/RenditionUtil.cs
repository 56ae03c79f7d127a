/*
 * Filters two fixed tables, paper sizes and pen style names, down to the names a caller asks for,
 * keeping the table's order rather than the caller's. A null name list gives a copy of the whole
 * table. Names match without regard to case, and unknown names are dropped. An empty list gives an
 * empty result. GetPaperSizesNames builds its names from GetPaperSizes, so both paper methods
 * select the same entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;

namespace FenveTor.Publisher.Renditions
{
    /// <summary>
    /// The paper sizes and pen styles the rendition modules offer.
    /// </summary>
    public static class RenditionUtil
    {
        // Sizes in inches (width x height, portrait).
        private static readonly PageMediaSize[] KnownPaperSizes =
        {
            new PageMediaSize("A0", 33.11, 46.81),
            new PageMediaSize("A1", 23.39, 33.11),
            new PageMediaSize("A2", 16.54, 23.39),
            new PageMediaSize("A3", 11.69, 16.54),
            new PageMediaSize("A4", 8.27, 11.69),
            new PageMediaSize("A5", 5.83, 8.27),
            new PageMediaSize("Letter", 8.5, 11),
            new PageMediaSize("Legal", 8.5, 14),
            new PageMediaSize("Tabloid", 11, 17),
            new PageMediaSize("ANSI C", 17, 22),
            new PageMediaSize("ANSI D", 22, 34),
            new PageMediaSize("ANSI E", 34, 44),
            new PageMediaSize("ARCH A", 9, 12),
            new PageMediaSize("ARCH B", 12, 18),
            new PageMediaSize("ARCH C", 18, 24),
            new PageMediaSize("ARCH D", 24, 36),
            new PageMediaSize("ARCH E", 36, 48)
        };

        /// <summary>
        /// Pen style file names that GetPenStilesNames chooses from; its result keeps this order
        /// and this spelling.
        /// </summary>
        private static readonly string[] KnownPenStyles =
        {
            "monochrome.ctb", "grayscale.ctb", "acad.ctb", "Screening 25%.ctb", "Screening 50%.ctb", "Screening 75%.ctb", "Screening 100%.ctb"
        };

        /// <summary>
        /// The paper sizes named in <paramref name="names"/> (all known sizes for null).
        /// </summary>
        public static PageMediaSize[] GetPaperSizes(IEnumerable<string> names)
        {
            // ToArray returns a new array, so a caller that changes the result cannot alter the
            // shared static table.
            if (names == null)
                return KnownPaperSizes.ToArray();
            // Case-insensitive set, so "a4" and "A4" both select the A4 entry; a name given twice
            // still yields that entry once, because the table is walked, not the request.
            var wanted = new HashSet<string>(names, StringComparer.OrdinalIgnoreCase);
            return KnownPaperSizes.Where(p => wanted.Contains(p.Name)).ToArray();
        }

        /// <summary>
        /// Same selection as GetPaperSizes, returning only the names in the table's spelling:
        /// {"letter", "B5"} gives ["Letter"], since B5 is not in the table.
        /// </summary>
        public static Collection<string> GetPaperSizesNames(IEnumerable<string> names)
        {
            return new Collection<string>(GetPaperSizes(names).Select(p => p.Name).ToList());
        }

        /// <summary>
        /// The pen style names in <paramref name="names"/> that are known (all for null).
        /// </summary>
        public static Collection<string> GetPenStilesNames(IEnumerable<string> names)
        {
            if (names == null)
                return new Collection<string>(KnownPenStyles.ToList());
            var wanted = new HashSet<string>(names, StringComparer.OrdinalIgnoreCase);
            // The table is walked and each entry is kept if the set holds it, so {"ACAD.CTB",
            // "x.ctb"} gives ["acad.ctb"].
            return new Collection<string>(KnownPenStyles.Where(wanted.Contains).ToList());
        }
    }
}
