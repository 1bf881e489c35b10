/// <summary>
/// A teleport beam drawn as one sprite that either rises from a tile or comes down onto one,
/// playing the shared sound when it starts. The sprite and sound load once for all instances. add
/// or down starts the beam, update moves it 4 pixels per call until its distance runs out, and draw
/// places it relative to the view.
/// </summary>
class Teleport
{
    private static System.Drawing.Image[]  	sprite = new System.Drawing.Image[8];
    private static bool 					gfxloaded = false;

	private static System.Drawing.Rectangle dest = new System.Drawing.Rectangle(0, 0, 32, 32);

	public  int 			x, y;
	public 	bool 			active;
	public 	bool 			tdown;
	private int 			dist;
	private static System.Media.SoundPlayer sfx_teleport;
	
	public Teleport()
	{
	    // load graphics once, that they are shared by units
	    if (gfxloaded == false)
	    { 
	    	string[] gif_path = { "gfx/common/teleport.gif" };
	        try 
	        {
    			int count = 0;
    			foreach(string file in gif_path)
    			{ 
            		System.Console.WriteLine("Loading Teleport - " + file); 
            		sprite[count] = new System.Drawing.Bitmap(file);
        			count++;
        		}
        		sfx_teleport = new System.Media.SoundPlayer(@"snd/teleport.wav");
	        }
	        catch (System.Exception e)
	        {
	            System.Console.WriteLine("Problem loading the teleport sprite...");
	            System.Console.WriteLine(e);
	        }
	        gfxloaded = true;
	    }
	}

    public void clear()
    {
        x = 0; y = 0;
        active = false;
        dist = 0;
    }
    
    public int update()
    {
        if (active == false)
            return -1;
        
        // The beam rises until dist passes 100, which takes 101 calls or 404 pixels.
        if (tdown == false)
        {
            y-=4;
            dist++;
            if (dist > 100)
                active = false;
        }
        else
        {
            y+=4;
            dist-=4;
            if (dist <= 0)
                active = false;
        }
		return -1;
    }
    
    public void draw(System.Drawing.Graphics g, int offsetx, int offsety) 
    { 
        if (active == true)
        {
    	    dest.X = x-offsetx; dest.Y = y-offsety;
		    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor; g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
		    g.DrawImage(sprite[0], dest);
		}
    }
    
	public void down(int ix,int iy)
	{
	    // Starts 8 tiles, or 256 pixels, above the target; dist drops by 4 each call, so after 64
	    // calls the beam ends exactly at iy*32.
	    dist = 256; x = ix*32; y = (iy-8)*32;
	    active = true; tdown = true;
	    sfx_teleport.Play();
	}
	
	public void add(int ix,int iy)
	{
	    // Position is the tile number times 32, in map pixels.
	    x = ix*32; y = iy*32;
	    dist = 0;
	    active = true; tdown = false;
	    sfx_teleport.Play();
	}
}
