using System;

namespace Analytics
{
    public static class Utils
    {
        /// <summary>
        /// Asserts item is not null, if it is we throw
        /// </summary>
        public static T NotNull<T>(this T item) where T : class
        {
            if (item == null)
            {
                throw new ArgumentNullException();
            }

            return item;
        }
    }
}
