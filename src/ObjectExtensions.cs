namespace _CustomUtilities
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// True for null or for a destroyed object, through Unity's own null check.
        /// </summary>
        public static bool IsNull(this UnityEngine.Object obj)
        {
            return obj == null;
        }
    }
}
