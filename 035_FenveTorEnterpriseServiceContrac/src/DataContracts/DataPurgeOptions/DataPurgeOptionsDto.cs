using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions
{
    /// <summary>
    /// Represents the data purge options dto.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class DataPurgeOptionsDto
    {
        /// <summary>
        /// Gets the defaut
        /// </summary>
        /// <returns>A data purge options.</returns>
        public static DataPurgeOptionsDto Defaut()
        {
            // Never with Threshold 0 is the no-purge default. A fresh object is returned on every
            // call so that callers never share one.
            return new DataPurgeOptionsDto
            {
                FrquencyKind = PurgeFrequenceKind.Never,
                Threshold = 0
            };
        }
        /// <summary>
        /// Purge frequency kind.
        /// </summary>
        [DataMember]
        public PurgeFrequenceKind FrquencyKind { get; set; }

        /// <summary>
        /// Frequency number of days, if present.
        /// </summary>
        [DataMember]
        public int Threshold { get; set; }
    }
}
