/*
 * Runs a Windows Forms editor for a bitmap font held in one GAPIFont, currentFont, which every
 * handler reads and writes. A list of the 256 character codes picks the entry. Its stored glyph is
 * loaded into GlyphePainter, edited there, and written back under the same code by Store. Sliders
 * change font-wide metrics in currentFont at once, except the height, which waits for release and
 * confirmation. New, import and load swap in a different GAPIFont object and then call
 * updateControls, which pushes its values back into sliders, labels, painter and FontPreviewFrame.
 */
namespace FontCreator
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	
	public class FontCreator : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuSeparator1;
		private System.Windows.Forms.MenuItem menuSeparator2;
		private System.Windows.Forms.ListBox charListBox;
		private System.Windows.Forms.TrackBar glyphWidthSlider;
		private System.Windows.Forms.TrackBar spaceWidthSlider;
		private System.Windows.Forms.TrackBar fontHeightSlider;
		private System.Windows.Forms.TrackBar interCharSpaceSlider;
		private System.Windows.Forms.TrackBar interLineSpaceSlider;
		private System.Windows.Forms.GroupBox fontPropsBox;
		private System.Windows.Forms.Label labTextHeight;
		private System.Windows.Forms.Label labSpaceWidth;
		private System.Windows.Forms.Label labCharSpace;
		private System.Windows.Forms.Label labLineSpace;
		private System.Windows.Forms.Button butStoreGlyphe;
		private System.Windows.Forms.Label labGlypheWidth;
		private System.Windows.Forms.Label valGlypheWidth;
		private System.Windows.Forms.Label valFontHeight;
		private System.Windows.Forms.Label valSpaceWidth;
		private System.Windows.Forms.Label valInterLineSpace;
		private System.Windows.Forms.Label valInterCharSpace;
		private System.Windows.Forms.Button butUpdatePreview;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuInfo;
		private System.Windows.Forms.MenuItem menuNewFont;
		private System.Windows.Forms.MenuItem menuLoadFont;
		private System.Windows.Forms.MenuItem menuSaveFont;
		private System.Windows.Forms.MenuItem menuImportFont;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.Button butClearGlyphe;
		private System.Windows.Forms.CheckBox autoUpateBox;
		private System.Windows.Forms.GroupBox previewBox;
		private GlyphePainter glyphePainter;
		private FontPreviewFrame fontPreviewFrame;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.MenuItem menuInfoItem;
		private GAPIFont currentFont;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public FontCreator()
		{
			//
			// Required for Windows Form Designer support
			//
			currentFont = new GAPIFont();
			InitializeComponent();

			// create glyphePainter:
			glyphePainter = new GlyphePainter();
			glyphePainter.Bounds = new Rectangle(160, 8, 376, 344);
			this.Controls.Add(glyphePainter);

			// create fontPreviewFrame:
			fontPreviewFrame = new FontPreviewFrame();
			fontPreviewFrame.Bounds = new Rectangle(8, 16, 616, 280);
			previewBox.Controls.Add(fontPreviewFrame);

			// fill charListBox:
			for (int i = 0; i<256; i++)
			{
				// Item i is the character with code i, so every handler can turn SelectedIndex
				// straight into the character with a (char) cast.
				charListBox.Items.Add((char)i);
			}
			// Setting the index raises charListBox_SelectedIndexChanged, which reads currentFont
			// and glyphePainter, so both have to exist by now; index 65 is 'A'.
			charListBox.SelectedIndex = 65;
			charListBox.Refresh();

			// initialize font values:
			currentFont.setHeight((byte)(this.fontHeightSlider.Value));
			// The byte casts keep these values unchanged, since every designer maximum here is at
			// most 40.
			currentFont.setInterLineSpace((byte)(this.interLineSpaceSlider.Value));
			currentFont.setInterCharSpace((byte)(this.interCharSpaceSlider.Value));
			currentFont.setSpaceWidth((byte)(this.spaceWidthSlider.Value));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuNewFont = new System.Windows.Forms.MenuItem();
			this.menuImportFont = new System.Windows.Forms.MenuItem();
			this.menuSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuLoadFont = new System.Windows.Forms.MenuItem();
			this.menuSaveFont = new System.Windows.Forms.MenuItem();
			this.menuSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuInfo = new System.Windows.Forms.MenuItem();
			this.charListBox = new System.Windows.Forms.ListBox();
			this.glyphWidthSlider = new System.Windows.Forms.TrackBar();
			this.spaceWidthSlider = new System.Windows.Forms.TrackBar();
			this.fontHeightSlider = new System.Windows.Forms.TrackBar();
			this.interCharSpaceSlider = new System.Windows.Forms.TrackBar();
			this.interLineSpaceSlider = new System.Windows.Forms.TrackBar();
			this.fontPropsBox = new System.Windows.Forms.GroupBox();
			this.valInterCharSpace = new System.Windows.Forms.Label();
			this.valInterLineSpace = new System.Windows.Forms.Label();
			this.valSpaceWidth = new System.Windows.Forms.Label();
			this.valFontHeight = new System.Windows.Forms.Label();
			this.labLineSpace = new System.Windows.Forms.Label();
			this.labCharSpace = new System.Windows.Forms.Label();
			this.labSpaceWidth = new System.Windows.Forms.Label();
			this.labTextHeight = new System.Windows.Forms.Label();
			this.butStoreGlyphe = new System.Windows.Forms.Button();
			this.labGlypheWidth = new System.Windows.Forms.Label();
			this.valGlypheWidth = new System.Windows.Forms.Label();
			this.previewBox = new System.Windows.Forms.GroupBox();
			this.autoUpateBox = new System.Windows.Forms.CheckBox();
			this.butUpdatePreview = new System.Windows.Forms.Button();
			this.butClearGlyphe = new System.Windows.Forms.Button();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.menuInfoItem = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.glyphWidthSlider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spaceWidthSlider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fontHeightSlider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.interCharSpaceSlider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.interLineSpaceSlider)).BeginInit();
			this.fontPropsBox.SuspendLayout();
			this.previewBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile,
																					  this.menuInfo});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuNewFont,
																					 this.menuImportFont,
																					 this.menuSeparator1,
																					 this.menuLoadFont,
																					 this.menuSaveFont,
																					 this.menuSeparator2,
																					 this.menuExit});
			this.menuFile.Text = "File";
			// 
			// menuNewFont
			// 
			this.menuNewFont.Index = 0;
			this.menuNewFont.Text = "New Font";
			this.menuNewFont.Click += new System.EventHandler(this.menuNewFont_Click);
			// 
			// menuImportFont
			// 
			this.menuImportFont.Index = 1;
			this.menuImportFont.Text = "Import SystemFont";
			this.menuImportFont.Click += new System.EventHandler(this.menuImportFont_Click);
			// 
			// menuSeparator1
			// 
			this.menuSeparator1.Index = 2;
			this.menuSeparator1.Text = "-";
			// 
			// menuLoadFont
			// 
			this.menuLoadFont.Index = 3;
			this.menuLoadFont.Text = "Load Font";
			this.menuLoadFont.Click += new System.EventHandler(this.menuLoadFont_Click);
			// 
			// menuSaveFont
			// 
			this.menuSaveFont.Index = 4;
			this.menuSaveFont.Text = "Save Font";
			this.menuSaveFont.Click += new System.EventHandler(this.menuSaveFont_Click);
			// 
			// menuSeparator2
			// 
			this.menuSeparator2.Index = 5;
			this.menuSeparator2.Text = "-";
			// 
			// menuExit
			// 
			this.menuExit.Index = 6;
			this.menuExit.Text = "Exit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuInfo
			// 
			this.menuInfo.Index = 1;
			this.menuInfo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuInfoItem});
			this.menuInfo.Text = "Info";
			// 
			// charListBox
			// 
			this.charListBox.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.charListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.charListBox.ForeColor = System.Drawing.SystemColors.Window;
			this.charListBox.ItemHeight = 20;
			this.charListBox.Location = new System.Drawing.Point(0, 0);
			this.charListBox.Name = "charListBox";
			this.charListBox.Size = new System.Drawing.Size(152, 744);
			this.charListBox.TabIndex = 0;
			this.charListBox.SelectedIndexChanged += new System.EventHandler(this.charListBox_SelectedIndexChanged);

			// 
			// glyphWidthSlider
			// 
			this.glyphWidthSlider.Location = new System.Drawing.Point(256, 360);
			this.glyphWidthSlider.Maximum = 16;
			this.glyphWidthSlider.Minimum = 1;
			this.glyphWidthSlider.Name = "glyphWidthSlider";
			this.glyphWidthSlider.Size = new System.Drawing.Size(240, 45);
			this.glyphWidthSlider.TabIndex = 1;
			this.glyphWidthSlider.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.glyphWidthSlider.Value = 8;
			this.glyphWidthSlider.Scroll += new System.EventHandler(this.glyphWidthSlider_Scroll);
			// 
			// spaceWidthSlider
			// 
			this.spaceWidthSlider.LargeChange = 1;
			this.spaceWidthSlider.Location = new System.Drawing.Point(16, 152);
			this.spaceWidthSlider.Maximum = 40;
			this.spaceWidthSlider.Minimum = 2;
			this.spaceWidthSlider.Name = "spaceWidthSlider";
			this.spaceWidthSlider.Size = new System.Drawing.Size(264, 45);
			this.spaceWidthSlider.TabIndex = 2;
			this.spaceWidthSlider.TickFrequency = 10;
			this.spaceWidthSlider.Value = 2;
			this.spaceWidthSlider.Scroll += new System.EventHandler(this.spaceWidthSlider_Scroll);
			// 
			// fontHeightSlider
			// 
			this.fontHeightSlider.LargeChange = 1;
			this.fontHeightSlider.Location = new System.Drawing.Point(16, 48);
			this.fontHeightSlider.Maximum = 40;
			this.fontHeightSlider.Name = "fontHeightSlider";
			this.fontHeightSlider.Size = new System.Drawing.Size(264, 45);
			this.fontHeightSlider.TabIndex = 3;
			this.fontHeightSlider.TickFrequency = 5;
			this.fontHeightSlider.Value = 10;
			this.fontHeightSlider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fontHeightSlider_MouseUp);
			this.fontHeightSlider.KeyUp += new System.Windows.Forms.KeyEventHandler(this.fontHeightSlider_KeyUp);
			this.fontHeightSlider.Scroll += new System.EventHandler(this.fontHeightSlider_Scroll);
			// 
			// interCharSpaceSlider
			// 
			this.interCharSpaceSlider.LargeChange = 1;
			this.interCharSpaceSlider.Location = new System.Drawing.Point(16, 256);
			this.interCharSpaceSlider.Maximum = 15;
			this.interCharSpaceSlider.Name = "interCharSpaceSlider";
			this.interCharSpaceSlider.Size = new System.Drawing.Size(264, 45);
			this.interCharSpaceSlider.TabIndex = 4;
			this.interCharSpaceSlider.TickFrequency = 3;
			this.interCharSpaceSlider.Value = 1;
			this.interCharSpaceSlider.Scroll += new System.EventHandler(this.interCharSpaceSlider_Scroll);
			// 
			// interLineSpaceSlider
			// 
			this.interLineSpaceSlider.LargeChange = 1;
			this.interLineSpaceSlider.Location = new System.Drawing.Point(16, 360);
			this.interLineSpaceSlider.Maximum = 25;
			this.interLineSpaceSlider.Name = "interLineSpaceSlider";
			this.interLineSpaceSlider.Size = new System.Drawing.Size(264, 45);
			this.interLineSpaceSlider.TabIndex = 5;
			this.interLineSpaceSlider.TickFrequency = 5;
			this.interLineSpaceSlider.Value = 3;
			this.interLineSpaceSlider.Scroll += new System.EventHandler(this.interLineSpaceSlider_Scroll);
			// 
			// fontPropsBox
			// 
			this.fontPropsBox.Controls.Add(this.valInterCharSpace);
			this.fontPropsBox.Controls.Add(this.valInterLineSpace);
			this.fontPropsBox.Controls.Add(this.valSpaceWidth);
			this.fontPropsBox.Controls.Add(this.valFontHeight);
			this.fontPropsBox.Controls.Add(this.labLineSpace);
			this.fontPropsBox.Controls.Add(this.labCharSpace);
			this.fontPropsBox.Controls.Add(this.labSpaceWidth);
			this.fontPropsBox.Controls.Add(this.labTextHeight);
			this.fontPropsBox.Controls.Add(this.interCharSpaceSlider);
			this.fontPropsBox.Controls.Add(this.spaceWidthSlider);
			this.fontPropsBox.Controls.Add(this.interLineSpaceSlider);
			this.fontPropsBox.Controls.Add(this.fontHeightSlider);
			this.fontPropsBox.Location = new System.Drawing.Point(544, 8);
			this.fontPropsBox.Name = "fontPropsBox";
			this.fontPropsBox.Size = new System.Drawing.Size(328, 424);
			this.fontPropsBox.TabIndex = 6;
			this.fontPropsBox.TabStop = false;
			this.fontPropsBox.Text = "Font-Properties";
			// 
			// valInterCharSpace
			// 
			this.valInterCharSpace.Location = new System.Drawing.Point(280, 248);
			this.valInterCharSpace.Name = "valInterCharSpace";
			this.valInterCharSpace.Size = new System.Drawing.Size(40, 40);
			this.valInterCharSpace.TabIndex = 13;
			this.valInterCharSpace.Text = "1";
			this.valInterCharSpace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// valInterLineSpace
			// 
			this.valInterLineSpace.Location = new System.Drawing.Point(280, 352);
			this.valInterLineSpace.Name = "valInterLineSpace";
			this.valInterLineSpace.Size = new System.Drawing.Size(40, 40);
			this.valInterLineSpace.TabIndex = 12;
			this.valInterLineSpace.Text = "3";
			this.valInterLineSpace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// valSpaceWidth
			// 
			this.valSpaceWidth.Location = new System.Drawing.Point(280, 144);
			this.valSpaceWidth.Name = "valSpaceWidth";
			this.valSpaceWidth.Size = new System.Drawing.Size(40, 40);
			this.valSpaceWidth.TabIndex = 11;
			this.valSpaceWidth.Text = "2";
			this.valSpaceWidth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// valFontHeight
			// 
			this.valFontHeight.Location = new System.Drawing.Point(280, 40);
			this.valFontHeight.Name = "valFontHeight";
			this.valFontHeight.Size = new System.Drawing.Size(40, 40);
			this.valFontHeight.TabIndex = 10;
			this.valFontHeight.Text = "10";
			this.valFontHeight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labLineSpace
			// 
			this.labLineSpace.Location = new System.Drawing.Point(16, 336);
			this.labLineSpace.Name = "labLineSpace";
			this.labLineSpace.Size = new System.Drawing.Size(264, 24);
			this.labLineSpace.TabIndex = 9;
			this.labLineSpace.Text = "Space between lines of text:";
			this.labLineSpace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labCharSpace
			// 
			this.labCharSpace.Location = new System.Drawing.Point(16, 232);
			this.labCharSpace.Name = "labCharSpace";
			this.labCharSpace.Size = new System.Drawing.Size(264, 24);
			this.labCharSpace.TabIndex = 8;
			this.labCharSpace.Text = "Space between characters:";
			this.labCharSpace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labSpaceWidth
			// 
			this.labSpaceWidth.Location = new System.Drawing.Point(16, 128);
			this.labSpaceWidth.Name = "labSpaceWidth";
			this.labSpaceWidth.Size = new System.Drawing.Size(264, 24);
			this.labSpaceWidth.TabIndex = 7;
			this.labSpaceWidth.Text = "Width of \' \':";
			this.labSpaceWidth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labTextHeight
			// 
			this.labTextHeight.Location = new System.Drawing.Point(16, 24);
			this.labTextHeight.Name = "labTextHeight";
			this.labTextHeight.Size = new System.Drawing.Size(264, 24);
			this.labTextHeight.TabIndex = 6;
			this.labTextHeight.Text = "Height of the font:";
			this.labTextHeight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// butStoreGlyphe
			// 
			this.butStoreGlyphe.BackColor = System.Drawing.Color.DarkRed;
			this.butStoreGlyphe.Location = new System.Drawing.Point(160, 400);
			this.butStoreGlyphe.Name = "butStoreGlyphe";
			this.butStoreGlyphe.Size = new System.Drawing.Size(264, 32);
			this.butStoreGlyphe.TabIndex = 7;
			this.butStoreGlyphe.Text = "<=== Store";
			this.butStoreGlyphe.Click += new System.EventHandler(this.butStoreGlyphe_Click);
			// 
			// labGlypheWidth
			// 
			this.labGlypheWidth.Location = new System.Drawing.Point(168, 360);
			this.labGlypheWidth.Name = "labGlypheWidth";
			this.labGlypheWidth.Size = new System.Drawing.Size(88, 40);
			this.labGlypheWidth.TabIndex = 8;
			this.labGlypheWidth.Text = "Width of this glyphe:";
			this.labGlypheWidth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// valGlypheWidth
			// 
			this.valGlypheWidth.Location = new System.Drawing.Point(496, 360);
			this.valGlypheWidth.Name = "valGlypheWidth";
			this.valGlypheWidth.Size = new System.Drawing.Size(40, 40);
			this.valGlypheWidth.TabIndex = 9;
			this.valGlypheWidth.Text = "8";
			this.valGlypheWidth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// previewBox
			// 
			this.previewBox.Controls.Add(this.autoUpateBox);
			this.previewBox.Controls.Add(this.butUpdatePreview);
			this.previewBox.Location = new System.Drawing.Point(160, 440);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(712, 304);
			this.previewBox.TabIndex = 10;
			this.previewBox.TabStop = false;
			this.previewBox.Text = "Preview of the current font";
			// 
			// autoUpateBox
			// 
			this.autoUpateBox.Checked = true;
			this.autoUpateBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoUpateBox.Location = new System.Drawing.Point(632, 184);
			this.autoUpateBox.Name = "autoUpateBox";
			this.autoUpateBox.Size = new System.Drawing.Size(72, 32);
			this.autoUpateBox.TabIndex = 1;
			this.autoUpateBox.Text = "automatic update";
			// 
			// butUpdatePreview
			// 
			this.butUpdatePreview.Location = new System.Drawing.Point(632, 248);
			this.butUpdatePreview.Name = "butUpdatePreview";
			this.butUpdatePreview.Size = new System.Drawing.Size(75, 48);
			this.butUpdatePreview.TabIndex = 0;
			this.butUpdatePreview.Text = "update";
			this.butUpdatePreview.Click += new System.EventHandler(this.butUpdatePreview_Click);
			// 
			// butClearGlyphe
			// 
			this.butClearGlyphe.Location = new System.Drawing.Point(440, 400);
			this.butClearGlyphe.Name = "butClearGlyphe";
			this.butClearGlyphe.Size = new System.Drawing.Size(96, 32);
			this.butClearGlyphe.TabIndex = 11;
			this.butClearGlyphe.Text = "clear";
			this.butClearGlyphe.Click += new System.EventHandler(this.butClearGlyphe_Click);
			// 
			// fontDialog
			// 
			this.fontDialog.FontMustExist = true;
			// 
			// menuInfoItem
			// 
			this.menuInfoItem.Index = 0;
			this.menuInfoItem.Text = "Info";
			this.menuInfoItem.Click += new System.EventHandler(this.menuInfoItem_Click);
			// 
			// FontCreator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.WindowText;
			this.ClientSize = new System.Drawing.Size(880, 748);
			this.Controls.Add(this.butClearGlyphe);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.valGlypheWidth);
			this.Controls.Add(this.labGlypheWidth);
			this.Controls.Add(this.butStoreGlyphe);
			this.Controls.Add(this.fontPropsBox);
			this.Controls.Add(this.glyphWidthSlider);
			this.Controls.Add(this.charListBox);
			this.ForeColor = System.Drawing.SystemColors.Window;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Menu = this.mainMenu1;
			this.Name = "FontCreator";
			this.Text = "FontCreator";
			((System.ComponentModel.ISupportInitialize)(this.glyphWidthSlider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spaceWidthSlider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fontHeightSlider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.interCharSpaceSlider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.interLineSpaceSlider)).EndInit();
			this.fontPropsBox.ResumeLayout(false);
			this.previewBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new FontCreator());
		}

		/// <summary>
		/// Makes every control match currentFont after the font object has been replaced, and
		/// always redraws the preview, whatever the auto-update box says.
		/// </summary>
		private void updateControls()
		{
			// Setting a TrackBar Value outside its Minimum..Maximum throws, so a slider's range is
			// first widened to hold a loaded or imported value, such as height 50 against 40.
			this.fontHeightSlider.Maximum = Math.Max(fontHeightSlider.Maximum, currentFont.getHeight());
			this.fontHeightSlider.Value = currentFont.getHeight();
			this.valFontHeight.Text = fontHeightSlider.Value.ToString();
			this.spaceWidthSlider.Minimum = Math.Min(spaceWidthSlider.Minimum, currentFont.getSpaceWidth());
			this.spaceWidthSlider.Maximum = Math.Max(spaceWidthSlider.Maximum, currentFont.getSpaceWidth());
			this.spaceWidthSlider.Value = currentFont.getSpaceWidth();
			this.valSpaceWidth.Text = spaceWidthSlider.Value.ToString();
			this.interCharSpaceSlider.Maximum = Math.Max(interCharSpaceSlider.Maximum, currentFont.getInterCharSpace());
			this.interCharSpaceSlider.Value = currentFont.getInterCharSpace();
			this.valInterCharSpace.Text = interCharSpaceSlider.Value.ToString();
			this.interLineSpaceSlider.Maximum = Math.Max(interLineSpaceSlider.Maximum, currentFont.getInterLinespace());
			this.interLineSpaceSlider.Value = currentFont.getInterLinespace();
			this.valInterLineSpace.Text = interLineSpaceSlider.Value.ToString();
			this.glyphePainter.setHeight(currentFont.getHeight());
			// When the selected character has no glyph, the width slider keeps whatever it showed
			// before and the painter is cleared, at the font's height.
			if (currentFont.getGlyphe((char)charListBox.SelectedIndex) != null)
			{
				// The width slider is not widened like the others, so this needs a stored width
				// within its designer range of 1 to 16.
				this.glyphWidthSlider.Value = currentFont.getGlyphe((char)charListBox.SelectedIndex).width;
				this.valGlypheWidth.Text = glyphWidthSlider.Value.ToString();
			}
			if (currentFont.getGlyphe((char)charListBox.SelectedIndex) != null)
			{
				this.glyphePainter.setGlyphe(currentFont.getGlyphe((char)charListBox.SelectedIndex).bitmap);
			}
			else
			{
				this.glyphePainter.clear();
			}
			this.fontPreviewFrame.showPreview(currentFont);
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		/// <summary>
		/// Copies the painter's glyph into currentFont under the selected character code; without
		/// auto update the preview waits for the update button.
		/// </summary>
		private void butStoreGlyphe_Click(object sender, System.EventArgs e)
		{
			GAPIFont.Glyphe realData = glyphePainter.getGlyphe();
			currentFont.setGlyphe((char)charListBox.SelectedIndex, realData);
			if (autoUpateBox.Checked)
				fontPreviewFrame.showPreview(currentFont);
		}

		/// <summary>
		/// Nothing is written to currentFont here, so painter edits not stored before switching
		/// characters are not kept in the font.
		/// </summary>
		private void charListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (currentFont.getGlyphe((char)charListBox.SelectedIndex) != null)
			{
				this.glyphePainter.setGlyphe(currentFont.getGlyphe((char)charListBox.SelectedIndex).bitmap);
				// Setting Value in code raises ValueChanged, not Scroll, so
				// glyphWidthSlider_Scroll does not run and the painter's setWidth is not called
				// from here.
				this.glyphWidthSlider.Value = currentFont.getGlyphe((char)charListBox.SelectedIndex).width;
				this.valGlypheWidth.Text = glyphWidthSlider.Value.ToString();
			}
			else
			{
				this.glyphePainter.clear();
			}
		}

		/// <summary>
		/// Clears only the editing area; the glyph in currentFont stays as it was unless Store is
		/// pressed.
		/// </summary>
		private void butClearGlyphe_Click(object sender, System.EventArgs e)
		{
			this.glyphePainter.clear();
		}

		/// <summary>
		/// Metric sliders write to currentFont on every Scroll, so the font follows the thumb while
		/// it moves; values up to 255 survive the byte cast.
		/// </summary>
		private void spaceWidthSlider_Scroll(object sender, System.EventArgs e)
		{
			valSpaceWidth.Text = spaceWidthSlider.Value.ToString();
			currentFont.setSpaceWidth((byte)spaceWidthSlider.Value);
			if (autoUpateBox.Checked)
				fontPreviewFrame.showPreview(currentFont);
		}

		private void interCharSpaceSlider_Scroll(object sender, System.EventArgs e)
		{
			valInterCharSpace.Text = interCharSpaceSlider.Value.ToString();
			currentFont.setInterCharSpace((byte)interCharSpaceSlider.Value);
			if (autoUpateBox.Checked)
				fontPreviewFrame.showPreview(currentFont);
		}

		private void interLineSpaceSlider_Scroll(object sender, System.EventArgs e)
		{
			valInterLineSpace.Text = interLineSpaceSlider.Value.ToString();
			currentFont.setInterLineSpace((byte)interLineSpaceSlider.Value);
			if (autoUpateBox.Checked)
				fontPreviewFrame.showPreview(currentFont);
		}

		private void glyphWidthSlider_Scroll(object sender, System.EventArgs e)
		{
			this.valGlypheWidth.Text = glyphWidthSlider.Value.ToString();
			// The width goes only to the painter; currentFont sees it only through a glyph handed
			// over by Store.
			this.glyphePainter.setWidth(glyphWidthSlider.Value);
		}

		private void fontHeightSlider_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The height is committed only on mouse or key release and after confirmation;
			// while dragging, the Scroll handler updates only the label.
			if (fontHeightSlider.Value != currentFont.getHeight())
				if (MessageBox.Show(this, "Are sou sure? This may corrupt all glyphes you created so far!", "Please confirm!", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					currentFont.setHeight((byte)fontHeightSlider.Value);
					glyphePainter.setHeight(fontHeightSlider.Value);
				}
				else
				{
					// On No, both slider and label return to the stored height, so a drag from 10
					// to 14 goes back to 10.
					fontHeightSlider.Value = currentFont.getHeight();
					valFontHeight.Text = fontHeightSlider.Value.ToString();
				}
			// Runs even when the height did not change or was rejected.
			if (autoUpateBox.Checked)
				fontPreviewFrame.showPreview(currentFont);
		}

		private void fontHeightSlider_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Passing null works because the MouseUp handler never reads its event arguments, so
			// keyboard moves get the same confirmation.
			fontHeightSlider_MouseUp(sender, null);
		}

		private void fontHeightSlider_Scroll(object sender, System.EventArgs e)
		{
			valFontHeight.Text = fontHeightSlider.Value.ToString();		
		}

		private void butUpdatePreview_Click(object sender, System.EventArgs e)
		{
			// Redraws regardless of the auto-update box.
			fontPreviewFrame.showPreview(currentFont);
		}

		private void menuImportFont_Click(object sender, System.EventArgs e)
		{
			if (fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Replaces the whole font object, so all glyphs drawn so far are dropped.
				currentFont = new GAPIFont(fontDialog.Font);
			}
			// Runs on Cancel too, which just reloads the unchanged font into the controls.
			this.updateControls();
		}

		private void menuNewFont_Click(object sender, System.EventArgs e)
		{
			// Discards all glyphs and metrics with no confirmation, unlike the height change.
			currentFont = new GAPIFont();
			this.updateControls();
		}

		private void menuSaveFont_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A Cancel in the dialog does nothing and shows no message.
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The stream from OpenFile is handed to saveFont; any exception from the
					// dialog or the file, and a save that returns false, end in the same message.
					if (!currentFont.saveFont(saveFileDialog.OpenFile()))
						MessageBox.Show("Sorry, saving failed!", "ERROR!");
				}
			}
			catch
			{
				MessageBox.Show("Sorry, saving failed!", "ERROR!");
			}

		}

		private void menuLoadFont_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// If the constructor throws, the assignment never happens, so currentFont
					// keeps the previous font and updateControls below shows it unchanged.
					currentFont = new GAPIFont(openFileDialog.OpenFile());
				}
			}
			catch
			{
				MessageBox.Show("Sorry, loading failed!", "ERROR!");
			}
			this.updateControls();
		}

		private void menuInfoItem_Click(object sender, System.EventArgs e)
		{
			String info = "FontCreator, Version 0.8\n\n";
			info += "This program is supposed to be used to\n";
			info += "create GAPIfonts for the PoRoBa-API\n\n\n";
			info += "© Copyright by JallaVik, 2005";
			// Passing this as owner makes the box modal to the editor window.
			MessageBox.Show(this, info, "Info");
		}
	}
}
