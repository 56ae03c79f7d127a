/*
 * Serializable row range of one grid group, from startRow to endRow.
 */
using System;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [Serializable]
    public class GridGroup
    {
        public int startRow { get; set; }

        public int endRow { get; set; }
    }
}
