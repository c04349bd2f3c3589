using System.Collections.Generic;

namespace BraraNex
{
    /// <summary>
    /// Array helpers that return new arrays and leave the source unchanged.
    /// </summary>
    public static class ArrayExtension
    {
        /// <summary>
        /// A copy one longer with value at index; [1,2,3].Insert(9, 2) gives [1,2,9,3].
        /// </summary>
        public static T[] Insert<T>(this T[] array, T value, int index)
        {
            List<T> list = new List<T>(array);
            list.Insert(index, value);
            return list.ToArray();
        }

        /// <summary>
        /// Mirrors left to right: the first index is the row (y), the second the column (x), and
        /// the columns are reversed, so {{1,2},{3,4}} gives {{2,1},{4,3}}.
        /// </summary>
        public static T[,] FlipX<T>(this T[,] array)
        {
            int rows = array.GetLength(0), cols = array.GetLength(1);
            T[,] result = new T[rows, cols];
            for (int y = 0; y < rows; ++y)
                for (int x = 0; x < cols; ++x)
                    result[y, x] = array[y, cols - 1 - x];
            return result;
        }

        /// <summary>
        /// Mirrors top to bottom: the rows (first index) are reversed, so {{1,2},{3,4}} gives
        /// {{3,4},{1,2}}.
        /// </summary>
        public static T[,] FlipY<T>(this T[,] array)
        {
            int rows = array.GetLength(0), cols = array.GetLength(1);
            T[,] result = new T[rows, cols];
            for (int y = 0; y < rows; ++y)
                for (int x = 0; x < cols; ++x)
                    result[y, x] = array[rows - 1 - y, x];
            return result;
        }
    }
}
