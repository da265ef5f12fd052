/*
 * A control for editing one glyph as a grid of cells, each 12 screen pixels square, white where
 * the pixel is set and black where it is clear, with gray outlines. The grid comes in through
 * setGlyphe and goes out through getGlyphe, both copying the array, and setWidth and setHeight
 * resize it while keeping the overlapping cells. A mouse press toggles the cell under it and fixes
 * whether the stroke sets or clears, and moving with the button held writes that value into each
 * new cell reached. Painting goes through an off-screen bitmap that is dropped whenever the grid
 * is replaced or resized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FontCreator
{
    public class GlyphePainter : Control
    {
        protected const int pixelSize = 12;

        /// <summary>
        /// Indexed [x, y] like GAPIFont.Glyphe.bitmap; starts as 8 columns by 10 rows.
        /// </summary>
        protected bool[,] pixels;

        protected Pen linePen;
        protected Brush inactiveBrush;
        protected Brush activeBrush;
        
        

        /// <summary>
        /// dragging is true from a press on a valid cell until release, activating holds the value
        /// the current stroke writes, and currentCoord is the last cell written.
        /// </summary>
        protected bool dragging;
        protected bool activating;
        protected Coordinate currentCoord;
        protected Bitmap buffer;

        protected Coordinate tempCoord;

        public GlyphePainter()
        {
            linePen = new Pen(Color.Gray);
            inactiveBrush = new SolidBrush(Color.Black);
            activeBrush = new SolidBrush(Color.White);

            pixels = new bool[8, 10];

            tempCoord = new Coordinate(0, 0);
        }

        public void setGlyphe(bool[,] nuPixels)
        {
            if (nuPixels == null) return;
            this.pixels = (bool[,])nuPixels.Clone();
            // The buffer is disposed and dropped so the next paint makes a new one.
            if (buffer != null) buffer.Dispose();
            buffer = null;
            Invalidate();
        }

        public GAPIFont.Glyphe getGlyphe()
        {
            GAPIFont.Glyphe returnValue = new GAPIFont.Glyphe();
            returnValue.bitmap = (bool[,])this.pixels.Clone();
            // The width is the grid's column count.
            returnValue.width = (byte)this.pixels.GetLength(0);

            return returnValue;
        }

        public void clear()
        {
            for (int j = 0; j < pixels.GetLength(1); j++)
            {
                for (int i = 0; i < pixels.GetLength(0); i++)
                {
                    this.pixels[i, j] = false;
                }
            }
            Invalidate();
        }

        public void setWidth(int nuWidth)
        {
            // Keeps the columns below both the old and new widths: shrinking from 8 to 5 keeps
            // columns 0 to 4, and growing adds blank columns on the right.
            int helpValue = Math.Min(pixels.GetLength(0), nuWidth);
            bool[,] newPixels = new bool[nuWidth, pixels.GetLength(1)];
            for (int j = 0; j < pixels.GetLength(1); j++)
            {
                for (int i = 0; i < helpValue; i++)
                {
                    newPixels[i, j] = this.pixels[i, j];
                }
            }
                
            pixels = newPixels;
            if (buffer != null) buffer.Dispose();
            buffer = null;

            Invalidate();
        }

        public void setHeight(int nuHeight)
        {
            int helpValue = Math.Min(pixels.GetLength(1), nuHeight);
            bool[,] newPixels = new bool[pixels.GetLength(0), nuHeight];
            for (int j = 0; j < helpValue; j++)
            {
                for (int i = 0; i < pixels.GetLength(0); i++)
                {
                    newPixels[i, j] = this.pixels[i, j];
                }
            }

            pixels = newPixels;
            if (buffer != null) buffer.Dispose();
            buffer = null;

            Invalidate();
        }

        protected override void  OnPaint(PaintEventArgs e)
        {
            // The buffer is made at the control's current size and reused until a grid change
            // drops it.
            if (buffer == null) buffer = new Bitmap(this.Width, Height);

            if (pixels == null) return;
            Graphics bG = Graphics.FromImage(buffer);

            for (int j = 0; j < pixels.GetLength(1); j++)
            {
                for (int i = 0; i < pixels.GetLength(0); i++)
                {
                    if (pixels[i, j])
                        bG.FillRectangle(activeBrush, i * pixelSize, j * pixelSize, pixelSize, pixelSize);
                    else
                        bG.FillRectangle(inactiveBrush, i * pixelSize, j * pixelSize, pixelSize, pixelSize);
                    bG.DrawRectangle(linePen, i * pixelSize, j * pixelSize, pixelSize, pixelSize);
                }
            }

            // The whole grid is redrawn into the buffer, but only the clip rectangle is copied to
            // the screen.
            e.Graphics.DrawImage(buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            bG.Dispose();      
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            currentCoord = getPixelCoord(e.X, e.Y);
            if (isValidCoord(currentCoord))
            {
                dragging = true;
                // The stroke writes the opposite of the pressed cell's value, so pressing a set
                // cell starts a clearing stroke.
                activating = !pixels[currentCoord.x, currentCoord.y];
                pixels[currentCoord.x, currentCoord.y] = activating;               
                
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            tempCoord = getPixelCoord(e.X, e.Y);
            // Writes only on entering a different valid cell, so moving within one cell repaints
            // nothing, and cells skipped over by a fast move are left as they were.
            if (dragging && !currentCoord.equals(tempCoord) && isValidCoord(tempCoord))
            {
                currentCoord.x = tempCoord.x;
                currentCoord.y = tempCoord.y;
                
                pixels[currentCoord.x, currentCoord.y] = activating;
                
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Integer division maps control coordinates to cells; for example, x = 30 with 12-pixel
        /// cells gives column 2. A point left of or above the control gives -1, outside every cell.
        /// </summary>
        protected Coordinate getPixelCoord(int x, int y)
        {
            return new Coordinate(x < 0 ? -1 : x / pixelSize, y < 0 ? -1 : y / pixelSize);
        }

        /// <summary>
        /// Rejects the -1 from getPixelCoord, and cells inside the control but past the grid.
        /// </summary>
        protected bool isValidCoord(Coordinate c)
        {
            return c.x >= 0 &&
                c.y >= 0 &&
                c.x < pixels.GetLength(0) &&
                c.y < pixels.GetLength(1);
        }
    }
}
