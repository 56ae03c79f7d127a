/*
 * Defines comparison operators by fixed integer codes, plain and date-specific.
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    [Guid("7ACB6C03-B4AE-11D0-A75C-002018345407")]
    public enum AMOPERATOR
    {
        OP_EQUALS = 1,
        OP_LESS = 2,
        OP_MORE = 3,
        OP_LESS_EQUAL = 4,
        OP_MORE_EQUAL = 5,
        OP_NOT_EQUAL = 6,
        OP_LIKE = 7,
        OP_NOT_LIKE = 8,
        OP_EMPTY = 9,
        OP_NOT_EMPTY = 10,
        OP_CONTAINS = 11,
        OP_NOT_CONTAINS = 12,
        OP_STARTSWITH = 13,
        OP_NOT_STARTSWITH = 14,
        OP_DOSWILDCARD = 15,
        /// <summary>
        /// Codes skip from 15 to 18, so 16 and 17 name no operator.
        /// </summary>
        OP_DATE_EQUALS = 18,
        OP_DATE_NOT_EQUAL = 19,
        OP_DATE_LESS = 20,
        OP_DATE_MORE = 21,
        OP_DATE_LESS_EQUAL = 22,
        OP_DATE_MORE_EQUAL = 23,
        /// <summary>
        /// These aliases reuse the codes 7 and 10, so they equal OP_LIKE and OP_NOT_EMPTY.
        /// </summary>
        eOPLIKE = OP_LIKE,
        eOPNN = OP_NOT_EMPTY,
    }
}
