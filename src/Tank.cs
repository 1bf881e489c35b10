/// <summary>
/// An enemy (tank, crab or turret) that appears through a portal animation and then wanders the 32
/// by 32 tile map one tile at a time, where a 0 in the byte map means an open tile. set places and
/// arms it, and update runs the state machine held in movedir: PORTAL, NONE, a direction, or STUN.
/// stun interrupts that state, and draw renders the enemy only when it is on screen and its tile is
/// visible. hit and collide serve the contact tests for shots and the player.
/// </summary>
class Tank
{
    private const System.Drawing.GraphicsUnit 	units = System.Drawing.GraphicsUnit.Pixel;
    private const int 			SPEED = 1;
    private static System.Drawing.Image[] 		sprite = new System.Drawing.Image[17];
    private static bool 						gfxloaded=false;
    private static System.Drawing.Rectangle 	dest = new System.Drawing.Rectangle(0, 0, 32, 32);
    private static System.Drawing.Rectangle 	src  = new System.Drawing.Rectangle(0, 0, 32, 32);
    System.Drawing.Rectangle 	tank_rect = new System.Drawing.Rectangle(0, 0, 32, 32);
    System.Drawing.Rectangle 	play_rect = new System.Drawing.Rectangle(0, 0, 32, 32);
    System.Drawing.Font 		smlFont   = new System.Drawing.Font("Arial", 8);
	System.Random r = new System.Random();
	/// <summary>
	/// Shared by every Tank, so each shuffle starts from the previous one.
	/// </summary>
	private static int[] order = new int[] { 0, 1, 2, 3};
	
	public enum enemy    { TANK, CRAB, TURRET };
	public enum direction { NONE, STUN, PORTAL, UP, DOWN, LEFT, RIGHT };
	
	public bool active;
	public int x=6, y=6, ox, oy;
	private int spr;
	public int xdir, ydir;
	public bool visible, onscreen;
	private int fc, frame;
	public int firedelay=30;
	public enemy type;
	public direction movedir;
	private direction prevdir;
	/// <summary>
	/// Counts portal cycles or stun periods of 30 calls, depending on movedir.
	/// </summary>
	private int delay=10;

	public Tank()
	{
	    // load graphics once, that they are shared by units
	    if (gfxloaded == false)
	    { 
	    	string[] gif_path = { 
	    						"gfx/common/portal_0.gif", 
	    						"gfx/common/portal_1.gif",  
	    						"gfx/common/portal_2.gif", 
	    						"gfx/common/portal_3.gif", 
	    						"gfx/common/stun-tank1.gif", 
	    						"gfx/common/stun-tank2.gif", 
	    						"gfx/common/stun-tank3.gif",
	    						"gfx/common/stun-tank4.gif", 
	    						"gfx/common/tank1.gif", 
	    						"gfx/common/tank2.gif", 
	    						"gfx/common/tank3.gif",
	    						"gfx/common/tank4.gif", 
	    						"gfx/common/crab1.gif", 
	    						"gfx/common/crab2.gif", 
	    						"gfx/common/crab3.gif",
	    						"gfx/common/crab4.gif", 
	    						"gfx/common/turret.gif"
	    						};
	        	
	        try 
	        {
    			int count = 0;
    			foreach(string file in gif_path)
    			{ 
            		System.Console.WriteLine("Loading Tank - " + file); 
            		sprite[count] = new System.Drawing.Bitmap(file);
        			count++;
        		}
	        }
	        catch (System.Exception e)
	        {
	            System.Console.WriteLine("Problem loading the Tank sprite...");
	            System.Console.WriteLine(e);
	        }
	        gfxloaded = true;
	    }
	}

    /// <summary>
    /// A new enemy shows 3 portal cycles of 4 frames at 8 calls each, 96 calls in all, before it
    /// moves; firedelay starts anywhere from 0 to 149.
    /// </summary>
    public void set(int sx, int sy, enemy se)
    {
        active = true;
        ox=0; oy=0; fc=0;
        x = sx;
        y = sy;
        spr=0;
        type=se;
        delay=3;
        firedelay=r.Next(150);
        xdir=0; ydir=0;
        movedir=direction.PORTAL;
    }
    
    /// <summary>
    /// A stun lasts 10 periods of 30 calls, 300 calls in all, and firedelay is set to match. A
    /// second stun while stunned changes nothing, and prevdir lets update restore the earlier
    /// state, even PORTAL.
    /// </summary>
    public void stun()
    {
        if (movedir != direction.STUN)
        {
        	delay = 10;
        	firedelay = 30*delay;
        	prevdir = movedir;
        	movedir = direction.STUN;
        }
    }    

    /// <summary>
    /// Makes ten random pair swaps in the shared order; a and b may be equal, which leaves it
    /// unchanged.
    /// </summary>
    private void jumble()
    { 
        for (int i=0;i<10;i++) 
        { 
        	int a,b,t; 
        	a = r.Next(4); 
        	b = r.Next(4); 
        	t = order[a]; order[a]=order[b]; order[b]=t; 
        } 
    }

	/// <summary>
	/// Point test in pixels with the edges excluded, using the grid position plus the step offset.
	/// </summary>
	public bool hit(int hx,int hy)
	{
	    int cx = x*32+ox;
	    int cy = y*32+oy;
	    if ((hx>cx && hx<cx+32) && (hy>cy && hy<cy+32))
	        return true;
	    return false;
	}

	/// <summary>
	/// Overlap test between the enemy's 32-pixel square and a square of the same size at px, py.
	/// </summary>
	public bool collide(int px,int py)
	{
	    int cx = x*32+ox;
	    int cy = y*32+oy;
	    tank_rect.X = cx; tank_rect.Y = cy;
	    play_rect.X = px; play_rect.Y = py;
	    
	    if (tank_rect.IntersectsWith(play_rect) == true)
	        return true;
	    return false;
	}

    public void update(ref byte[] map)
    {
    	if (active == false)
    		return;
        // A turret stays in place once its portal animation has finished; a stun still counts down.
        if (movedir != direction.PORTAL && movedir != direction.STUN && type == enemy.TURRET)
            return;
        // With no step under way, the four neighbours are tried in shuffled order and the first
        // open one inside the 0-31 grid is taken; if all are closed, the enemy stays put and tries
        // again on the next call.
        if (movedir == direction.NONE) 
	    {
	        xdir=0; ydir=0;
			jumble();
	        int i=0;
	        foreach (int o in order)
	        {	
	        	switch(o) 
	        	{ 
	        	case 0 : // up 
	        	    if (y-1 >= 0) 
	        	    {
	        	        // The map is row-major with 32 tiles per row, so x 5, y 4 looks up at
	        	        // index 32*3+5 = 101.
	        	        i = 32*(y-1)+x;
	        	        if (i >= 0 && i < map.Length && map[i] == 0)
		        	    {
		            		movedir=direction.UP;    ydir=-1;
		        	    }
		        	}
		        	break;
				case 1 : // right
				    if (x+1 <= 31)
				    {
	        	        i = 32*y+x+1;
	        	        if (i >= 0 && i < map.Length && map[i] == 0)
		        	    {
				    		movedir=direction.RIGHT; xdir=1;
					    }
					}
				    break;
				case 2 : // down
				    if (y+1 <= 31)
				    {
	        	        i = 32*(y+1)+x;
	        	        if (i >= 0 && i < map.Length && map[i] == 0)
		        	    {
				    		movedir=direction.DOWN;  ydir=1;
					    }
					}
				    break;
				case 3 :	// left
				    if (x-1 >= 0)
				    {
	        	        i = 32*y+x-1;
	        	        if (i >= 0 && i < map.Length && map[i] == 0)
		        	    {
				    		movedir=direction.LEFT;  xdir=-1;
					    }
					}
				    break;
				} 
	        	if (movedir != direction.NONE) 
	        	    return;
	        }
	    }
	    else 
	    {
	    switch (movedir) 
	    { 
	    	// Each 30 calls use up one stun period, and when none are left the saved state
	    	// returns.
	    	case direction.STUN :
	            fc++;
            	if (fc==30) 
            	{ 
            		fc=0; delay--; 
            		if (delay==0) 
            		{ 
            		    movedir=prevdir; 
            		} 
			    }
	    		break;
	    	// frame advances every 8 calls and wraps after 4, and each wrap uses up one portal
	    	// cycle.
	    	case direction.PORTAL :
                fc++;
	            if (fc==8) 
	            { 
	            	fc=0; frame++; 
	                if (frame==4) 
	                { 
	                	frame=0; delay--; 
		                if (delay<=0) 
		                { 
		                	movedir=direction.NONE; 
	                	} 
	                } 
	            }
	    		break;
	        // At SPEED 1 a tile takes 32 calls. On arrival the enemy checks the next tile ahead:
	        // it keeps going if that tile is open, and otherwise stops so the next call picks a
	        // new direction. The other three cases follow the same pattern.
	        case direction.UP :
	            oy-=SPEED;
	            if (oy==-32) 
	            { 
	            	oy = 0; y--; 
				    // basic collision with walls
				    if (y-1 < 0)
				    {
				        y = 0;
				        movedir=direction.NONE;
		        	}
		        	else if (map[32*(y-1)+x] != 0)
		        	{
		        	    movedir=direction.NONE;
		        	}
	            }
	            // spr values 0-3 mean up, right, down and left, in the same order as each enemy's
	            // four graphics.
	            spr=0;
	            break;
	        case direction.RIGHT :
	            ox+=SPEED;
	            if (ox==32) 
	            { 
	            	ox = 0; x++;
					// basic collision with walls
				    if (x+1 > 31)
				    {
				        x = 31;
				        movedir=direction.NONE;
		        	}
		        	else if (map[32*y+x+1] != 0)
		        	{
		        	    movedir=direction.NONE;
		 	        }
               }
               spr=1;
               break;
            case direction.DOWN :
	            oy+=SPEED;
	            if (oy==32) 
	            { 
	            	oy = 0; y++;
					// basic collision with walls
				    if (y+1 > 31)
				    {
				        y = 31;
				        movedir=direction.NONE;
		        	}
		        	else if (map[32*(y+1)+x] != 0)
		        	{
		        	    movedir=direction.NONE;
		        	}
		        }
		        spr=2;
		        break;
	        case direction.LEFT :
	            ox-=SPEED;
	            if (ox==-32) 
	            { 
	            	ox = 0; x--;
					// basic collision with walls
				    if (x-1 < 0)
				    {
				        x = 0;
				        movedir=direction.NONE;
		        	}
		        	else if (map[32*y+x-1] != 0)
		        	{
		        	    movedir=direction.NONE;
		        	}
		        }
		        spr=3;
		        break;
		    } 
		}
    } 
	
    public void draw(System.Drawing.Graphics g, int offsetx, int offsety, ref bool[] vis) 
    { 
    	if (active == false)
    		return;
    	dest.X = x*32+ox-offsetx; dest.Y = y*32+oy-offsety;
	    onscreen = false; 
	    // Only positions from -32 to 704 across and from -32 to 544 down count as on screen;
	    // anything else skips drawing and leaves visible unchanged.
	    if (dest.X >= -32 && dest.X <= 704 && dest.Y >= -32 && dest.Y <= 544)
	    {
	        onscreen = true;
	    }
	    if (onscreen == false)
	        return;
	    
	    // A tile not marked visible hides the enemy and clears visible; vis is indexed like the
	    // map, by y*32+x.
	    int vis_pos = y*32+x;
	    if (vis[vis_pos] == false)
	    {
	        visible = false;
	        return;
	    }
	    visible = true;
		g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor; 
        g.CompositingMode   = System.Drawing.Drawing2D.CompositingMode.SourceOver;
        
        // Portal and stun graphics override the type: the portal uses frames 0-3, and the stun
        // uses slots 4-7 by facing.
        switch(movedir)
        { 
        default : break; 
        case direction.PORTAL : g.DrawImage(sprite[frame], dest, src, units); return; 
        case direction.STUN   : g.DrawImage(sprite[4+spr], dest, src, units); return; 
        } 
        // Tank and crab facing sets start at slots 8 and 12, and a turret always uses slot 16.
        switch(type)
        { 
        default : break; 
        case enemy.TANK   : g.DrawImage(sprite[8+spr],  dest, src, units); break; 
        case enemy.CRAB   : g.DrawImage(sprite[12+spr], dest, src, units); break; 
        case enemy.TURRET : g.DrawImage(sprite[16],     dest, src, units); break; 
        } 
    }
}
