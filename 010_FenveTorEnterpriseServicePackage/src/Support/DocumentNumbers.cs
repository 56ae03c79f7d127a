namespace FenveTor.EnterpriseService.Packages.Support {
    /// <summary>
    /// Column indexes of the document number and the revision number in a manifest sheet
    /// (-1 where the column is missing).
    /// </summary>
    public class DocumentNumbers {
        public int DocNumber { get; set; }

        public int RevNumber { get; set; }
    }
}
