namespace FontCreator
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class FontPreviewFrame : System.Windows.Forms.Control
	{
		protected Bitmap buffer;
		protected Color fontColor;
		protected String previewText;

		public FontPreviewFrame()
		{
			fontColor = Color.White;
			this.previewText = "This text is supposed to give you a preview, how the created font will look!\n";
			this.previewText += "ABCDEFGHIJKLMNOPQRSTUVWXYZ, abcdefghijklmnopqrstuvwxyz, 123456789@; \n";
			this.previewText += "!\"\\§$%&/()=?,.-#+*<>|²³{[]}´`~\'_:; \n franz jagt im komplett verwahrlosten taxi quer durch bayern.\n";
			this.previewText += "FRANZ JAGT IM KOMPLETT VERWAHRLOSTEN TAXI QUER DURCH BAYERN!!!111ONE!!11";
		}

		public void showPreview(GAPIFont font)
		{
			// A new bitmap the size of the control is made for each call, so a resized control
			// gets a matching buffer; the old one is disposed.
			if (this.buffer != null) this.buffer.Dispose();
			this.buffer = new Bitmap(this.Width, this.Height);
			// restructText receives the control width, and the result is drawn from the top-left
			// corner.
			font.drawString(font.restructText(this.previewText, this.Width), fontColor, 0, 0, this.buffer);
			Invalidate();
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (this.buffer == null)
			{
				base.OnPaint(e);
			}
			else
			{
				// Only the clipped area is copied from the buffer, with source and destination
				// rectangles equal, so the buffer maps pixel for pixel onto the control.
				e.Graphics.DrawImage(this.buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
			}
		}
	}
}
