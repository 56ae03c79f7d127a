namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum FieldPathMapKind
    {
        MAP_LEVEL,
        MAP_BRANCH
    }
}
