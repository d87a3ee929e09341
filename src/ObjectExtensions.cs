public static class ObjectExtensions
{
    /// <summary>
    /// True for a null reference and for an engine object that was destroyed.
    /// </summary>
    public static bool IsNull(this object obj)
    {
        return obj == null || obj.Equals(null);
    }
}
