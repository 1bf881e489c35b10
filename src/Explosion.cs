/*
 * Animates a pool of 20 explosion bursts, each drawn as eight copies of one sprite moving outward
 * from a centre. add and add_silent claim the first free slot, update grows each active burst
 * until it ends, and draw renders it against a scroll offset. The sprite and sound are static and
 * loaded by the first instance only.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;

class Explosion
{
	private static Image explosion_img = null;
	private static SoundPlayer sfx_explosion;
	
	struct ExpXY
	{
		public bool active;
		public int x;
		public int y;
		public int dist;
	}
	
	ExpXY[] explo = new ExpXY[20];
	
	Random r = new Random();
	
	/// <summary>
	/// Set after the first load attempt, even if the image failed, so later instances never reload.
	/// </summary>
	static bool gfxloaded = false;
	
	public Explosion()
	{
		if(gfxloaded == false)
		{
			try
			{
				explosion_img = new System.Drawing.Bitmap(@"gfx/common/explosion.png");
			}
			catch (Exception e)
			{
				Console.WriteLine("Problem loading the explosion sprite");
				Console.WriteLine(e);
			}
			
			sfx_explosion = new SoundPlayer(@"snd/explosion.wav");
			
			gfxloaded = true;
		}
		for(int q = 0;q<explo.Length;q++)
		{
			explo[q] = new ExpXY();
		}
	}
	
	public void reset()
	{
		for(int q = 0;q<explo.Length;q++)
		{
			explo[q].active = false;
		}
	}
	
	/// <summary>
	/// When all 20 slots are active, the call does nothing and no sound plays.
	/// </summary>
	public void add(int x, int y)
	{
		for(int q = 0;q<explo.Length;q++)
		{
			if(explo[q].active == false)
			{
				explo[q].active = true;
				explo[q].x = x;
				explo[q].y = y;
				explo[q].dist = 0;
				
				sfx_explosion.Play();
				
				break;
			}
		}
	}
	
	public void add_silent(int x, int y, bool rand)
	{
		for(int q = 0;q<explo.Length;q++)
		{
			if(explo[q].active == false)
			{
				explo[q].active = true;
				explo[q].x = x;
				explo[q].y = y;
				explo[q].dist = 0;
				if(rand)
				{
					// A random start of 0 to 15 shortens the burst, so several silent bursts at
					// one spot fall out of step.
					explo[q].dist = r.Next(16);
				}
				
				break;
			}
		}
	}
	
	public void draw(Graphics g, int offsetx, int offsety)
	{
		foreach(ExpXY p in explo)
		{
			if(p.active)
			{
				int posx = (p.x-offsetx);
				int posy = (p.y-offsety);
				g.DrawImage(explosion_img, posx, posy+p.dist);
				g.DrawImage(explosion_img, posx, posy-p.dist);
				g.DrawImage(explosion_img, posx+p.dist, posy);
				g.DrawImage(explosion_img, posx-p.dist, posy);
				
				// Diagonal copies use three quarters of dist on each axis, so at dist 8 they sit
				// at (6, 6), about 8.5 pixels out, close to the 8 of the straight copies.
				int m = p.dist*3/4;
				g.DrawImage(explosion_img, posx+m, posy+m);
				g.DrawImage(explosion_img, posx-m, posy-m);
				g.DrawImage(explosion_img, posx+m, posy-m);
				g.DrawImage(explosion_img, posx-m, posy+m);
			}
		}
	}
	
	/// <summary>
	/// Also shifts the centre by mov on both x and y each call, so the burst drifts diagonally.
	/// </summary>
	public void update(int mov)
	{
		for(int q = 0;q<explo.Length;q++)
		{
			if(explo[q].active)
			{
				explo[q].dist += 1;
				explo[q].x += mov;
				explo[q].y += mov;
				if(explo[q].dist >= 16)
				{
					explo[q].active = false;
				}
			}
		}
	}
	
	public void update()
	{
		for(int q = 0;q<explo.Length;q++)
		{
			if(explo[q].active)
			{
				explo[q].dist += 1;
				
				if(explo[q].dist >= 16)
				{
					explo[q].active = false;
				}
			}
		}
	}
}
