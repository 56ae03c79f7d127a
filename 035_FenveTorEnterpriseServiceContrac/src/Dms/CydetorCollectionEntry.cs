/*
 * Serializable record of one collection entry: its global id and two optional dates, which stay
 * null unless set.
 */
using System;
using System.Runtime.CompilerServices;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
    [Serializable]
    public class CydetorCollectionEntry
    {

        public CydetorCollectionEntry()
        {
        }
        public string GlobalID {get;set;}
        public DateTime? LastExported {get;set;}
        public DateTime? ModificationDate {get;set;}
    }
}
