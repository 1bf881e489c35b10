/// <summary>
/// A projectile that flies in a straight line and stops on the first solid tile or after 80 steps.
/// The five sprites are loaded once and shared by all shots. add launches a shot, update moves it
/// and reports a hit, and draw renders it shifted by the view offset.
/// </summary>
class Shot
{
    private static System.Drawing.Image[]  	sprite = new System.Drawing.Image[8];
    private static bool 					gfxloaded = false;

	private static System.Drawing.Rectangle dest = new System.Drawing.Rectangle(0, 0, 8, 8);

	public  int 			type, x, y, owner, xdir, ydir, hitx, hity;
	public 	bool 			active;
	private int 			dist;

	public Shot()
	{
	    // load graphics once, that they are shared by units
	    if (gfxloaded == false)
	    { 
	    	string[] gif_path = { "gfx/player/shot.gif", "gfx/player/rocket.gif", "gfx/player/freeze.gif", "gfx/player/heat.gif", "gfx/player/omni.gif" };
	        try 
	        {
    			int count = 0;
    			foreach(string file in gif_path)
    			{ 
            		System.Console.WriteLine("Loading Shot - " + file); 
            		sprite[count] = new System.Drawing.Bitmap(file);
        			count++;
        		}
	        }
	        catch (System.Exception e)
	        {
	            System.Console.WriteLine("Problem loading the shot sprite...");
	            System.Console.WriteLine(e);
	        }
	        gfxloaded = true;
	    }
	}

    public void clear()
    {
        owner = -1;
        x = 0; y = 0;
        xdir = 0; ydir = 0;
        active = false;
        dist = 0;
    }
    
    /// <summary>
    /// Moves 4 pixels along xdir and ydir, then scans the 32 by 32 solid grid row by row. It
    /// returns the index of the first solid tile that strictly contains the point, so x 100, y 70
    /// gives 2*32+3 = 67, or -1 if there is none.
    /// </summary>
    public int update(ref byte[] solid)
    {
        if (active == false)
            return -1;
        x += xdir*4;
        y += ydir*4;
        dist++;
        int i = 0;
        for (int dy=0;dy<32;dy++)
        {
            for (int dx=0;dx<32;dx++)
            {
                if (solid[i] > 0)
                {
                    int i_x = dx*32;
                    int i_y = dy*32;
                    if ((x>i_x && x<i_x+32) && (y>i_y && y<i_y+32))
                    {
                        active = false;
                        hitx = dx;
                        hity = dy;
                        return i;
                    }
                }
                i++;
            }
        }
        
        // 80 steps of 4 pixels give a range of 320 pixels.
        if (dist >= 80)
            active = false;
        return -1;
    }
    
    public void draw(System.Drawing.Graphics g, int offsetx, int offsety) 
    { 
        if (active == true)
        {
    	    dest.X = x-offsetx; dest.Y = y-offsety;
		    g.DrawImage(sprite[type], dest);
		}
    }
    
	public void add(int ix,int iy,int xd,int yd,int ow,int t)
	{
	    // Adding 12 centres the 8-pixel shot in the 32-pixel tile it leaves from.
	    x = ix+12; y = iy+12;
	    xdir = xd; ydir = yd;
	    dist = 0;
	    type = t;
	    owner = ow;
	    active = true;
	}
}
