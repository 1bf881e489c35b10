/// <summary>
/// Keeps 50 snowflakes at random points in a 1024-pixel square. update drifts each one pixel right
/// and down with wrap-around, and draw paints them shifted by the view offset.
/// </summary>
class Snow
{
    private System.Drawing.Image    	flake;
	private bool 						gfxloaded;
    private System.Drawing.Rectangle 	dest = new System.Drawing.Rectangle(0, 0, 8, 8);
	private System.Drawing.Point[] 		xy=new System.Drawing.Point[SNOW_COUNT];
 	private System.Random r = new System.Random();
 	private const int SNOW_COUNT = 50;

	public Snow()
	{
	    if (gfxloaded == false)
	    { 
	        try 
	        {
           		flake = new System.Drawing.Bitmap("gfx/common/flake.gif");
	        }
	        catch (System.Exception e)
	        {
	            System.Console.WriteLine("Problem loading the SNOW sprite...");
	            System.Console.WriteLine(e);
	        }
	        gfxloaded = true;
	    }
		for (int i=0;i<xy.Length;i++)
			xy[i] = new System.Drawing.Point(0,0);
		reset();
	}

    public void reset()
    {
		for (int i=0;i<xy.Length;i++)
		{
			xy[i].X = r.Next(1024); 
			xy[i].Y = r.Next(1024); 
		}
    }
    
    public void update()
    {
		for (int i=0;i<xy.Length;i++)
		{
			xy[i].X++; 
			xy[i].Y++; 
			// Passing 1024 wraps a flake back to 0, so the field stays spread over the whole
			// square.
			if (xy[i].X > 1024) 
			    xy[i].X = 0; 
			if (xy[i].Y > 1024) 
			    xy[i].Y = 0; 
		}
    }
    
    public void draw(System.Drawing.Graphics g, int offsetx, int offsety) 
    { 
    	// Nearest-neighbour scaling keeps the 8-pixel flake crisp, and SourceOver blends its
    	// transparency over the scene.
    	g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor; 
        g.CompositingMode   = System.Drawing.Drawing2D.CompositingMode.SourceOver;
		foreach (System.Drawing.Point p in xy)
		{
    		dest.X = p.X-offsetx; dest.Y = p.Y-offsety;
			g.DrawImage(flake, dest); 
		}
    }
}
