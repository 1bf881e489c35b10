/// <summary>
/// Tracks the current region on a 4 by 4 grid and maps its code to a Map.Location. move shifts by
/// the given offsets within the grid, and set reads world[wy*4+wx]. reset starts at (2, 2), which
/// is index 10, code 2, FOREST.
/// </summary>
class World
{
	public Map.Location location;
    private int[] world = {1,0,0,0,0,0,3,6,0,4,2,5,0,0,0,0};
	private int wx=-1, wy=-1;

	public World()
	{ reset(); }

    public void reset()
    { set(2,2); }
    
    private void show()
    {}
    
    public void move(int xd,int yd)
    {
        // Coordinates are clamped to the grid's 0-3, so a move off its edge keeps the region.
        if (wx+xd >= 0 && wx+xd <= 3) wx+=xd;
        if (wy+yd >= 0 && wy+yd <= 3) wy+=yd;
        System.Console.WriteLine("Move to {0} x {1}",wx,wy);
		set(wx,wy);
    }
    
    public void set(int x,int y)
    {
        wx=x; wy=y;
        int pos = wy*4+wx;
        // A code of 0 matches none of the tests, so location keeps its previous value.
        int world_code = world[pos];
        if (world_code == 1) location=Map.Location.SPACE;
        if (world_code == 2) location=Map.Location.FOREST;
        if (world_code == 3) location=Map.Location.MOUNTAIN;
        if (world_code == 4) location=Map.Location.ICE;
        if (world_code == 5) location=Map.Location.LAKE;
        if (world_code == 6) location=Map.Location.DESERT;
    }
}
