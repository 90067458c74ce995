/*
 * Holds a pixel grid of short values indexed [x, y], with an optional second frame that marks the
 * texture as animated. Every constructor stores the grids and size, then calls CheckTransparency,
 * which sets isTransparent if either grid holds the value 16. The copy constructor duplicates both
 * grids element by element, so edits to the copy leave the source untouched. DrawOn stamps another
 * grid onto the first frame and skips the source pixels equal to 16.
 */
using UnityEngine;

namespace Game
{
    class Texture
    {
        public bool animated = false;
        public bool isTransparent;
        /// <summary>
        /// Width and height are bytes, so a texture is at most 255 by 255.
        /// </summary>
        public byte width;
        public byte height;
        /// <summary>
        /// The first index is x, up to width, and the second is y, up to height; scans and copies
        /// read only that width by height region.
        /// </summary>
        public short[,] bitmap;
        /// <summary>
        /// Only the animated constructors set this, and DrawOn never writes to it.
        /// </summary>
        public short[,] secondFrame;

        //32x32 ones and not animated
        public Texture(short[,] bitmap)
        {
            this.bitmap = bitmap;
            width = 32;
            height = 32;
            CheckTransparency();
        }
        //Not animated
        public Texture(short[,] bitmap, byte width, byte height)
        {
            this.bitmap = bitmap;
            this.width = width;
            this.height = height;
            CheckTransparency();
        }
        //32x32 ones and animated
        public Texture(short[,] bitmap, short[,] secondFrame)
        {
            this.bitmap = bitmap;
            width = 32;
            height = 32;
            this.secondFrame = secondFrame;
            animated = true;
            CheckTransparency();
        }
        //Animated
        public Texture(short[,] bitmap, short[,] secondFrame, byte width, byte height)
        {
            this.bitmap = bitmap;
            this.width = width;
            this.height = height;
            this.secondFrame = secondFrame;
            animated = true;
            CheckTransparency();
        }
        /// <summary>
        /// Returns at the first 16 it finds and never resets isTransparent to false, so the flag
        /// can only turn on.
        /// </summary>
        void CheckTransparency()
        {
            if (bitmap != null)
            {
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        if (bitmap[x, y] == 16)
                        {
                            isTransparent = true;
                            return;
                        }
                    }
                }
            }
            if (secondFrame != null)
            {
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        if (secondFrame[x, y] == 16)
                        {
                            isTransparent = true;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The new arrays are sized from the copied width and height, not from the source arrays'
        /// lengths.
        /// </summary>
        public Texture(Texture copyTexture)
        {
            animated = copyTexture.animated;
            width = copyTexture.width;
            height = copyTexture.height;
            isTransparent = copyTexture.isTransparent;
            if (copyTexture.bitmap != null)
            {
                bitmap = new short[width, height];
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        bitmap[x, y] = copyTexture.bitmap[x, y];
                    }
                }
            }
            if (copyTexture.secondFrame != null)
            {
                secondFrame = new short[width, height];
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        secondFrame[x, y] = copyTexture.secondFrame[x, y];
                    }
                }
            }
        }

        /// <summary>
        /// The parameter shadows the field, so this.bitmap is the target and bitmap is the source,
        /// placed with its [0, 0] at (x, y).
        /// </summary>
        public void DrawOn(short[,] bitmap, int x, int y)
        {
            if (this.bitmap != null && bitmap != null)
            {
                for (int dx = 0; dx < bitmap.GetLength(0); dx++)
                {
                    for (int dy = 0; dy < bitmap.GetLength(1); dy++)
                    {
                        // Pixels landing outside the target are dropped. For example, x = 30 with
                        // a 4-wide source on a 32-wide texture writes dx 0 and 1 at columns 30 and
                        // 31 and clips dx 2 and 3.
                        if (bitmap[dx, dy] != 16 && x + dx >= 0 && x + dx < width && y + dy >= 0 && y + dy < height)
                            this.bitmap[x + dx, y + dy] = bitmap[dx, dy];
                    }
                }
            }
        }
    }
}
