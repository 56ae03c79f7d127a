namespace FenveTor.Publisher.Renditions
{
    /// <summary>
    /// Names of the page colours a job can ask for (the job's page colour property).
    /// </summary>
    public static class PageColorStrings
    {
        public const string Color = "Color";
        public const string Black = "Black";
        public const string Monochrome = "Monochrome";
        public const string GrayScale = "Gray Scale";
    }

    /// <summary>
    /// Names of the drawing layouts a job can ask for (the job's page layout property).
    /// </summary>
    public static class PageLayoutStrings
    {
        public const string All = "All Layouts";
        public const string ModelOnly = "Model Only";
        public const string AllPaperspace = "All Paperspace Layouts";
        public const string Current = "Current Layout";
    }
}
