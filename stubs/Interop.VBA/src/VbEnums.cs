// Stand-in for the Visual Basic scripting type library (VBA), of which 029 uses only these enums; members: those its callers name, with that library's values.
namespace VBA
{
    public enum VbDayOfWeek
    {
        vbUseSystemDayOfWeek = 0,
        vbSunday = 1,
    }

    public enum VbFirstWeekOfYear
    {
        vbFirstJan1 = 1,
    }

    public enum VbTriState
    {
        vbUseDefault = -2,
    }

    public enum VbDateTimeFormat
    {
        vbGeneralDate = 0,
    }
}
