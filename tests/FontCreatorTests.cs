/*
 * Exercises the font editor form and the font type it edits. Form tests open a live FontCreator,
 * reach private fields and protected event methods by reflection, and drive the glyph painter,
 * character list, sliders, buttons and menu the way a user would. They then check the font, the
 * painter and the preview buffer. The other tests use the font type on its own for its file
 * layout, system-font import, measuring and wrapping. Parallel test runs are turned off for the
 * whole assembly, so only one form is alive at a time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FontCreator.Tests
{
    public class FontCreatorTests
    {
        /// <summary>
        /// Flags for reaching private fields and protected or private instance methods, including
        /// protected ones inherited from WinForms base classes.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Show raises the form's Load and creates its controls, so the tests see the form in the
        /// state a user would.
        /// </summary>
        static FontCreator Open()
        {
            FontCreator form = new FontCreator();
            form.Show();
            return form;
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested children; if no control has the name, indexing the empty result
            // throws instead of returning null.
            return (T)parent.Controls.Find(name, true)[0];
        }

        static GAPIFont CurrentFont(FontCreator form)
        {
            return (GAPIFont)typeof(FontCreator).GetField("currentFont", Hidden).GetValue(form);
        }

        static GlyphePainter Painter(FontCreator form)
        {
            // Single requires exactly one painter directly on the form and throws if there are
            // none or several.
            return form.Controls.OfType<GlyphePainter>().Single();
        }

        static Bitmap Preview(FontCreator form)
        {
            // The preview frame sits inside the group box, not directly on the form; its private
            // buffer is the bitmap the preview draws into.
            FontPreviewFrame frame = Find<GroupBox>(form, "previewBox").Controls.OfType<FontPreviewFrame>().Single();
            return (Bitmap)typeof(FontPreviewFrame).GetField("buffer", Hidden).GetValue(frame);
        }

        // Raises a protected On... event method, as the user's mouse or slider would.
        static void Raise(Control control, string method, EventArgs e)
        {
            // Looked up on the runtime type, so protected overrides in the custom controls are
            // found as well as base WinForms handlers.
            control.GetType().GetMethod(method, Hidden).Invoke(control, new object[] { e });
        }

        static void Drag(GlyphePainter painter, params Point[] cells)
        {
            // Cells are taken as 12 pixels square, and each point aims at a cell's centre (cell *
            // 12 + 6): cell (2,1) becomes pixel (30,18).
            Raise(painter, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cells[0].X * 12 + 6, cells[0].Y * 12 + 6, 0));
            // Every cell after the first is a move with the left button held, so one call paints
            // or clears a whole stroke.
            foreach (Point cell in cells.Skip(1))
                Raise(painter, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, cell.X * 12 + 6, cell.Y * 12 + 6, 0));
            Raise(painter, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        static void Slide(TrackBar slider, int value)
        {
            // Setting Value alone does not reach the form's scroll handler, so OnScroll is raised
            // after it.
            slider.Value = value;
            Raise(slider, "OnScroll", EventArgs.Empty);
        }

        /// <summary>
        /// Builds a glyph with its bitmap indexed [x, y]. The width is cast to a byte, so a width
        /// over 255 would wrap.
        /// </summary>
        static GAPIFont.Glyphe Glyphe(int width, int height, params Point[] set)
        {
            GAPIFont.Glyphe glyphe = new GAPIFont.Glyphe();
            glyphe.width = (byte)width;
            glyphe.bitmap = new bool[width, height];
            foreach (Point p in set) glyphe.bitmap[p.X, p.Y] = true;
            return glyphe;
        }

        [Fact]
        public void StartOpensOnAWithTheFontMatchingTheSliders()
        {
            using (FontCreator form = Open())
            {
                GAPIFont font = CurrentFont(form);
                Assert.Equal(256, Find<ListBox>(form, "charListBox").Items.Count);
                Assert.Equal(65, Find<ListBox>(form, "charListBox").SelectedIndex);
                // The start-up glyph is 8 columns by 10 rows.
                Assert.Equal(new[] { 8, 10 }, new[] { Painter(form).getGlyphe().bitmap.GetLength(0), Painter(form).getGlyphe().bitmap.GetLength(1) });
                Assert.Equal(Find<TrackBar>(form, "fontHeightSlider").Value, font.getHeight());
                Assert.Equal(Find<TrackBar>(form, "spaceWidthSlider").Value, font.getSpaceWidth());
                Assert.Equal(Find<TrackBar>(form, "interCharSpaceSlider").Value, font.getInterCharSpace());
                Assert.Equal(Find<TrackBar>(form, "interLineSpaceSlider").Value, font.getInterLinespace());
            }
        }

        [Fact]
        public void DrawnGlypheIsStoredAtTheSelectedCodeAndComesBack()
        {
            using (FontCreator form = Open())
            {
                GlyphePainter painter = Painter(form);
                ListBox list = Find<ListBox>(form, "charListBox");
                // Because the list holds all 256 codes, the char converts straight to the index,
                // so 'B' selects item 66.
                list.SelectedIndex = 'B';
                // This stroke sets (0,0), (1,0), (2,0) and (2,1). The next one clears (1,0) and
                // (2,0); (3,0) was already clear. That leaves (0,0) and (2,1).
                Drag(painter, new Point(0, 0), new Point(1, 0), new Point(2, 0), new Point(2, 1));
                // a drag that starts on a set cell clears
                Drag(painter, new Point(1, 0), new Point(2, 0), new Point(3, 0));
                // Narrowing to 3 columns crops the 8-wide bitmap, giving the expected 3 by 10
                // glyph.
                Slide(Find<TrackBar>(form, "glyphWidthSlider"), 3);
                Find<Button>(form, "butStoreGlyphe").PerformClick();

                GAPIFont.Glyphe stored = CurrentFont(form).getGlyphe('B');
                Assert.Equal(Glyphe(3, 10, new Point(0, 0), new Point(2, 1)).bitmap, stored.bitmap);
                Assert.Equal(3, stored.width);
                // Only the selected code is written; 'A', shown at start-up, stays empty.
                Assert.Null(CurrentFont(form).getGlyphe('A'));

                // Moving to a code with no glyph shows a blank bitmap; moving back reloads the
                // stored one.
                list.SelectedIndex = 'C';
                Assert.DoesNotContain(true, painter.getGlyphe().bitmap.Cast<bool>());
                list.SelectedIndex = 'B';
                Assert.Equal(stored.bitmap, painter.getGlyphe().bitmap);
                Find<Button>(form, "butClearGlyphe").PerformClick();
                Assert.DoesNotContain(true, painter.getGlyphe().bitmap.Cast<bool>());
            }
        }

        [Fact]
        public void SliderChangeReachesTheFontAndThePreview()
        {
            using (FontCreator form = Open())
            {
                // The preview begins "This text": only 'i' has a glyph, so it is drawn two spaces in.
                Find<ListBox>(form, "charListBox").SelectedIndex = 'i';
                Drag(Painter(form), new Point(0, 0));
                Find<Button>(form, "butStoreGlyphe").PerformClick();
                Assert.Equal(Color.White.ToArgb(), Preview(form).GetPixel(4, 0).ToArgb());

                // A wider space pushes the 'i' further right, so its old column goes blank (ARGB
                // 0) and a later one lights.
                Slide(Find<TrackBar>(form, "spaceWidthSlider"), 10);
                Assert.Equal(10, CurrentFont(form).getSpaceWidth());
                Assert.Equal(0, Preview(form).GetPixel(4, 0).ToArgb());
                Assert.Equal(Color.White.ToArgb(), Preview(form).GetPixel(20, 0).ToArgb());
            }
        }

        [Fact]
        public void NewFontReplacesTheFontAndTheEditorTakesItsHeight()
        {
            using (FontCreator form = Open())
            {
                // The preview begins with 'T'.
                Find<ListBox>(form, "charListBox").SelectedIndex = 'T';
                Drag(Painter(form), new Point(0, 0));
                Find<Button>(form, "butStoreGlyphe").PerformClick();
                // The set cell (0,0) of 'T' lights the preview's top-left pixel.
                Assert.Equal(Color.White.ToArgb(), Preview(form).GetPixel(0, 0).ToArgb());

                // The first item of the first menu is treated as creating a fresh font; the
                // sliders must then be reset from it.
                form.Menu.MenuItems[0].MenuItems[0].PerformClick();
                GAPIFont font = CurrentFont(form);
                Assert.Null(font.getGlyphe('T'));
                Assert.Equal(0, Preview(form).GetPixel(0, 0).ToArgb());
                Assert.Equal(font.getHeight(), Find<TrackBar>(form, "fontHeightSlider").Value);
                Assert.Equal(font.getSpaceWidth(), Find<TrackBar>(form, "spaceWidthSlider").Value);
                Assert.Equal(font.getInterCharSpace(), Find<TrackBar>(form, "interCharSpaceSlider").Value);
                Assert.Equal(font.getInterLinespace(), Find<TrackBar>(form, "interLineSpaceSlider").Value);

                Find<Button>(form, "butStoreGlyphe").PerformClick();
                // After the reset, a stored glyph takes its row count from the new font's height.
                Assert.Equal(font.getHeight(), font.getGlyphe('T').bitmap.GetLength(1));
            }
        }

        [Fact]
        public void ExitDisposesTheForm()
        {
            FontCreator form = Open();
            // The seventh item of the first menu is treated as Exit.
            form.Menu.MenuItems[0].MenuItems[6].PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void SavedFontHasTheFileLayoutAndLoadsBack()
        {
            GAPIFont font = new GAPIFont();
            font.setHeight(2);
            font.setGlyphe('A', Glyphe(3, 2, new Point(0, 0), new Point(2, 1)));
            MemoryStream target = new MemoryStream();
            Assert.True(font.saveFont(target));
            byte[] bytes = target.ToArray();

            // Header bytes in order: space width, height, inter-char space, inter-line space,
            // matching the getters checked after reloading.
            Assert.Equal(new byte[] { 5, 2, 2, 4 }, bytes.Take(4));
            // 256 width bytes follow, one per code, and only 'A' adds data: 2 rows of one 16-bit
            // word each, 4 bytes.
            Assert.Equal(4 + 256 + 2 * 2, bytes.Length);
            // code 65: width 3, then the rows 1000... and 0010... as little-endian words
            Assert.Equal(new byte[] { 3, 0x00, 0x80, 0x00, 0x20, 0 }, bytes.Skip(4 + 65).Take(6));

            GAPIFont loaded = new GAPIFont(new MemoryStream(bytes));
            Assert.Equal(new[] { 5, 2, 2, 4 }, new int[] { loaded.getSpaceWidth(), loaded.getHeight(), loaded.getInterCharSpace(), loaded.getInterLinespace() });
            Assert.Equal(font.getGlyphe('A').bitmap, loaded.getGlyphe('A').bitmap);
            Assert.Null(loaded.getGlyphe('B'));

            // Dropping the last data byte must fail the load with an IOException or a subclass
            // such as EndOfStreamException.
            Assert.ThrowsAny<IOException>(() => new GAPIFont(new MemoryStream(bytes, 0, bytes.Length - 1)));

            // a font beyond the sliders' ranges is shown as it is
            byte[] wide = new byte[4 + 256];
            // A header of 1, 50, 20, 30 with all 256 widths zero, so the stream holds no glyph
            // data.
            wide[0] = 1; wide[1] = 50; wide[2] = 20; wide[3] = 30;
            using (FontCreator form = Open())
            {
                typeof(FontCreator).GetField("currentFont", Hidden).SetValue(form, new GAPIFont(new MemoryStream(wide)));
                // After the field is swapped by reflection, the private update is called to copy
                // the font into the controls.
                typeof(FontCreator).GetMethod("updateControls", Hidden).Invoke(form, null);
                Assert.Equal(new[] { 1, 50, 20, 30 }, new[] { "spaceWidthSlider", "fontHeightSlider", "interCharSpaceSlider", "interLineSpaceSlider" }.Select(name => Find<TrackBar>(form, name).Value));
                // The painter's glyph follows the loaded height of 50 rows.
                Assert.Equal(50, Painter(form).getGlyphe().bitmap.GetLength(1));
            }
        }

        [Fact]
        public void ImportedSystemFontIsCutToTheSharedBand()
        {
            // Imports a system font at size 8. The narrow 'l' comes out 1 column wide, and the
            // blank space gets no glyph at all.
            GAPIFont font = new GAPIFont(new Font("DejaVu Sans", 8));
            Assert.Equal(1, font.getGlyphe('l').width);
            Assert.Null(font.getGlyphe(' '));
            // the band is where the checker characters reach: together they fill its top and bottom rows
            int height = font.getHeight();
            bool[] inked = new bool[height];
            foreach (char c in "|Jg()fy[]}j")
            {
                GAPIFont.Glyphe glyphe = font.getGlyphe(c);
                // Every imported glyph has exactly the font's height in rows, whatever its own
                // extent.
                Assert.Equal(height, glyphe.bitmap.GetLength(1));
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < glyphe.width; x++)
                        inked[y] |= glyphe.bitmap[x, y];
            }
            // The union of ink must touch both the first and the last row, so the band has no
            // blank row above or below.
            Assert.True(inked[0] && inked[height - 1]);
        }

        [Fact]
        public void TextIsMeasuredAndWrappedAsItIsDrawn()
        {
            GAPIFont font = new GAPIFont();
            font.setGlyphe('A', Glyphe(5, 8, new Point(0, 0)));
            // height 8, spaceWidth 5, interCharSpace 2, interLineSpace 4
            Assert.Equal(new Rectangle(0, 0, 26, 20), font.measureString("AA A\nA"));
            // A code with no glyph still measures as one space: 5 by 8.
            Assert.Equal(new Rectangle(0, 0, 5, 8), font.measureString("\u0001"));

            // breaks at the last space that fits, and splits a word with no space before it
            Assert.Equal("AAA\nAAA\nAAA", font.restructText("AAA AAA\n\nAAA", 30));
            Assert.Equal("AAA\nAAAA", font.restructText("AAAAAAA", 30));
            // a glyph as wide as the line keeps a line of its own
            Assert.Equal("A\nA", font.restructText("AA", 1));
            // Two glyphs take 12 pixels, over the 8 allowed, so each 'A' goes on its own line.
            Assert.Equal("A\nA\nA", font.restructText("AAA", 8));

            // a code past 255 has no glyph: it takes a space's width and the text goes on
            Assert.Equal("\u20acA", font.restructText("\u20acA", 30));
            Assert.Equal(new Rectangle(0, 0, 5, 8), font.measureString("\u20ac"));
            Bitmap bitmap = new Bitmap(10, 8);
            font.drawString("\u20acA", Color.White, 0, 0, bitmap);
            // The set top-left pixel of 'A' is expected at column 5, just after the five-pixel
            // width taken by the glyphless code.
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(5, 0).ToArgb());
        }
    }
}
