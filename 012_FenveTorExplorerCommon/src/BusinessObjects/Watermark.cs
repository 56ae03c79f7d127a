/*
 * Holds watermark settings and turns them into a flat XML fragment through the static ToXml. A new
 * instance starts with IsEmpty true, and ToXml writes output only when IsEmpty is false.
 */
using System;
using System.Security;
using System.Text;

using FenveTor.EnterpriseService.Contracts.Dms;


namespace FenveTor.Explorer.Common.BusinessObjects
{
  [Serializable]
  public class Watermark
  {
    /// <summary>
    /// Required for serialization.
    /// </summary>
    public Watermark()
    {
      // Because of this, ToXml on a freshly constructed instance returns an empty string until
      // IsEmpty is set to false.
      IsEmpty = true;
    }

    /// <summary>
    /// Gets Watermark class representing <b>no</b> watermark configured.
    /// </summary>
    public static Watermark NoWatermark
    {
      get
      {
        return new Watermark { IsEmpty = false };
      }
    }

    /// <summary>
    /// The only member ToXml checks before writing; setting Text or any other field leaves it
    /// unchanged.
    /// </summary>
    public bool   IsEmpty        { get; set; }
    public string Text           { get; set; }
    public string Font           { get; set; }
    public int    Size           { get; set; }
    public int    Angle          { get; set; }
    public int    Style          { get; set; }
    public int    Color          { get; set; }
    public int    FrameWidth     { get; set; }
    public string TitleText      { get; set; }
    public string TitleFont      { get; set; }
    public int    TitleFontSize  { get; set; }
    public int    TitleStyle     { get; set; }
    public int    Transparency   { get; set; }

    /// <summary>
    /// Converts the watermark to XML.
    /// </summary>
    public static string ToXml(Watermark watermark)
    {
      StringBuilder sb = new StringBuilder();

      // For an empty watermark nothing is appended, so the result is String.Empty, not an empty
      // Watermark element.
      if (!watermark.IsEmpty)
      {
        sb.AppendFormat("<Watermark>");
        // Null Text and Font become empty elements; string values are XML escaped, so
        // markup characters in them are written as entities.
        sb.AppendFormat("<Text>{0}</Text>", SecurityElement.Escape((watermark.Text ?? String.Empty) + String.Empty));
        sb.AppendFormat("<Font>{0}</Font>", SecurityElement.Escape((watermark.Font ?? String.Empty) + String.Empty));
        // Numbers are written with their plain ToString form, e.g. Size 24 gives <Size>24</Size>.
        sb.AppendFormat("<Size>{0}</Size>", watermark.Size);
        sb.AppendFormat("<Angle>{0}</Angle>", watermark.Angle);
        sb.AppendFormat("<Style>{0}</Style>", watermark.Style);
        sb.AppendFormat("<Color>{0}</Color>", watermark.Color);
        // The element is named Framewidth, with a lower-case w unlike the property, so readers of
        // this XML must match that spelling.
        sb.AppendFormat("<Framewidth>{0}</Framewidth>", watermark.FrameWidth);
        // Title strings are escaped as Text is, so a title A&B is written as A&amp;B.
        sb.AppendFormat("<TitleText>{0}</TitleText>", SecurityElement.Escape(watermark.TitleText));
        sb.AppendFormat("<TitleFont>{0}</TitleFont>", SecurityElement.Escape(watermark.TitleFont));
        sb.AppendFormat("<TitleFontSize>{0}</TitleFontSize>", watermark.TitleFontSize);
        sb.AppendFormat("<TitleStyle>{0}</TitleStyle>", watermark.TitleStyle);
        sb.AppendFormat("<Transparency>{0}</Transparency>", watermark.Transparency);
        sb.AppendFormat("</Watermark>");
      }

      return sb.ToString();
    }
  }
}
