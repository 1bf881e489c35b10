/// <summary>
/// Holds the player's position, inventory and weapons, and draws the sprite and heads-up bars. The
/// constructor loads the sprite table, which all instances share, only once, and reset sets the
/// starting state. Each tick, update accepts a direction only between steps and then moves 4 pixels
/// per call. That either shifts the sprite on screen (x, y, ox, oy) or, near an edge, scrolls the
/// map instead (mapx, mapy, mx, my), and hit adds both together.
/// </summary>
class Player
{
    private const System.Drawing.GraphicsUnit 	units = System.Drawing.GraphicsUnit.Pixel;
    private const int 	SPEED = 4;
    /// <summary>
    /// Slots 0-7 hold pairs of facing frames, 10-17 the armoured versions and 18 the HUD diamond;
    /// draw picks spr + frame, plus 10 with armour.
    /// </summary>
    private static System.Drawing.Image[] 		sprite = new System.Drawing.Image[20];
    private static bool 						gfxloaded=false;
    private static System.Drawing.Rectangle 	dest = new System.Drawing.Rectangle(0, 0, 32, 32);
    private static System.Drawing.Rectangle 	src  = new System.Drawing.Rectangle(0, 0, 32, 32);
	private enum direction 	{ NONE, UP, DOWN, LEFT, RIGHT };
    public  int 			x=6, y=6, ox, oy, mx, mapx, my, mapy;
	public	bool 			moving, hide, has_armour, has_heat, has_freeze, has_omni;
    public 	int 			diamonds, scientists, satellites, rockets, health;
    /// <summary>
    /// Blink counter: draw lowers it once every 4 calls, so a value of 5 lasts 20 frames.
    /// </summary>
    public 	int 			invincible;
    int 					ic;
    public  int 			spr;
    int 					frame, fc;
    direction 				movedir;
    /// <summary>
    /// Ammo per slot, in the same order as weapon_name; -1 marks a weapon not owned.
    /// </summary>
    public	int[]			weapon = new int[5];
    string[] 				weapon_name = new string[] { "Standard Blaster", "Rockets",  "Freeze Ray", "Heat Gun",  "Omni Blaster" };
    public  int 			current_weapon;
    int 					tmr;
    System.Drawing.Color 	bg      = System.Drawing.Color.FromArgb(128,0,0,0);
    System.Drawing.Color 	tlime   = System.Drawing.Color.FromArgb(128,0,255,0);
    System.Drawing.Color 	tyellow = System.Drawing.Color.FromArgb(128,255,255,0);
    System.Drawing.Font 	smlFont  = new System.Drawing.Font("Arial", 12);

	public Player()
	{
	    // load graphics once, that they are shared by units
	    if (gfxloaded == false)
	    { 
	    	string[] gif_path = { "gfx/player/up.gif", "gfx/player/up_1.gif", "gfx/player/right.gif", "gfx/player/right_1.gif", 
	    						"gfx/player/down.gif", "gfx/player/down_1.gif", "gfx/player/left.gif", "gfx/player/left_1.gif",
	    						"", "", 
	    						"gfx/player/arm_up.gif", "gfx/player/arm_up_1.gif", "gfx/player/arm_right.gif", "gfx/player/arm_right_1.gif", 
	    						"gfx/player/arm_down.gif", "gfx/player/arm_down_1.gif", "gfx/player/arm_left.gif", "gfx/player/arm_left_1.gif",
	    						"gfx/collect/hud_diamond.gif"};
	        try 
	        {
    			int count = 0;
    			foreach(string file in gif_path)
    			{ 
    				if (file != "")
    				{
	            		System.Console.WriteLine("Loading {0} - {1}", count, file); 
	            		sprite[count] = new System.Drawing.Bitmap(file);
        			}
        			// count advances for skipped entries too, so each file keeps its slot; an
        			// exception ends loading at that file, and gfxloaded is set either way.
        			count++;
    			}
	        }
	        catch (System.Exception e)
	        {
	            System.Console.WriteLine("Problem loading the player sprites...");
	            System.Console.WriteLine(e);
	        }
	        gfxloaded = true;
	    }

	}

    public void reset()
    {
        spr=5; frame=0; fc=0;
        ox=0; x=6; oy=0; y=6; mx=0; mapx=0; my=0; mapy=0;
        rockets=0; health=5; diamonds=0; scientists=0; satellites=0; 
        has_armour=false; movedir=direction.NONE;
        invincible=0; ic=0;
        for (int i=0;i<weapon.Length;i++)
            weapon[i]=-1;
        current_weapon=0;
        weapon[current_weapon]=10;
    }

    public void omni_only()
    {
        for (int i=0;i<weapon.Length;i++)
            weapon[i]=-1;
        weapon[0]=10;
        weapon[4]=10;
        current_weapon=4;
    }
    
    /// <summary>
    /// Steps forward with wrap-around to the next slot whose ammo is 0 or more, so unowned weapons
    /// are skipped.
    /// </summary>
    public void next_weapon()
    {
        do
        {
            current_weapon++;
            if (current_weapon >= weapon.Length)
                current_weapon = 0;
        } while(weapon[current_weapon] < 0);
    }
    
    /// <summary>
    /// Only changes facing, and only between steps; the last matching test wins, so xd=1, yd=1
    /// faces down but xd=1, yd=-1 faces right.
    /// </summary>
    public void turn(int xd,int yd) 
    { 
        if (movedir==direction.NONE) 
		{
			if (yd==-1) spr=0;
			if (xd== 1) spr=2;
			if (yd== 1) spr=4;
			if (xd==-1) spr=6;
		}
    } 
    
    public void update(int xd,int yd)
    {
        // Every 120 calls the freeze ray and heat gun each gain one charge, if owned and below 10.
        tmr++;
        if (tmr==120)
        {
            tmr=0;
            for (int i = 2; i < 4; i++)
            {
                if (weapon[i] >= 0 && weapon[i] < 10)
                    weapon[i]++;
            }
        }
        // Input is taken only here, so once a step begins it always runs to a full tile.
        if (movedir==direction.NONE) 
	    {
	        moving = false;
	    	if (yd==-1) { movedir=direction.UP;    moving=true; }
	    	if (xd== 1) { movedir=direction.RIGHT; moving=true; }
	    	if (yd== 1) { movedir=direction.DOWN;  moving=true; }
	    	if (xd==-1) { movedir=direction.LEFT;  moving=true; }
	    }
	    else 
	    {
            fc++;
            if (fc==4) { fc=0; frame=1-frame; }
        }

		// Movement starts on the same call the direction is chosen; at 4 pixels a call a tile
		// takes 8 calls, and reaching ±32 commits the tile and ends the step.
		switch (movedir)
		{
		case direction.UP :
		    // Near the edges the map scrolls instead of the sprite moving: above row 4 while mapy
		    // > 0, past column 15 while mapx < 12, past row 10 while mapy < 17, and left of column
		    // 4 while mapx > 0.
		    if (y<4 && mapy>0)
		    {
		    	my-=SPEED;
		    	if (my==-32) 
		    	{ 
		    		my = 0; 
		    		mapy--; 
		    		movedir = direction.NONE; 
		    	}
		    }
		    else
		    {
		    	oy-=SPEED;
		    	if (oy==-32) 
		    	{ 
		    		oy=0; 
		    		y--; 
		    		movedir = direction.NONE;
		    	}
		    }
		    spr=0;
		    break;
		case direction.RIGHT :
		    if (x>15 && mapx<12)
		    {
		    	mx+=SPEED;
		    	if (mx==32) 
		    	{ 
		    		mx = 0; 
		    		mapx++; 
		    		movedir = direction.NONE; 
		    	}
		    }
		    else
		    {
		    	ox+=SPEED;
		    	if (ox==32) 
		    	{ 
		    		ox=0; 
		    		x++; 
		    		movedir = direction.NONE; 
		    	}
		    }
		    spr=2;
		    break;
		case direction.DOWN :
		    if (y>10 && mapy<17)
		    {
		    	my+=SPEED;
		    	if (my==32) 
		    	{ 
		    		my = 0; 
		    		mapy++; 
		    		movedir = direction.NONE; 
		    	}
		    }
		    else
		    {
		    	oy+=SPEED;
		    	if (oy==32)
		    	{ 
		    		oy=0; 
		    		y++; 
		    		movedir = direction.NONE; 
		    	}
		    }
		    spr=4;
		    break;
		case direction.LEFT :
		    if (x<4 && mapx>0)
		    {
		    	mx-=SPEED;
		    	if (mx==-32)
		    	{ 
		    		mx = 0;
		    		mapx--;
		    		movedir = direction.NONE; 
		    	}
		    }
		    else
		    {
		    	ox-=SPEED;
		    	if (ox==-32) 
		    	{ 
		    		ox=0; 
		    		x--; 
		    		movedir = direction.NONE; 
		    	}
		    }
		    spr=6;
		    break;
		}
    }
    
	/// <summary>
	/// Point test in map pixels with the edges excluded: with mapx 0, x 6 and no offsets the square
	/// spans 192 to 224, so hx must be 193 to 223.
	/// </summary>
	public bool hit(int hx,int hy)
	{
	    int cx = (mapx+x)*32+ox+mx;
	    int cy = (mapy+y)*32+oy+my;
	    if ((hx>cx && hx<cx+32) && (hy>cy && hy<cy+32))
	        return true;
	    return false;
	}

	/// <summary>
	/// The fill colour follows the label text: pink for Health, yellow for Diamonds and lime for
	/// anything else.
	/// </summary>
	private void bar(System.Drawing.Graphics g,int x,int y,string txt,int max,int val)
	{
	    if (val > max)
	    	max = val;
	    // Scales val to the 160-pixel width, so 5 of 10 gives 80; a val above max fills the whole
	    // bar.
	    int val_pix = val*160/max;
		using(System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(bg)) g.FillRectangle(b, x, y, 160, 16); 
		if (txt == "Health")
		{
			using(System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.Pink)) g.FillRectangle(b, x, y, val_pix, 16); 
			System.Windows.Forms.TextRenderer.DrawText(g, txt, smlFont, new System.Drawing.Point(x,y), System.Drawing.Color.Blue);
		}
		else if (txt == "Diamonds")
		{
			using(System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(tyellow)) g.FillRectangle(b, x, y, val_pix, 16); 
			System.Windows.Forms.TextRenderer.DrawText(g, txt, smlFont, new System.Drawing.Point(x,y), System.Drawing.Color.Blue);
		}
		else
		{
			using(System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(tlime)) g.FillRectangle(b, x, y, val_pix, 16); 
			System.Windows.Forms.TextRenderer.DrawText(g, txt, smlFont, new System.Drawing.Point(x,y), System.Drawing.Color.White);
		}
		using(System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Green)) g.DrawRectangle(p, new System.Drawing.Rectangle(x, y, 160, 16));
	}	
    public void draw(System.Drawing.Graphics g) 
	{ 
		dest.X = x*32+ox; dest.Y = y*32+oy;
		if (hide == false)
		{
			int arm = 0;
			
			if (has_armour == true)
			    arm = 10;
			    
			// While invincible, the sprite is drawn and invincible reduced only on every fourth
			// call, which makes it blink.
			if (invincible > 0)
			{
				ic++;
				if (ic == 4)
				{
					invincible--;
					ic = 0;
					g.DrawImage(sprite[spr+frame+arm], dest, src, units);
				}
			}
			else
				g.DrawImage(sprite[spr+frame+arm], dest, src, units);
		}
		// Owned weapons stack upward from y 460, 18 pixels apart, and the current one is indented
		// to x 32.
		int sel = 0;
	    System.Drawing.Point p = new System.Drawing.Point(16, 460); 
	    foreach(int w in weapon)
	    {
		    if (w >= 0)
		    {
	    	    p.X = 16;
			    if (sel == current_weapon)
			    	p.X = 32;
			    bar(g, p.X, p.Y, weapon_name[sel], 10, w);
			    p.Y -= 18;
			}
			sel++;
		}
	    bar(g, 478, 460, "Health", 10, health);
		
	    // The mission number picks which goal counter is shown above health.
	    switch (Map.mission)
	    {
	    case 1:
	        bar(g, 478, 442, "Diamonds", 10, diamonds);
	        break;
	    case 2:
	        bar(g, 478, 442, "Scientists", 4, scientists);
	        break;
	    case 3:
	        bar(g, 478, 442, "Satellites", 4, satellites);
	        break;
	    }
	}
}
