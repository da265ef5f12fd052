/*
 * Holds a bitmap font of 256 glyph slots indexed by character code, each glyph a column width plus
 * a bool grid indexed [x, y], with a shared height and the widths used for spaces and gaps. A font
 * is read from a stream in a compact binary layout, built by rasterising a System.Drawing font, or
 * starts empty; saveFont writes the same layout the stream constructor reads. drawString and
 * measureString walk text with the same advance rules: a space or a missing glyph adds the space
 * width, a glyph adds its width plus the character gap, and a newline moves down by the height
 * plus the line gap. restructText uses nearly the same widths to reflow text, except that a
 * missing glyph adds only the character gap.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace FontCreator
{
    public class GAPIFont
    {

        /// <summary>
        /// One character's image: bitmap is indexed [column, row] and width is its column count.
        /// </summary>
        [Serializable]
        public class Glyphe
        {
            public byte width;
            public bool[,] bitmap;

            /// <summary>
            /// Copies the bitmap array, so edits to the clone leave this glyph untouched; because
            /// the elements are bools, Array.Clone gives a full copy.
            /// </summary>
            public Glyphe Clone()
            {
                Glyphe clone = new Glyphe();
                clone.width = this.width;
                clone.bitmap = (bool[,])this.bitmap.Clone();

                return clone;
            }
        }

        /// <summary>
        /// The metrics are bytes, so each fits one header byte of the file layout; height is the
        /// row count that every glyph bitmap is expected to have.
        /// </summary>
        protected byte spaceWidth;
        protected byte height;
        protected byte interCharSpace;
        protected byte interLineSpace;
        protected Glyphe[] glyphes;


        /// <summary>
        /// Reads four header bytes (space width, height, character gap, line gap), then for each
        /// code from 0 to 255 a width byte. When that width is not zero, height little-endian
        /// 16-bit rows follow. The reader is never closed, so the stream stays with the caller.
        /// </summary>
        public GAPIFont(Stream sourceStream)
        {
            BinaryReader sourceReader = new BinaryReader(sourceStream);

            spaceWidth = sourceReader.ReadByte();
            height = sourceReader.ReadByte();
            interCharSpace = sourceReader.ReadByte();
            interLineSpace = sourceReader.ReadByte();

            glyphes = new Glyphe[256];
            byte heightCount, widthCount;
            // A ushort counter, since a byte counter could never reach 256.
            for (ushort currentGlyphe = 0; currentGlyphe < 256; currentGlyphe++)
            {
                byte currentGlypheWidth = sourceReader.ReadByte();
                // A width of zero marks an empty slot, and no row data follows it.
                if (currentGlypheWidth <= 0)
                {
                    glyphes[currentGlyphe] = null;
                } else
                {
                    ushort[] rawGlypheData = new ushort[height];
                    for (heightCount = 0; heightCount < height; heightCount++)
                    {
                        rawGlypheData[heightCount] = sourceReader.ReadUInt16();
                    }

                    glyphes[currentGlyphe] = new Glyphe();
                    glyphes[currentGlyphe].width = currentGlypheWidth;
                    bool[,] currentGlypheBitmap = new bool[currentGlypheWidth, height];

                    for (heightCount = 0; heightCount < height; heightCount++)
                    {
                        // The mask starts at the most significant bit, which is the leftmost
                        // column, and it is zero after 16 shifts, so only the first 16 columns can
                        // carry ink; row 0xC000 with width 3 sets columns 0 and 1.
                        ushort currentLeft = 0x8000;
                        for (widthCount = 0; widthCount < currentGlypheWidth; widthCount++)
                        {
                            if ((rawGlypheData[heightCount] & currentLeft) != 0)
                            {
                                currentGlypheBitmap[widthCount, heightCount] = true;
                            }
                            currentLeft >>= 1;
                        }
                    }
                    glyphes[currentGlyphe].bitmap = currentGlypheBitmap;
                }
            }


        }

        /// <summary>
        /// Rasterises each code from 0 to 255: characters are drawn in red on a blank bitmap, and a
        /// pixel counts as ink when its red channel is at least 128. The 1×1 bitmap only supplies a
        /// Graphics for MeasureString.
        /// </summary>
        public GAPIFont(Font systemFont)
        {
            Bitmap tempBitmap = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(tempBitmap);
            Brush b = new SolidBrush(Color.Red);
            

            const int threshold = 128;
            // The ink of this string sets the vertical band that every glyph is cropped to.
            string checkersString = "|Jg()fy[]}j";

            SizeF sizeFCheckers = g.MeasureString(checkersString, systemFont, 256);
            Rectangle checkerSize = new Rectangle(0, 0, (int)sizeFCheckers.Width, (int)sizeFCheckers.Height + 1);
            Bitmap checkerBitmap = new Bitmap(checkerSize.Width, checkerSize.Height);
            Graphics checkerGraphics = Graphics.FromImage(checkerBitmap);
            checkerGraphics.DrawString(checkersString, systemFont, b, 0, 0);
            checkerGraphics.Dispose();

            // minY and maxY bracket the rows that have any ink, so ink in rows 3 to 14 gives a
            // height of 12. minY starts past the last row so that the first inked row replaces it.
            int minY = checkerSize.Height, maxY = 0;
            for (int j = 0; j < checkerSize.Height; j++)
            {
                bool flagOneFound = false;
                for (int i = 0; i < checkerSize.Width; i++)
                {
                    Color c = checkerBitmap.GetPixel(i, j);

                    if (c.R >= threshold)
                    {
                        flagOneFound = true;
                        break;
                    }
                }

                if (flagOneFound)
                {
                    minY = Math.Min(minY, j);
                    maxY = j;
                }
            }
            checkerBitmap.Dispose();

            height = (byte)(maxY - minY + 1);

            SizeF spaceFsize = g.MeasureString(" ", systemFont, 256);
            // Whole pixels, truncated from the measured float width.
            spaceWidth = (byte)(int)spaceFsize.Width;

            interLineSpace = 4;
            interCharSpace = 1;
            glyphes = new Glyphe[256];

            
            for (int code = 0; code < 256; code++)
            {                
                // Each character gets its own bitmap, one pixel wider than its measured width.
                SizeF sizeF = g.MeasureString(new string((char)code, 1), systemFont, 256);
                // The bitmap is at least as high as the checker's, so the shared band below fits even
                // when a character is drawn with a smaller fallback face.
                Rectangle rectf = new Rectangle(0, 0, (int)sizeF.Width + 1, Math.Max((int)sizeF.Height + 1, checkerSize.Height));

                Bitmap bitmap = new Bitmap(rectf.Width, rectf.Height);
                Graphics gb = Graphics.FromImage(bitmap);
                gb.DrawString(new string((char)code, 1), systemFont, b, 0, 0);
                gb.Dispose();

                bool[,] pixels = new bool[rectf.Width, rectf.Height];
                // minX starts at the bitmap width and maxX at 0, so after the scan minX > maxX
                // exactly when no pixel was inked.
                int minX = rectf.Width, maxX = 0;

                for (int y = 0; y < rectf.Height; y++)
                {                    
                    for (int x = 0; x < rectf.Width; x++)
                    {
                        Color tempColor = bitmap.GetPixel(x, y);

                        if (tempColor.R >= threshold)
                        {
                            pixels[x, y] = true;
                            minX = Math.Min(minX, x);
                            maxX = Math.Max(maxX, x);
                        }
                    }
                }
                bitmap.Dispose();

                // Characters with no ink are skipped and stay null.
                if (minX > maxX) continue;
                // A file row holds 16 bits, so wider ink is cut to its first 16 columns; ink
                // spanning columns 2 to 21 keeps columns 2 to 17.
                if ((maxX - minX + 1) > 16) maxX = minX + 15;

                // Columns are cropped to the glyph's own ink, but rows are cropped to the shared
                // band, so every glyph has the same height and keeps its vertical placement
                // relative to the others.
                bool[,] subPixels = new bool[(maxX - minX + 1), (maxY - minY + 1)];
                for (int y = minY; y <= maxY; y++)
                {
                    for (int x = minX; x <= maxX; x++)
                    {
                        subPixels[x - minX, y - minY] = pixels[x, y];
                    }
                }

                glyphes[code] = new Glyphe();
                glyphes[code].width = (byte)subPixels.GetLength(0);
                glyphes[code].bitmap = subPixels;
            }

            g.Dispose();
            tempBitmap.Dispose();
            b.Dispose();
            // Each bitmap, graphics and the brush are disposed once done with; the forced collection
            // frees the rest of the import's garbage.
            System.GC.Collect();
        }

        /// <summary>
        /// An empty font: every slot is null and the metrics take fixed defaults.
        /// </summary>
        public GAPIFont()
        {
            height = 8;
            spaceWidth = 5;
            interCharSpace = 2;
            interLineSpace = 4;
            glyphes = new Glyphe[256];
        }

        /// <summary>
        /// Packs each row left to right from bit 0x8000 downward, so columns past 16 add nothing.
        /// Any exception gives false instead of propagating.
        /// </summary>
        public bool saveFont(Stream target)
        {
            byte emptyWidth = 0;
            try
            {
                BinaryWriter bw = new BinaryWriter(target);
                bw.Write(spaceWidth);
                bw.Write(height);
                bw.Write(interCharSpace);
                bw.Write(interLineSpace);

                for (int code = 0; code < 256; code++)
                {
                    // An empty slot is written as a lone zero width byte with no rows after it.
                    if (glyphes[code] == null) bw.Write(emptyWidth);
                    else
                    {
                        bw.Write(glyphes[code].width);

                        for (int y = 0; y < height; y++)
                        {
                            ushort rawGlypheData = 0;
                            ushort currentLeft = 0x8000;
                            for (int x = 0; x < glyphes[code].width; x++)
                            {
                                if (glyphes[code].bitmap[x, y])
                                {
                                    // Each bit is added at most once, so the addition acts as a
                                    // bitwise OR.
                                    rawGlypheData += currentLeft;
                                }

                                currentLeft >>= 1;
                                
                            }

                            bw.Write(rawGlypheData);
                        }
                    }
                }

                // Closing the BinaryWriter also closes the target stream, so the caller can't
                // write to it afterwards.
                bw.Close();

                return true;
            } catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reflows text into lines narrower than maxWidth pixels. The first pass turns every
        /// newline into a space and collapses runs of spaces and newlines into one space, so
        /// incoming line breaks are dropped. The scan then measures from the start. At the first
        /// character that brings a line to maxWidth or more, it breaks the line and rescans the
        /// whole text, and it ends only after a pass that makes no break.
        /// </summary>
        public string restructText(string toRestruct, int maxWidth)
        {
            bool doing;
            System.Text.StringBuilder returnValue = new System.Text.StringBuilder(toRestruct.Length);
            bool lastWS = false;
            for (int i = 0; i < toRestruct.Length; i++)
            {
                if (toRestruct[i] == '\n')
                {
                    if (!lastWS) returnValue.Append(' ');
                    lastWS = true;
                }
                else
                {
                    if (toRestruct[i] == ' ')
                    {
                        if (lastWS) continue;
                        returnValue.Append(' ');
                        lastWS = true;
                    } else
                    {
                        returnValue.Append(toRestruct[i]);
                        lastWS = false;
                    }
                }
            }

            do
            {
                int actualLength = 0;
                // Where the current line starts, so no break is ever put before its first character.
                int lineStart = 0;
                doing = true;
                for (int i = 0; i < returnValue.Length; i++)
                {
                    // After the first pass, a newline can only come from an earlier break. For
                    // example, with spaceWidth 5, every glyph 6 wide, a gap of 1 and maxWidth 20,
                    // the totals for "ab cd" run 7, 14, 19, 26, so 'c' overflows and the space
                    // before it becomes the break, giving "ab\ncd".
                    if (returnValue[i] == ' ') actualLength += spaceWidth;
                    else
                    {
                        if (returnValue[i] == '\n')
                        {
                            actualLength = 0;
                            lineStart = i + 1;
                        }
                        else
                        {
                            // Codes index glyphes directly, so a character at or above 256 has no
                            // glyph, like a null entry.
                            if (returnValue[i] > 255 || glyphes[returnValue[i]] == null) actualLength += interCharSpace;
                            else actualLength += glyphes[returnValue[i]].width + interCharSpace;
                        }
                    }

                    // A character that alone overflows at the start of its line keeps that line, and the
                    // next character breaks after it.
                    if (actualLength >= maxWidth && i > lineStart)
                    {
                        doing = false;
                        bool found = false;
                        int j;
                        // Looks back only within the current line for a space; index 0 is never
                        // checked, so a space there is never turned into a break.
                        for (j = i - 1; j > 0; j--)
                        {
                            if (returnValue[j] == ' ')
                            {
                                found = true;
                                break;
                            }
                            if (returnValue[j] == '\n')
                            {
                                break;
                            }
                        }

                        if (found)
                        {
                            // The space itself becomes the break, so the line keeps no trailing
                            // space and the text length is unchanged.
                            returnValue[j] = '\n';
                        }
                        else
                        {
                            // When a word has no space before it, it is split by putting a break
                            // just before the character before the one that overflowed, though after
                            // the line's first character.
                            returnValue.Insert(Math.Max(i - 1, lineStart + 1), "\n");
                        }
                        // Leaving with doing false makes the do loop rescan from the beginning.
                        break;
                    }
                }
            } while (!doing);

            return returnValue.ToString();
        }

        public void setSpaceWidth(byte nuWidth)
        {
            this.spaceWidth = nuWidth;
        }

        /// <summary>
        /// Reallocates every glyph's bitmap to the new row count and copies the rows both heights
        /// share: growing from 8 to 10 adds two blank rows at the bottom, and shrinking drops the
        /// lowest rows. Widths are unchanged and empty slots stay null.
        /// </summary>
        public void setHeight(byte nuHeight)
        {
            int helpValue = Math.Min(this.height, nuHeight);
            this.height = nuHeight;
            for (int i = 0; i < 256; i++)
            {
                if (glyphes[i] == null) continue;
                bool[,] nuBitmap = new bool[glyphes[i].width, nuHeight];
                for (int j = 0; j < helpValue; j++)
                {
                    for (int k = 0; k < glyphes[i].width; k++)
                    {
                        nuBitmap[k, j] = this.glyphes[i].bitmap[k, j];
                    }
                }

                glyphes[i].bitmap = nuBitmap;
            }
            GC.Collect();
        }

        /// <summary>
        /// Writes into the glyph already in this slot and keeps the given array by reference; the
        /// character's code must be below 256 to index glyphes.
        /// </summary>
        public void setGlyphe(char character, bool[,] nuGlyphe, byte width)
        {
            this.glyphes[character].bitmap = nuGlyphe;
            this.glyphes[character].width = width;
        }

        /// <summary>
        /// Stores the given glyph by reference; null empties the slot.
        /// </summary>
        public void setGlyphe(char character, Glyphe nuGlyphe)
        {
            this.glyphes[character] = nuGlyphe;
        }

        public void setInterCharSpace(byte nuWidth)
        {
            this.interCharSpace = nuWidth;
        }

        public void setInterLineSpace(byte nuSpace)
        {
            this.interLineSpace = nuSpace;
        }

        /// <summary>
        /// Returns a clone, so the caller's edits reach the font only when passed back through
        /// setGlyphe.
        /// </summary>
        public Glyphe getGlyphe(char character)
        {
            if (this.glyphes[character] == null) return null;
            return this.glyphes[character].Clone();
        }

        public byte getHeight()
        {
            return this.height;
        }

        public byte getSpaceWidth()
        {
            return this.spaceWidth;
        }

        public byte getInterCharSpace()
        {
            return this.interCharSpace;
        }

        public byte getInterLinespace()
        {
            return this.interLineSpace;
        }

        /// <summary>
        /// draw a string at a specific position
        /// </summary>
        /// <param name="text">text to write</param>
        /// <param name="color">color</param>
        /// <param name="ulX">upper left x</param>
        /// <param name="ulY">upper left y</param>
        public void drawString(string text, Color color, int ulX, int ulY, Bitmap bitmap)
        {
            // The pen offset starts at (0, 0) relative to (ulX, ulY). Only inked pixels are set,
            // so the rest of the bitmap shows through; with height 8 and a line gap of 4, the
            // second line starts at ulY + 12.
            int currentX = 0;
            int currentY = 0;

            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' ')
                {
                    currentX += spaceWidth;
                    continue;
                }

                if (text[i] == '\n')
                {
                    currentX = 0;
                    currentY += height + interLineSpace;
                    continue;
                }

                // A character with no glyph, or a code past 255, moves the pen by the width of a space.
                if (text[i] > 255 || glyphes[text[i]] == null)
                {
                    currentX += spaceWidth;
                    continue;
                }

                for (int tempY = 0; tempY < glyphes[text[i]].bitmap.GetLength(1); tempY++)
                {
                    int realY = ulY + currentY + tempY;
                    // Rows past the bottom edge and columns past the right edge are skipped, which
                    // clips the glyph there.
                    if (bitmap.Height <= realY) break;
                    for (int tempX = 0; tempX < glyphes[text[i]].width; tempX++)
                    {
                        int realX = ulX + currentX + tempX;
                        if (bitmap.Width <= realX) break;
                        if (glyphes[text[i]].bitmap[tempX, tempY])
                        {
                            bitmap.SetPixel(realX, realY, color);
                        }
                    }
                }

                // This advance matches measureString, so the measured size covers what is drawn
                // here.
                currentX += glyphes[text[i]].width + interCharSpace;
            }
        }

        /// <summary>
        /// The room drawString takes for text drawn from (0, 0): the widest line's width, and the
        /// height down to the bottom of the last line.
        /// </summary>
        public Rectangle measureString(string text)
        {
            // For glyphs 5 and 6 wide, a gap of 1 and height 8, "ab" measures 13 wide, including
            // the gap after the last glyph, and 8 high; "ab\nab" is 8 plus the line gap plus 8
            // high.
            int currentX = 0, maxX = 0, currentY = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    currentX = 0;
                    currentY += height + interLineSpace;
                }
                else if (text[i] == ' ' || text[i] > 255 || glyphes[text[i]] == null) currentX += spaceWidth;
                else currentX += glyphes[text[i]].width + interCharSpace;
                maxX = Math.Max(maxX, currentX);
            }
            return new Rectangle(0, 0, maxX, currentY + height);
        }

        


    }
}
