/*
 * Carries a binary Blob belonging to one alert, linked through AlertID and typed by a BolbType
 * value.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Alerts
{
    [Serializable]
    public class Attachment
    {
        public int ID { get; set; }
        public int AlertID { get; set; }
        public BolbType Type { get; set; }
        public byte[] Blob { get; set; }
    }
}
