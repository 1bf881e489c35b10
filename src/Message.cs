/// <summary>
/// Shows a one-line banner across the top of a 640-pixel-wide view. set stores the text, centres it
/// by its measured width and starts a 150-tick timer. update counts the timer down, and draw paints
/// the translucent strip and text only while time remains.
/// </summary>
class Message {
    System.Drawing.Font smlFont  = new System.Drawing.Font("Arial", 14);
    System.Drawing.Color txtcol  = System.Drawing.Color.FromArgb(255,255,255,0);
    System.Drawing.Color bg      = System.Drawing.Color.FromArgb(128,0,0,0);
    int 					tmr;
    string					message;
    System.Drawing.Point	pnt;

	public void set(string txt)
	{
		message = txt;
		tmr = 150;
		System.Drawing.Size size = System.Windows.Forms.TextRenderer.MeasureText(txt, smlFont);
		pnt.X = (640-size.Width) / 2;
		pnt.Y = 4;
	}

	public void update()
	{
  	    if (tmr > 0)
  	    	tmr--;
	}

	public void clear()
	{
		tmr = 0;
		message = "";
	}

	public void draw(System.Drawing.Graphics g) 
	{
		if (tmr > 0)
		{
			using(System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(bg)) g.FillRectangle(b, 0, 0, 640, 32); 
			System.Windows.Forms.TextRenderer.DrawText(g, message, smlFont, pnt, txtcol);
		}
	} 
}
