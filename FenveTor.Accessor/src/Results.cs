/*
 * Data types an accessor fills while reading a file: properties, references to other files, and
 * extracted text. Each is an interface with a plain settable implementation, except TextBit, whose
 * text is fixed at construction.
 */
namespace FenveTor.Accessor
{
    public enum PropertyActions
    {
        ReadOnly,
        ReadOrWrite
    }

    public interface IProperty
    {
        string Name { get; set; }

        string Value { get; set; }

        PropertyActions PropertyAction { get; set; }
    }

    public interface IReference
    {
        string Name { get; set; }

        string Path { get; set; }

        /// <summary>The reference type identifier, one of the accessor's supported types.</summary>
        string TypeID { get; set; }

        string TypeName { get; set; }

        bool FileFound { get; set; }

        bool IsCompleted { get; set; }
    }

    public interface ITextBit
    {
        string Text { get; }
    }

    public class Property : IProperty
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public PropertyActions PropertyAction { get; set; }
    }

    public class Reference : IReference
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public string TypeID { get; set; }

        public string TypeName { get; set; }

        public bool FileFound { get; set; }

        public bool IsCompleted { get; set; }
    }

    public class TextBit : ITextBit
    {
        /// <summary>
        /// The text can be set only here; the private setter keeps a TextBit unchanged afterwards.
        /// </summary>
        public TextBit(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
