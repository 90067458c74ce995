/*
 * Flattens 2D byte or short grids into comma-separated run-length text, rebuilds grids from that
 * text, and searches short arrays. The encoders visit rows (the second index) in the outer loop
 * and columns in the inner loop, so cells go in the order x + y*width. The decoders write cells
 * back in that same order by splitting a running count into index % width and index / width. Each
 * decoder therefore inverts its matching encoder when given the same width and height.
 */
using System;
using UnityEngine;

namespace Game
{
    public class ArrayUtil
    {
        /// <summary>
        /// 将二维byte数组转换为游程编码
        /// </summary>
        /// <param name="bytes">二维数组</param> 
        /// <returns>如果相邻数值相同则合并</returns>
        public static string ConvertToRles(byte[,] bytes, int width, int height)
        {
            string rles = "";
            // The first run starts as value 0 with count 0, so a grid whose first cell is nonzero
            // begins with a "0,0," pair, which the decoder reads as an empty run.
            byte temp = 0;
            int index = 0;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Cells are read as [column, row]; e.g. a 3x1 grid 0,0,5 encodes to
                    // "0,2,5,1,".
                    if (bytes[j, i] == temp)
                    {
                        index++;
                    }
                    else
                    {
                        rles = rles + temp.ToString() + "," + index.ToString() + ",";
                        temp = bytes[j, i];
                        index = 1;
                    }
                }
            }
            // Flushes the last open run; every pair ends with a comma, so the result always has a
            // trailing comma.
            rles = rles + temp.ToString() + "," + index.ToString() + ",";
            return rles;
        }

        /// <summary>
        /// Same row-major run encoding as the byte version, for short values.
        /// </summary>
        public static string ConvertToRles(short[,] shorts, int width, int height)
        {
            string rles = "";
            short temp = 0;
            int index = 0;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    if (shorts[j, i] == temp)
                    {
                        index++;
                    }
                    else
                    {
                        rles = rles + temp.ToString() + "," + index.ToString() + ",";
                        temp = shorts[j, i];
                        index = 1;
                    }
                }
            }
            rles = rles + temp.ToString() + "," + index.ToString() + ",";
            return rles;
        }
        /// <summary>
        /// 将游程编码转换为width*height的二维数组
        /// </summary>
        /// <param name="rles">游程编码</param>
        /// <param name="width">数组宽</param>
        /// <param name="height">数组高</param>
        /// <returns>二维数组</returns>
        public static byte[,] ConvertRlesToBytes(string rles, int width, int height)
        {
            byte[,] bytes = new byte[width, height];
            int index = 0;
            string[] splitedRles = rles.Split(',');
            // The trailing comma leaves an empty last element after Split; stopping at Length - 1
            // skips it.
            for (int i = 0; i < splitedRles.Length - 1; i = i + 2)
            {
                byte value = byte.Parse(splitedRles[i]);
                int times = int.Parse(splitedRles[i + 1]);
                for (int j = 0; j < times; j++)
                {
                    // Maps the running cell count back to [column, row]: with width 3, index 4
                    // lands at [1, 1]. Cells past the total run length stay 0.
                    bytes[index % width, index / width] = value;
                    index++;
                }
            }
            return bytes;
        }

        /// <summary>
        /// Inverse of the short encoder, with the same pairing and cell order as
        /// ConvertRlesToBytes.
        /// </summary>
        public static short[,] ConvertRlesToShorts(string rles, int width, int height)
        {
            short[,] shorts = new short[width, height];
            int index = 0;
            string[] splitedRles = rles.Split(',');
            for (int i = 0; i < splitedRles.Length - 1; i = i + 2)
            {
                short value = short.Parse(splitedRles[i]);
                int times = int.Parse(splitedRles[i + 1]);
                for (int j = 0; j < times; j++)
                {
                    shorts[index % width, index / width] = value;
                    index++;
                }
            }
            return shorts;
        }

        /// <summary>
        /// Returns the index of the first element equal to value, or -1 when nothing matches or the
        /// array is empty.
        /// </summary>
        public static int GetPositionInArray(short[] array, short value)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (value == array[i])
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
