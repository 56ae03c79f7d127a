namespace CompoundFileNS
{
    /// <summary>
    /// One markup of a redline storage: CompoundFile.PackRedlineStorage writes markupData as a
    /// stream named name.
    /// </summary>
    public class markupList
    {
        public string name { get; set; }

        public byte[] markupData { get; set; }
    }
}
