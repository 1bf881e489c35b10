using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;

/// <summary>
/// Holds the story scenes. Each scene has a set_ method that resets its state and a draw method
/// that is called once per frame, drawing and then advancing the animation.
/// </summary>
class Intro
{

	// tracks the 'frame' we're on
	int frame;

	// you will find it easier to use this instead of GraphicsUnit.Pixel in all the functions that require it
	const GraphicsUnit units = GraphicsUnit.Pixel;
	
	// font used by every call to DrawText()
	Font smlFont = new Font("Arial", 14);
	
	// graphics
	static Image[] sprite = new Image[10];
	
	// a number random number generator
	Random r = new Random();
	
	// we only want to load the sprites once so track it using a bool
	static bool gfxloaded = false;

	// holds the text to display
	string[] txt = new string[10];
	
	// these are like 'x' and 'y' coords that get used by DrawText(), resetting the point to (0,0) at the top of the
	// drawing function effectively allows us to draw the text starting from the top left
	Point tp = new Point(0, 0);
	Point station_pt = new Point(0, 0);

	// holds the x and y positions of the stars
	static Point[] stars = new Point[40];

	// holds the location of the continue message
	Point con_pt = new Point(0,0);

	// this rectangle selects the part of the ship sprite to draw
	static Rectangle ship_src = new Rectangle(0, 32, 128, 32);

	// this rectangle defines an area on screen to draw the image to
	static Rectangle ship_dst = new Rectangle(0, 0, 128, 32);
	
	// creates an explosion
	Explosion station_exp = new Explosion();

	// scene finished
	bool done;

	Color sky = Color.FromArgb(255, 0, 128, 255);
	
	// scrolling offset of the ground
	int ofx;
	
	SoundPlayer sfx_explosion = new SoundPlayer("snd/explosion.wav");
	SoundPlayer sfx_beep = new SoundPlayer("snd/beep.wav");
	
	/// <summary>
	/// Orbit angles in degrees for the four satellites, spaced a quarter turn apart.
	/// set_complete_part2 puts them back to these values.
	/// </summary>
	int[] angle = new int[] { 0, 90, 180, 270 };
	
	/// <summary>
	/// Toggles between 0 and 1 on every frame, so the orbit and the ring only advance on every
	/// second frame.
	/// </summary>
	int alt;

	Pen limePen = new Pen(Color.Lime, 1);

	/// <summary>
	/// Screen positions of the four satellites, kept so the lines joining them can be drawn once
	/// all four are placed.
	/// </summary>
	Point[] pts = new Point[4];

	/// <summary>
	/// Diameter of the pulsing ring around each satellite. It grows from 20 and wraps back to 20 on
	/// reaching 100.
	/// </summary>
	int ring;
	
	// class constructor
	public Intro()
	{
		// load sprites
		if (gfxloaded == false)
		{
			// array of sprite file names
			string[] fname =
			{
				// 0 - ship
				"gfx/forest/ship.gif",
				"gfx/station/fire.gif",
				"gfx/collect/satellite.gif",
				"gfx/intro/tree.gif",
				"gfx/intro/grass.gif",
				"gfx/intro/station4.gif",
				"gfx/intro/star.png",
				"gfx/intro/cloud.gif",
				"gfx/intro/planet.gif"
			};

			// load
			try
			{
				// The index stays in step with the name list, so an empty name leaves its sprite
				// slot null and the later files keep their index numbers.
				int n = 0;
				foreach (string f in fname)
				{
					if (f != "")
					{
						Console.WriteLine("Loading Intro {0} - {1}", n, f);
						sprite[n] = new Bitmap(f);
					}
					n++;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Problem loading the Intro sprites...");
				Console.WriteLine(e);
			}
			// Set even when loading fails, so a failed load is not retried. Any sprite that was
			// not loaded stays null.
			gfxloaded = true;
		}

		// generate star positions
		for (int n = 0; n < stars.Length; n++)
		{
			// Each new Intro picks new star positions across the 640x480 screen, even though the
			// stars array is static and shared.
			int x = r.Next(640);
			int y = r.Next(480);
			stars[n] = new Point(x, y);
		}

		// set continue message position
		con_pt.X = 400;
		// 22 pixels up from the bottom edge, which leaves room for one line of the 14pt font.
		con_pt.Y = 480 - 22;

	}

	public void set_space_part1()
	{
		ship_dst.X = 256;
		ship_dst.Y = 224;
		// Row 0 of the ship sheet is used while the ship is intact. set_crash_part1 switches to
		// row 32.
		ship_src.Y = 0;
		
		frame = 0;
		
		txt[0] = "While travelling through space, you pick up";
		txt[1] = "a distress signal from a research station!";
		txt[2] = "You change course to investigate!";
		txt[3] = null;
	}	

	public void space_part1(Graphics g)
	{
		// draw stars
		for (int n = 0; n < stars.Length; n++)
		{
			// Odd stars move 2px and even stars move 1px, which gives a two-layer parallax.
			if ((n & 1) == 1)
			{
				stars[n].X -= 2;
			} else {
				stars[n].X -= 1;
			}
			// Wrapping to 642 places the star just past the right edge, so it drifts back in
			// rather than appearing on screen.
			if (stars[n].X < 0)
				stars[n].X =  640+2;
			
			g.DrawImage(sprite[6], stars[n]);
		}
		g.DrawImage(sprite[0], ship_dst, ship_src, units);

		// draw messages
		tp.Y = 4;
		foreach (string s in txt)
		{
			if (s != null)
			{
				tp.X = 4;
				TextRenderer.DrawText(g, s, smlFont, tp, Color.Yellow);
			}
			tp.Y += 20;
		}

		// After 100 frames the prompt appears and the counter stops, so the value never grows past
		// 100.
		if (frame >= 100)
		{
			TextRenderer.DrawText(g, "Press Space to Continue", smlFont, con_pt, Color.Lime);
		} else {
			frame++;
		}
	}

	public void set_space_part2()
	{
		// The ship starts one sprite width (128) off the left edge and glides in until it reaches
		// 384.
		ship_dst.X = -128;
		ship_dst.Y = 224;
		done = false;

		txt[0] = "Approaching the research station, you notice";
		txt[1] = "damage to the exterior. You pull up along side";
		txt[2] = "the station and teleport over to find out more...";
	}

	public void space_part2(Graphics g)
	{
		// stars
		foreach (Point s in stars)
		{
			g.DrawImage(sprite[6], s);
		}

		g.DrawImage(sprite[0], ship_dst, ship_src, units);
		// The station is drawn 128px above the ship's row, so its height matches the ship's Y.
		g.DrawImage(sprite[5], 352, ship_dst.Y-128);

		// draw messages
		tp.Y = 4;
		foreach (string s in txt)
		{
			if (s != null)
			{
				tp.X = 4;
				TextRenderer.DrawText(g, s, smlFont, tp, Color.Yellow);
			}
			tp.Y += 20;
		}

		if (done == true)
		{
			TextRenderer.DrawText(g, "Press Space to Continue", smlFont, con_pt, Color.Lime);
		} else {
			for (int n = 0; n < stars.Length; n++)
			{
				stars[n].X -= 1;
				if (stars[n].X < 0)
					stars[n].X =  640+2;
			}
			if (ship_dst.X < 384)
			{
				ship_dst.X += 2;
			} else {				
				done = true;
			}
		}
	}
	
	public void set_crash_part1()
	{
		frame = 0;
		
		// ship
		ship_dst.X = 256;
		ship_dst.Y = 224;
		ship_src.Y = 32;
		
		// station
		station_pt.X = 64;
		station_pt.Y = 64;
		
		// add an explosion
		for (int n = 0; n < 20; n++)
		{
			int x = station_pt.X + r.Next(240);
			int y = station_pt.Y + r.Next(112);
			// Only the first blast goes through add(); the other 19 are added silently so that
			// only one sound is triggered.
			if (n == 0)
			{	
				station_exp.add(x, y);
			} else {
				station_exp.add_silent(x, y, true);
			}
		}
		done = false;
		
		ofx = 0;
		
		txt[0] = "The station explodes!!";
		txt[1] = "You manage to teleport away just in time! Your ship gets";
		txt[2] = "caught in the blast and is sent hurtling towards the planet!";
	}

	public void crash_part1(Graphics g)
	{
		// stars
		foreach (Point s in stars)
		{
			g.DrawImage(sprite[6], s);
		}

		g.DrawImage(sprite[0], ship_dst, ship_src, units);
		for (int n = 0; n < 3; n++)
		{
			g.DrawImage(sprite[1], ship_dst.X + (n*32), ship_dst.Y);
		}

		g.DrawImage(sprite[5], station_pt);

		// show explosion
		station_exp.draw(g, 0, 0);

		// draw messages
		tp.Y = 4;
		foreach (string s in txt)
		{
			if (s != null)
			{
				tp.X = 4;
				TextRenderer.DrawText(g, s, smlFont, tp, Color.Yellow);
			}
			tp.Y += 20;
		}

		if (done == true)
		{
			TextRenderer.DrawText(g, "Press Space to Continue", smlFont, con_pt, Color.Lime);
		} else {
			// The frame updates stop once done is set, so the explosion freezes along with
			// everything else.
			station_exp.update(-1);
			
			for (int n = 0; n < stars.Length; n++)
			{
				stars[n].X -= 1;
				stars[n].Y -= 1;
				if (stars[n].X < 0)
					stars[n].X =  640+2;
				if (stars[n].Y < 0)
					stars[n].Y =  482;
			}
			// The station and stars drift up and left while the ship moves down and right, which
			// makes the ship appear to fall away from them.
			station_pt.X -= 1;
			station_pt.Y -= 1;
			
			// ship flies off
			ship_dst.X += 1;
			ship_dst.Y += 1;
			// The scene ends once the ship's top edge passes the bottom of the 480px screen.
			if (ship_dst.Y > 480)
				done = true;
				
			// add an explosion
			int x = station_pt.X + r.Next(240);
			int y = station_pt.Y + r.Next(112);
			station_exp.add_silent(x, y, false);
		}
	}
	
	public void set_crash_part2()
	{
		ship_dst.X = 256;
		ship_dst.Y = -32;
		
		station_pt.X = 32;
		station_pt.Y = 32;
		
		done = false;
		ofx = 0;

		txt[0] = "Your ship and the wreckage from the research station";
		txt[1] = "plummet to the ground! Luckily your ship is well built";
		txt[2] = "and should not be too damaged...";
		
		// clouds
		for (int n = 0; n < 20; n++)
		{
			// The first 20 star slots are reused as cloud positions, spread across two screen
			// widths (0 to 1279) and from 64px above the top.
			stars[n].X = r.Next(640*2);
			stars[n].Y = r.Next(224) - 64;
		}
	}
	
	public void crash_part2(Graphics g)
	{
		// clear bg
		using(SolidBrush b = new SolidBrush(sky)) g.FillRectangle(b, 0, 0, 640, 480);
		
		// wreckage
		g.DrawImage(sprite[2], 150, ship_dst.Y);
		g.DrawImage(sprite[2], 450, ship_dst.Y);
		
		// fire
		g.DrawImage(sprite[1], 150, ship_dst.Y);
		g.DrawImage(sprite[1], 450, ship_dst.Y);
		
		// clouds
		for (int n = 0; n < 20; n++)
		{
			g.DrawImage(sprite[7], stars[n].X, stars[n].Y);
		}
		
		// grass and trees
		for (int n = 0; n < 21; n++)
		{
			// 21 tiles of 32px cover 672px, so the 0 to 30px scroll in ofx never leaves a gap at
			// the right edge.
			g.DrawImage(sprite[3], (n*32)-ofx, 416);
			g.DrawImage(sprite[4], (n*32)-ofx, 448);
		}
		
		// draw the ship under other bits
		g.DrawImage(sprite[0], ship_dst, ship_src, units);
		
		// ship flames
		for (int n = 0; n < 4; n++)
		{
			g.DrawImage(sprite[1], ship_dst.X + (n*32), ship_dst.Y);
		}
		
		// shadow
		tp.Y = 6;
		tp.X = 6;
		foreach (string s in txt)
		{
			if (s != null)
			{
				TextRenderer.DrawText(g, s, smlFont, tp, Color.Black);
			}
			tp.Y += 20;
		}
		
		// draw messages
		tp.Y = 4;
		tp.X = 4;
		foreach (string s in txt)
		{
			if (s != null)
			{
				TextRenderer.DrawText(g, s, smlFont, tp, Color.Yellow);
			}
			tp.Y += 20;
		}
		
		if (done == true)
		{
			TextRenderer.DrawText(g, "Press Space to Continue", smlFont, con_pt, Color.Lime);
		} else {
			// move clouds...
			for (int n = 0; n < 20; n++)
			{
				stars[n].X -= 1;
				
				// A cloud is recycled only once it is fully off the left edge (128px wide).
				// Recycled clouds land between 0 and 223, never above the top like the first
				// spread.
				if (stars[n].X <= -128)
				{
					stars[n].X = 640+1;
					stars[n].Y = r.Next(224);
				}
			}
			
			ofx += 2;
			// The equality test only works because ofx starts at 0 and steps by 2, so it reaches
			// exactly 32. Any step that does not divide 32 would never wrap.
			if (ofx == 32)
				ofx = 0;
			
			// ship goes down to meet planet!
			ship_dst.Y += 2;
			// The ship lands on the tree row at 416. The sound plays once, because done stops this
			// branch from running again.
			if (ship_dst.Y >= 416)
			{
				sfx_explosion.Play();
				done = true;
			}
		}
	}

	public void set_complete_part1()
	{
		ship_dst.X = 0;
		ship_dst.Y = 224;
		ship_src.Y = 0;

		txt[0] = "The rescued scientist were able to repair the recovered";
		txt[1] = "satellites and with your ship now working, you are able to put";
		txt[2] = "them in orbit of the planet!";

		done = false;
	}

	public void complete_part1(Graphics g)
	{
		// stars
		foreach (Point s in stars)
		{
			g.DrawImage(sprite[6], s);
		}
		
		// put satellites
		if (ship_dst.X > 100) g.DrawImage(sprite[2], 100, ship_dst.Y);
		if (ship_dst.X > 200) g.DrawImage(sprite[2], 200, ship_dst.Y);
		if (ship_dst.X > 300) g.DrawImage(sprite[2], 300, ship_dst.Y);
		if (ship_dst.X > 400) g.DrawImage(sprite[2], 400, ship_dst.Y);
		
		// ship
		g.DrawImage(sprite[0], ship_dst, ship_src, units);
		
		// beep for first four satellites
		if (ship_dst.X == 100) sfx_beep.Play();
		if (ship_dst.X == 200) sfx_beep.Play();
		if (ship_dst.X == 300) sfx_beep.Play();
		if (ship_dst.X == 400) sfx_beep.Play();

		// draw messages
		tp.Y = 4;
		foreach (string s in txt)
		{
			if (s != null)
			{
				tp.X = 4;
				TextRenderer.DrawText(g, s, smlFont, tp, Color.White);
			}
			tp.Y += 20;
		}

		if (done == true)
		{
			TextRenderer.DrawText(g, "Press Space to Continue", smlFont, con_pt, Color.Lime);
		} else {
			// move stars...
			for (int n = 0; n < stars.Length; n++)
			{
				stars[n].X -= 1;
				if (stars[n].X < 0)
					stars[n].X =  640+2;
			}
			
			ship_dst.X += 2;
			if(ship_dst.X >= 640)
				done = true;
		}
	}

	public void set_complete_part2()
	{
		ship_src.Y = 0;

		txt[0] = "With the satellites in orbit and broadcasting, the enemy drones";
		txt[1] = "stop functioning and the enemy is not able to portal in more!";
		txt[2] = "";
		txt[3] = "Well Done!";
		
		angle[0] = 0;
		angle[1] = 90;
		angle[2] = 180;
		angle[3] = 270;
		alt = 0;
		ring = 20;
	}

	public void complete_part2(Graphics g)
	{
		// stars
		foreach (Point s in stars)
		{
			g.DrawImage(sprite[6], s);
		}
		
		// planet
		g.DrawImage(sprite[8], 220, 140);
		
		// put some satellites
		double a, mx, my;
		for (int n = 0; n < 4; n++)
		{
			// position on the orbit
			a = (Math.PI * angle[n]) / 180;
			// This rotates the vector (130,130) by the angle, so the radius is about 184 around
			// the centre (320,240). At angle 0 this gives (450,370).
			mx = 320 + ( Math.Cos(a) * 130 - Math.Sin(a) * 130);
			my = 240 + ( Math.Sin(a) * 130 + Math.Cos(a) * 130);

			// The 16px offset centres the satellite sprite, which is assumed to be 32x32, on its
			// orbit point.
			g.DrawImage(sprite[2], (int) mx-16, (int) my-16);
			g.DrawEllipse(limePen, (int)mx-(ring/2), (int)my-(ring/2), ring, ring);
			
			// increment angle
			if (alt == 1)
			{
				angle[n]++;
				if (angle[n] >= 360)
					angle[n] = 0;
			}

			// link
			pts[n].X = (int) mx;
			pts[n].Y = (int) my;
		}

		g.DrawLine(limePen, pts[0], pts[1]);
		g.DrawLine(limePen, pts[1], pts[2]);
		g.DrawLine(limePen, pts[2], pts[3]);
		g.DrawLine(limePen, pts[3], pts[0]);
		
		// update ring size
		if (alt == 1)
		{
			ring += 2;
			if (ring >= 100)
				ring = 20;
		}
		
		alt = 1-alt;
		
		// draw messages
		tp.Y = 4;
		foreach (string s in txt)
		{
			if (s != null)
			{
				tp.X = 4;
				TextRenderer.DrawText(g, s, smlFont, tp, Color.White);
			}
			tp.Y += 20;
		}

		// This scene has no done flag, so the prompt is shown from the first frame.
		TextRenderer.DrawText(g, "Press Space to Continue", smlFont, con_pt, Color.Lime);
	}
}
