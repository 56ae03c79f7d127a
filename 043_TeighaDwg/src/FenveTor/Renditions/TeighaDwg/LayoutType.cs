using System;
using Teigha.Core;


namespace FenveTor.Renditions.TeighaDwg {
    /// <summary>
    /// Type of layouts listed in a drawing
    /// </summary>
    /// <remarks>There is no equivalent in Arxnet</remarks>
    enum LayoutType : int {
        /// <summary>
        /// Values are implicit and start at zero, so reordering members changes their stored
        /// numbers.
        /// </summary>
        eLayoutCurrent = 0,
        eLayoutModel,
        eLayoutAllPaper,
        eLayoutAll,
        eLayoutCustom
    }
}
