/*
 * Draws the text screens: the title page over a random starfield, and a translucent message band
 * used for collected items and information messages. Each draw method fills the shared line array,
 * then renders the non-null entries centred on a 640 pixel width. The collected and info methods
 * rebuild the lines on every call, so they can be called every frame with the current codes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Threading;

class Dialog
{
	private Image title_img = null;
	private Image star_img = null;
	/// <summary>
	/// Static, so all Dialog instances share one star field; it is refilled each time
	/// set_title_text runs.
	/// </summary>
	private static Point[] stars = new Point[40];
	
	/// <summary>
	/// Ten text rows, where null marks an unused row. In title every slot, null or not, advances 28
	/// pixels; in show only non-null rows take space.
	/// </summary>
	string[] line = new string[10];
	public int conv;
	
	Font smlFont = new Font("Arial", 12);
	Font bigFont = new Font("Arial", 16);
	
	Random r = new Random();
	
	/// <summary>
	/// Black at alpha 128, so the map stays half visible behind the message band.
	/// </summary>
	Color bg = Color.FromArgb(128,0,0,0);
	
	// Load title image useful sprite stuff
	public Dialog()
	{
		// If either image fails to load, the error is written to the console and that field
		// remains null.
		try
		{
			title_img = new System.Drawing.Bitmap("gfx/title.png");
			star_img = new System.Drawing.Bitmap("gfx/intro/star.png");
		}
		catch (Exception e)
		{
			Console.WriteLine("Problem loading the title logo sprite...");
			Console.WriteLine(e);
		}
	}
	
	void clear_lines()
	{
		for(int i = 0;i<line.Length;i++)
		{
			line[i] = null;
		}
	}
	
	public void set_title_text()
	{
		clear_lines();
		line[0] = "Answering a garbled distress call, you arrive at a research";
		line[1] = "space station doing top secret work...";
		line[2] = "";
		line[3] = "Move using the Arrow keys";
		line[4] = "Press X to Select, Z to Fire";
		line[5] = "";
		line[6] = "PRESS SPACE TO START (with intro)";
		line[7] = "";
		line[8] = "PRESS Z TO START (without intro)";
		// r.Next(640) and r.Next(480) give 0 to 639 and 0 to 479, so every star lies inside the
		// client area.
		for(int q = 0;q<stars.Length;q++)
		{
			int x = r.Next(640);
			int y = r.Next(480);
			stars[q] = new Point(x, y);
		}
	}
	
	public void title(Graphics g)
	{
		int width = title_img.Width;
		int height = title_img.Height;
		int count = 0;
		Size s;
		Point p = new Point();
		
		foreach(Point d in stars)
		{
			g.DrawImage(star_img, d);
		}
		
		// Centres the logo horizontally: a 240 pixel wide image would be drawn at x = (640-240)/2
		// = 200.
		g.DrawImage(title_img, (640-width)/2, 32);
		
		p.Y = height+64;
		
		// count counts only non-null lines, so text turns yellow from the sixth one on. With the
		// title text, slots 0 to 4 are white and slots 5 to 8, including both start prompts, are
		// yellow.
		foreach (string str in line)
		{
			if(str != null)
			{
				s = TextRenderer.MeasureText(str, bigFont);
				p.X = (640-s.Width)/2;
				if(count >= 5)
				{
					TextRenderer.DrawText(g, str, bigFont , p, Color.Yellow);
				}else
				{
					TextRenderer.DrawText(g, str, bigFont , p, Color.White);
				}
				
				count++;
			}
			
			p.Y+=28;
		}
		
		draw_footer(g);
	}
	
	private void draw_footer(Graphics g)
	{
		// The version string is right-aligned by starting it at 640 minus its measured width; the
		// url constant sits at the left edge on the same row.
		Size s = TextRenderer.MeasureText(Another.version, smlFont);
		int ls = 640 - s.Width;
		TextRenderer.DrawText(g, Another.version, smlFont , new Point(ls, 462), Color.Yellow);
		TextRenderer.DrawText(g, Another.url, smlFont , new Point(2, 462), Color.Yellow);
	}
	
	/// <summary>
	/// Item numbers 1 to 10 each have text; any other number leaves all rows null, so only the band
	/// and the continue prompt appear.
	/// </summary>
	public void collected(Graphics g, int itemno)
	{
		clear_lines();
		switch(itemno)
		{
			case 1:
				line[0] = "Access Keycard";
				line[1] = "Allows access to computer systems.";
				break;
			case 2:
				line[0] = "Modulus Armour!";
				line[1] = "You have found a prototype suit of armour!";
				line[2] = "This will help protect you from the enemy drones!";
				line[3] = "Press Z to fire!";
				break;
			case 3:
				line[0] = "Omni-Cog!";
				line[1] = "Advanced nano-tech capable of repairing";
				line[2] = "damaged devices such as teleporters!";
				break;
			case 4:
				line[0] = "The Scientists!";
				line[1] = "The scientist you rescue tells you that 3 more";
				line[2] = "teleported to this planet. If you can rescue them";
				line[3] = "all, they may be able to help stop this invasion!";
				break;
			case 5:
				line[0] = "Rockets";
				line[1] = "Rockets can be used to break boulders giving";
				line[2] = "access to more areas! Use sparingly as they";
				line[3] = "are limited in supply.";
				line[4] = "Press X to select.";
				break;
			case 6:
				line[0] = "Freeze Ray";
				line[1] = "This weapon can freeze water and lava giving";
				line[2] = "you access to more areas!";
				line[3] = "Press X to select.";
				break;
			case 7:
				line[0] = "Heat Gun";
				line[1] = "This weapon can generate extreme heat which can melt";
				line[2] = "super dense ice.";
				line[3] = "Press X to select.";
				break;
			case 8:
				line[0] = "Omni Blaster";
				line[1] = "The rescued scientists modify your suit weapons";
				line[2] = "and create the even more powerful Omni Blaster!";
				line[3] = "This has the abilities of all your weapons!";
				line[4] = "Use this and find the crashed satellites!";
				break;
			case 9:
				line[0] = "All Scientists Rescued!";
				line[1] = "You have rescued all the scientists! Head back";
				line[2] = "to your ship for further information.";
				break;
			case 10:
				line[0] = "All Satellites Recovered!";
				line[1] = "Head back to your ship to complete your mission!";
				break;
		}
		show(g);
	}
	
	/// <summary>
	/// Codes resolve in two passes. The first switch handles small codes whose meaning depends on
	/// the location, so code 1 is a barrier terminal in SPACE but a boulder in FOREST. The second
	/// handles codes 89 to 92 and 100, which read the same on every level. Codes outside both sets
	/// leave every row null.
	/// </summary>
	public void info(Graphics g, int info, Map.Location loc)
	{
		clear_lines();
		switch(loc)
		{
			case Map.Location.SPACE:
				if(info == 1) { line[0]="Barrier Controls"; line[1]="This Terminal requires an access card"; }
				if(info == 2)
				{
					line[0]="Tetranet Satellite Network"; 
					line[1]="When operational, these satellites link to form a planet "; 
					line[2]="wide barrier that will disrupt the drones and prevent";
					line[3]="the enemy from opening portals!"; 
				}
				if(info == 3) { line[0]="EXPLOSION!"; line[1]="An explosion rocks the station and damages";
					line[2] = "your ship! Find a way off this station now!";
				}
				if(info == 4) {
					line[0]="Broken Teleporter!";
					line[1]="This device could send you to the planet below";
					line[2]="but is currently broken!";
				}
				break;
				
			case Map.Location.FOREST:
				if(info == 1) { line[0]="A Boulder"; line[1]="Maybe a rocket will shatter this?"; }
				if(info == 2) { line[0]="Your Damaged Ship"; line[1]="You have found your ship! The crash has drained";
					line[2] = "its power and requires 10 yellow diamonds to repair";
					line[3] = "and restore its functions.";
				}
				if(info == 3) {
					line[0]="Crystal Barrier!";
					line[1]="A solid lump of crystal that is resistant to your weapons...";
				}
				if(info == 4) { line[0]="Ship Systems Restored!"; line[1]="With the yellow diamonds you have collected, your ship";
					line[2] = "is now fully functional. This includes the teleporter! ";
					line[3] = "";
					line[4] = "Find the all the scientists that escaped to this planet!";
				}
				if(info == 5) { line[0]="The Omni Blaster!"; line[1]="The rescued scientists modify your suit weapon and create";
					line[2] = "the Omni Blaster! Use this and find the four crashed satellites!";
				}
				if(info == 6) { line[0]="Find the Satellites"; line[1]="Find the 4 Tetranet Satellites that crashed into this planet! The rescued";
					line[2] = "scientists will be able to fix them for you to put into orbit and";
					line[3] = "stop this invasion!";
				}
				break;
				
			case Map.Location.LAKE:
				if(info == 1) {
					line[0]="Crystal Barrier!";
					line[1]="A solid lump of crystal that is resistant to your weapons...";
				}
				if(info == 2) { line[0]="Great Lake"; line[1]="Your suit does not work well in water, if only";
					line[2]="you could freeze it to walk across it...";
				}
				break;
				
			case Map.Location.MOUNTAIN:
				if(info == 1) {
					line[0]="Crystal Barrier!";
					line[1]="A solid lump of crystal that is resistant to your weapons...";
				}
				if(info == 2) {
					line[0]="Lava!";
					line[1]="This is too hot for your suit. Maybe";
					line[2]="you can find a way cool it down?";
				}
				break;
				
			case Map.Location.ICE:
				if(info == 1) {
					line[0]="Super Dense Ice";
					line[1]="Extreme heat may melt it?";
				}
				break;
				
			case Map.Location.DESERT:
				if(info == 1) {
					line[0]="Crystal Barrier!";
					line[1]="A solid lump of crystal that is resistant to your weapons...";
				}
				if(info == 2) { 
					line[0]="Earthquake!";
					line[1]="The ground shakes! The shifting rocks may have";
					line[2]="opened some new paths!";
				}
				break;
		}
		
		switch(info)
		{
			case 89:
				line[0]="Find your ship!"; line[1]="You have teleported down to a strange planet! Find your";
				line[2]="ship and find out what is going on!";
				break;
			case 90:
				line[0]="You need to repair ship"; line[1]="Before you can get this scientist to safety,";
				line[2]="you must first find and repair your ship.";
				line[3]="Do this by collecting 10 yellow diamonds.";
				break;
			case 91:
				line[0]="Task Update";
				line[1]="You now have 10 yellow diamonds which you can";
				line[2]="use to fix your ship. Return to your ship for";
				line[3]="further information.";
				break;

			case 92:
				line[0]="Tetranet Satellite";
				line[1]="Part of the orbital barrier that was on the space station.";
				line[2]="Looks like it was damaged in the impact?";
				break;
				
			case 100:
				line[0]="Mission Failed!";
				line[1]="Bad luck, you did not complete your mission this time.";
				line[2]="Maybe try again?";
				break;
		}
		
		show(g);
		
	}
	
	void show(Graphics g)
	{
		int ypos = 170;
		
		// Fills a full-width band from y 170 to 310 with the translucent background before any
		// text is drawn.
		using(SolidBrush b = new SolidBrush(bg)) g.FillRectangle(b, 0, ypos, 640, 140);
		
		Size s;
		Point p = new Point();
		p.Y = ypos;
		// The 14 point font is created and disposed on each call.
		using (var m = new System.Drawing.Font("Arial",14))
		{
			int count = 0;
			foreach (string str in line)
			{
				if(str != null)
				{
					s = TextRenderer.MeasureText(str, m);
					p.X = (640-s.Width)/2;
					// The first non-null row is the heading: cyan, with 8 extra pixels below it. A
					// heading at 170 puts the next row at 198, then 218.
					if(count == 0)
					{
						TextRenderer.DrawText(g, str, m, p, Color.Cyan);
						p.Y+=8;
						count=1;
					}else
					{
						TextRenderer.DrawText(g, str, m, p, Color.White);
					}
					p.Y+=20;
				}
			}
			{
				string str = "Press Space to continue...";
				s = TextRenderer.MeasureText(str, m);
				p.X = (640-s.Width)/2;
				// The prompt ignores where the rows ended and is always placed at 170 + 140 - 24 =
				// 286.
				p.Y = ypos+140-24;
				TextRenderer.DrawText(g, str, m, p, Color.Lime);
			}
		}
	}
}
