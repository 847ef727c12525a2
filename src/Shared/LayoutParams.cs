namespace Shared
{
    /// <summary>
    /// Special sizes for Width and Height.
    /// </summary>
    public static class LayoutParams
    {
        /// <summary>
        /// Takes the parent's size; negative, so it is never a real size.
        /// </summary>
        public const int MatchParent = -1;
    }
}
