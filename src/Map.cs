/*
 * Runs one 32x32 tile region of the game world and draws it. Each region's grid lives in a backing
 * array of mapsquare; the active region is copied into mymap, with the collision grid solid and
 * the fog-of-war flags visible alongside it. initmap fills the backing arrays from 8-bit BMP
 * files. load_gfx loads the current level's tile images, then calls map_restore (copy grid in,
 * spawn enemies) and create_solid_map, so it must run after initmap and after level is set. Each
 * frame update moves the player, handles edge crossings (map_save, world move, load_gfx), pickups,
 * shots, tanks and teleports, and draw renders tiles in four passes and then the sprites.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Media;
using System.Windows.Forms;

class Map
{
	/// <summary>
	/// Region codes; map_save, map_restore, load_gfx and the switches in update and draw all branch
	/// on the current value held in level.
	/// </summary>
	public enum Location
	{
		SPACE=0,FOREST,ROCK,ICE,DESERT,LAKE,TOWN,MOUNTAIN
	};

	/// <summary>
	/// Static, so it is shared by every Map; reset sets it to 0, and update only accepts scientists
	/// when it is 2 and satellites when it is 3.
	/// </summary>
	public static int mission=1;

	/// <summary>
	/// Scratch rectangles reused by draw, which overwrites their X and Y for each tile rather than
	/// allocating new ones; bigdest also has its Width changed per level before the ship tile is
	/// drawn.
	/// </summary>
	private static Rectangle dest = new Rectangle(0,0,32,32);
	private static Rectangle src = new Rectangle(0,0,32,32);
	private static Rectangle bigdest = new Rectangle(0,0,64,32);

	private static Rectangle ship_dst = new Rectangle(0,0,128,32);
	/// <summary>
	/// Public source strip of the ship image drawn in the forest; reset puts Y back to 32.
	/// </summary>
	public static Rectangle ship_src = new Rectangle(0,32,128,32);

	/// <summary>
	/// Source window for the animated tile 4 in mountain and lake; update moves X one pixel every
	/// 16 frames (fc counts them) and wraps it from 32 back to 0.
	/// </summary>
	private static Rectangle mov_src = new Rectangle(0,0,32,32);

	private static int fc = 0;
	
	/// <summary>
	/// Screen size in pixels; draw uses it to place the info bar along the bottom edge.
	/// </summary>
	public const int swidth = 640;
	public const int sheight = 480;
	
	private const GraphicsUnit units = GraphicsUnit.Pixel;

	private const bool cheat = false;
	
    public Map.Location level;
	public World myworld = new World();
    /// <summary>
    /// Status codes for the caller: update clears collected, moreinfo, chat and remove, then sets
    /// them again each frame the player rests on a tile; forceinfo is only ever set here, never
    /// cleared.
    /// </summary>
    public int collected;
	public int moreinfo;
	public int forceinfo;
	public int chat;
	/// <summary>
	/// Tile code in front of the player, or 11 when solid marks that cell as part of the ship.
	/// </summary>
	public int facing;
	public int remove;
	public int movie;
	/// <summary>
	/// Player tile coordinates, refreshed only while in the SPACE region.
	/// </summary>
	public int actualx;
	public int actualy;

	public Snow mysnow = new Snow();
	
	/// <summary>
	/// Grid index of the tile the player faces.
	/// </summary>
	private int facing_loc;
	/// <summary>
	/// Tile under the player on the previous resting frame, so the scientist and satellite checks
	/// fire once on arrival, not on every frame spent standing there.
	/// </summary>
	private byte prev_tile;

	private struct mapsquare
	{
		public byte sprite;
		public bool visible;
	};

	/// <summary>
	/// One saved 32x32 grid (1024 cells) per region, indexed y*32+x like mymap.
	/// </summary>
	private mapsquare[] map_space = new mapsquare[1024];
	private mapsquare[] map_forest = new mapsquare[1024];
	private mapsquare[] map_lake = new mapsquare[1024];
	private mapsquare[] map_mountain = new mapsquare[1024];
	private mapsquare[] map_ice = new mapsquare[1024];
	private mapsquare[] map_desert = new mapsquare[1024];
	
	/// <summary>
	/// Dimensions of the last BMP initmap read; create_solid_map scans only this many rows and
	/// columns.
	/// </summary>
	private int width;
	private int height;
	
	/// <summary>
	/// Active grid, row-major, so cell (x,y) sits at y*32+x; the byte values are tile codes that
	/// also index block.
	/// </summary>
	private byte[] mymap = new byte[1024];
	/// <summary>
	/// Collision codes built by create_solid_map: 0 passable, 1 wall, 2 from tile 4, 3 from tile 3,
	/// 11 ship; shots and tanks receive it by ref.
	/// </summary>
	private byte[] solid = new byte[1024];
	/// <summary>
	/// Cells the player has revealed; draw skips unrevealed cells, except the ship pass.
	/// </summary>
	private bool[] visible = new bool[1024];
	
    /// <summary>
    /// Tile images indexed by tile code; a null entry means that code is not drawn.
    /// </summary>
    private Image [] block = new Image[20];

	private Message mymessage = new Message();

    public Player myplayer = new Player();
	public Inventory myinventory = new Inventory();
	/// <summary>
	/// Fixed pools; addshot searches every shot slot, while enemy shots only use slots 20 to 39.
	/// </summary>
	private Tank[] mytank = new Tank[20];
	private Shot[] myshot = new Shot[40];
	/// <summary>
	/// Slot 0 is the player's own beam; teleport_add hands out slots from 1 upward.
	/// </summary>
	private Teleport[] myteleport = new Teleport[20];

	private Explosion myexplosion = new Explosion();

	private SoundPlayer sfx_beep = new SoundPlayer("snd/beep.wav");
	private SoundPlayer sfx_zap = new SoundPlayer("snd/zap.wav");

	private string infotext = "";
		
	private Random r = new Random();
    
    /// <summary>
    /// Fills every pool slot once, so update and draw can index them without null checks.
    /// </summary>
    public Map()
    {
		for(int c=0;c<mytank.Length;c++) mytank[c] = new Tank();
		for(int c=0;c<myshot.Length;c++) myshot[c] = new Shot();
		for(int c=0;c<myteleport.Length;c++) myteleport[c] = new Teleport();
	}

	/// <summary>
	/// Starts a new game in SPACE. initmap reloads all region grids from disk, and the player is
	/// reset before myteleport[0] takes its position. The player stays hidden until update sees
	/// that beam finish. It does not load images; load_gfx has to follow.
	/// </summary>
	public void reset()
	{
		movie = 0;
		ship_src.Y = 32;
		initmap();
		myplayer.reset();
		mission = 0;
		level = Location.SPACE;
		myteleport[0].down(myplayer.x,myplayer.y);
		myplayer.hide=true;
		myworld.reset();
		myinventory.reset();
		myexplosion.reset();
		mymessage.clear();
	}
	
	/// <summary>
	/// Advances one frame; xdir and ydir are the input direction, each -1, 0 or 1.
	/// </summary>
	public void update(int xdir,int ydir)
	{
		int hit_pos=-1;
		
		infotext = null;

		if(fc>=15)
		{
			fc=0;
			mov_src.X++;
			if(mov_src.X==32) mov_src.X=0;
		}
		else fc++;
		
		int playerx,playery;

		//update player
		if(!myplayer.moving)
		{
			// Player tile is the screen cell (x,y) plus the scroll offset (mapx,mapy).
			playerx = myplayer.x+myplayer.mapx;
			playery = myplayer.y+myplayer.mapy;
			
			// Off-grid targets count as solid (is_solid returns 1), so the player turns to face
			// the edge instead of stepping off it; the crossing code below handles leaving the
			// region.
			if(is_solid(playerx+xdir,playery+ydir)==0)
			{
				myplayer.update(xdir,ydir);
			}
			else 
			{
				myplayer.turn(xdir,ydir);
			}
		}
		else
		{
			// Mid-step, input is ignored and the current step continues.
			myplayer.update(0,0);
		}

		// All four pixel offsets at zero means the player sits exactly on a tile, and only then do
		// reveal, edge crossing and tile logic run.
		if(myplayer.ox==0 && myplayer.oy==0 && myplayer.mx==0 && myplayer.my==0)
		{
			int playertx = myplayer.x+myplayer.mapx;
			int playerty = myplayer.y+myplayer.mapy;

			// Reveals a 9x9 square centred on the player, clipped to the grid; at tile (2,5) it
			// reveals columns 0 to 6 and rows 1 to 9.
			for(int y=0;y<9;y++)
			for(int x=0;x<9;x++)
			{
				int tx = playertx-4+x;
				int ty = playerty-4+y;
				
				if(tx>=0 && tx<=31 && ty>=0 && ty<=31)
				{
					int i = ty*32+tx;
					visible[i]=true;
				}
			}

			bool moved = false;

			// Leaving through the top while pushing up saves this region, moves the world, loads
			// the new region, and puts the player on row 32 (15+17), so update(0,-1) starts a step
			// onto row 31.
			if(playerty==0 && ydir==-1)
			{
				map_save();

				myworld.move(0,-1);
			
				level = myworld.location;
				load_gfx();

				myplayer.y = 15;
				myplayer.mapy = 17;
				myplayer.update(0,-1);
			
				moved=true;
			}

			// moved keeps more than one crossing from happening in a frame. Entering from the left
			// places the player at column -1 (x -1, mapx 0), so the step lands on column 0.
			if(!moved && playertx>=31 && xdir==1)
			{
				map_save();

				myworld.move(1,0);
			
				level = myworld.location;
				load_gfx();

				myplayer.x = -1;
				myplayer.mapx = 0;
				myplayer.update(1,0);
			
				moved=true;
			}

			// Entering from the top places the player at row -1, which steps onto row 0.
			if(!moved && playerty==31 && ydir==1)
			{
				map_save();

				myworld.move(0,1);
			
				level = myworld.location;
				load_gfx();

				myplayer.y = -1;
				myplayer.mapy = 0;
				myplayer.update(0,1);
			
				moved=true;
			}

			// Entering from the right places the player at column 32 (20+12), which steps onto
			// column 31.
			if(!moved && playertx<=0 && xdir==-1)
			{
				map_save();

				myworld.move(-1,0);
			
				level = myworld.location;
				load_gfx();

				myplayer.x = 20;
				myplayer.mapx = 12;
				myplayer.update(-1,0);
			
				moved=true;
			}
			
			// Recomputed after any crossing; the range check below skips tile logic while the
			// player is off the grid, for example on row -1 or 32.
			int location = 32*(myplayer.y+myplayer.mapy) + (myplayer.x+myplayer.mapx);

			collected=0;
			moreinfo = 0;
			chat = 0;
			remove = 0;
			
			facing=0;
			
			if(location>=0 && location<1024)
			{
				// Offsets indexed by spr: 0 and 1 up (-32), 2 and 3 right (+1), 4 and 5 down
				// (+32), 6 and 7 left (-1); at location 100 with spr 2 the faced cell is 101.
				int[] face = { -32, -32, 1, 1, 32, 32, -1, -1 };

				facing_loc = location + face[myplayer.spr];
				
				if(facing_loc>=0 && facing_loc<1024)
				{
					if(solid[facing_loc]==11) facing = 11;
					else facing = mymap[facing_loc];
				}
				
				switch(level)
				{
				case Map.Location.SPACE:
					if(!myteleport[0].active) myplayer.hide = false;
					actualx = myplayer.x+myplayer.mapx;
					actualy = myplayer.y+myplayer.mapy;
					// Each pickup overwrites its cell with the right-hand neighbour's code so it
					// takes on the surrounding floor, and sets collected to a code for the caller:
					// 1 keycard, 2 armour, 3 cog.
					if(mymap[location]==12)
					{
						myinventory.add("Keycard");
						mymessage.set("Keycard collected!");
						mymap[location]=mymap[location+1];
						collected = 1;
						sfx_beep.Play();
					}
					if(mymap[location]==10)
					{
						myinventory.add("Armour");
						mymessage.set("Modulus Armour collected");
						mymap[location]=mymap[location+1];
						myplayer.has_armour = true;
						myplayer.health = 10;
						collected = 2;
						sfx_beep.Play();
					}
					if(mymap[location]==9)
					{
						collected = 3;
						myinventory.add("Omnicog");
						mymessage.set("Omni-Cog collected");
						mymap[location]=mymap[location+1];
						sfx_beep.Play();
					}
					if(facing==6)
					{
						infotext = "Teleporter controls! Access Keycard Required!";
						if(myinventory.have("Keycard")) infotext = "Teleporter controls! Press Space to log in!";
					}
					if(facing==7)
					{
						infotext = "Barrier controls! Access Keycard Required!";
						if(myinventory.have("Keycard")) infotext = "Barrier controls! Press Space to log in!";
					}
					if(facing==13)
					{
						infotext = "Information controls! Access Keycard Required!";
						if(myinventory.have("Keycard")) infotext = "Information controls! Press Space to log in!";
					}
				
					// With armour, at column 25 and row 22 or below, and no tile 3 on the map:
					// tile 4 in columns 12 to 30 becomes its right neighbour, up to 80 random
					// floor cells in rows 0 to 16 and every floor cell in row 17 become tile 3,
					// then collisions are rebuilt. Once a tile 3 exists, map_contains stops this
					// from repeating.
					if(myinventory.have("Armour") && actualx==25 && actualy>=22 && !map_contains(3))
					{
						for(int y=0;y<width;y++)
						for(int x=12;x<31;x++)
						{
							if(get(x,y)==4)
							{
								set(x,y,get(x+1,y));
							}
						}
						for(int c=0;c<80;c++)
						{
							int x = r.Next(31);
							int y = r.Next(17);
							if(get(x,y)==2)
								set(x,y,3);
						}
						for(int x=0;x<width;x++)
						{
							if(get(x,17)==2)
								set(x,17,3);
						}
					
						create_solid_map();
						forceinfo = 3;
					}		

					// Two passes: the first sets movie to 3 and returns at once, skipping shots
					// and tanks for that frame; the next call clears movie and moves to world cell
					// (2,2).
					if(myinventory.have("AWAY") && !myteleport[0].active)
					{
						if(movie==0)
						{
							movie = 3;
							return;
						}
						movie = 0;
						
						map_save();
						myworld.set(2,2);
					
						level = myworld.location;
						map_restore();
						load_gfx();
					
						// All offsets are zeroed so the next frame counts as resting on tile
						// (6,6); the player stays hidden while the beam plays.
						myplayer.x = 6;
						myplayer.y = 6;
						myplayer.mapx = 0;
						myplayer.mapy = 0;
						myplayer.ox = 0;
						myplayer.oy = 0;
						myplayer.mx = 0;
						myplayer.my = 0;
						myplayer.hide = true;
						myteleport[0].down(myplayer.x,myplayer.y);

					}
						
					break;
				case Map.Location.FOREST:
					// First resting frame in the forest after the beam ends, if the player arrived
					// hidden: shows the player, drops AWAY and raises info 89.
					if(myplayer.hide && !myteleport[0].active)
					{
						myplayer.hide = false;
						myinventory.remove("AWAY");
						forceinfo = 89;
					}
					// Rockets: weapon[1] is -1 when used up, so it is raised to 0 before adding 5;
					// from -1 the count becomes 5. collected is 5 only on the first pickup, while
					// rockets is still 0.
					if(mymap[location]==10)
					{
						mymap[location]=mymap[location+1];
						if(myplayer.rockets==0) collected=5;
						myplayer.rockets = 1;
						if(myplayer.weapon[1]==-1) myplayer.weapon[1]=0;
						myplayer.weapon[1]+=5;
						mymessage.set("Rockets collected! (Press X to select)");
						sfx_beep.Play();
					}
					if(facing==3) infotext = "Crystal Barrier - Press Space for more information";
					if(facing==4) infotext = "Boulder - Press Space for more information";
					if(facing==11) infotext = "Your Ship - Press Space for more information";
					break;
				case Map.Location.LAKE:
					if(facing==3) infotext = "Crystal - Press Space for more information";
					if(facing==4) infotext = "Lake - Press Space for more information";
					break;
				case Map.Location.MOUNTAIN:
					if(facing==4) infotext = "Lava - Press Space for more information";
					if(mymap[location]==10)
					{
						mymap[location]=mymap[location+1];
						myplayer.weapon[3]=10;
						collected = 7;
						mymessage.set("Heat Gun collected! (Press X to select)");
					}
					break;
				case Map.Location.ICE:
					if(facing==1)
					{
						moreinfo = 1;
						infotext = "Solid Ice - Press Space for more information";
					}
					if(mymap[location]==10)
					{
						mymap[location]=mymap[location+1];
						myplayer.weapon[2]=10;
						collected = 6;
						mymessage.set("Freeze Gun collected! (Press X to select)");
					}
					break;
				}
			
                // Scientists (9) and satellites (12) only count in missions 2 and 3; otherwise
                // forceinfo 90 or 92 is shown. prev_tile makes either case fire once per arrival.
                if(level!=Location.SPACE)
				{
					if(mymap[location]==9 && prev_tile!=9)
					{
						if(mission==2)
						{
							mymessage.set("Scientist rescued!");
							sfx_beep.Play();
							mymap[location]=mymap[location+1];
							if(!myinventory.have("Scientist"))
								collected = 4;
							myinventory.add("Scientist");
							// Starts a teleport effect on the tile just collected.
							teleport_add(myplayer.x+myplayer.mapx,myplayer.y+myplayer.mapy);
							myplayer.scientists = myinventory.count("Scientist");
							// collected 9 marks the fourth scientist and overrides the 4 set
							// above.
							if(myplayer.scientists==4) collected=9;
						}
						else
						{
							forceinfo = 90;
						}
					}
					if(mymap[location]==12 && prev_tile!=12)
					{
						if(mission==3)
						{
							mymessage.set("Satellite found!");
							sfx_beep.Play();

							mymap[location]=mymap[location+1];
							
							myinventory.add("Satellite");
							teleport_add(myplayer.x+myplayer.mapx,myplayer.y+myplayer.mapy);
							myplayer.satellites = myinventory.count("Satellite");
							
							if(myplayer.satellites==4) collected=10;
							
							if(level==Location.DESERT)
							{
								int tilex = myplayer.x+myplayer.mapx;
								int tiley = myplayer.y+myplayer.mapy;

								// The desert satellite at (27,15) rewrites five tiles to reshape
								// the region, then rebuilds collisions.
								if(tilex==27 && tiley==15)
								{
									set(27,10,2);
									set(27,19,1);
									set(8,26,1);
									set(5,5,2);
									set(5,20,2);
									create_solid_map();
									forceinfo=2;
								}
							}
						}
						else
						{
							forceinfo = 92;
						}
					}
				}
				

				// Taken after the pickups above, so it holds the replacement code when a pickup
				// changed the cell.
				prev_tile = mymap[location];
				
				// Diamonds (8) become floor; the tenth one raises info 91.
				if(mymap[location]==8)
				{
					mymap[location]=2;
					mymessage.set("Diamond collected!");
					myplayer.diamonds++;
					sfx_beep.Play();
					if(myplayer.diamonds==10)
					{
						forceinfo = 91;
					}
				}
				// Hearts (14) stay on the map while health is already 10.
				if(mymap[location]==14 && myplayer.health<10)
				{
					myplayer.health++;
					mymap[location]=2;
					mymessage.set("Health increased!");
					sfx_beep.Play();
				}
			}
		}

		//shoot
		for(int node=0;node<myshot.Length;node++)
		{
			// Shot.update receives the collision grid and returns the index of the solid cell it
			// struck, or a negative value while still in flight.
			hit_pos = myshot[node].update(ref solid);
			if(hit_pos>=0)
			{
				bool movefloor = false;
				
				// Per region, the weapon type decides which struck tiles are destroyed: weapon 4
				// removes tile 3 in every region but SPACE, and the others remove tile 4 (weapon 1
				// in the forest, 2 in lake and mountain) or ice tile 1 (weapon 3); collisions are
				// rebuilt after each change.
				int weapon = myshot[node].type;
				switch(level)
				{
				case Location.FOREST:
					if(weapon==1 || weapon==4)
					{
						if(mymap[hit_pos]==4) movefloor=true;
					}
					if(weapon==4 && mymap[hit_pos]==3)
					{
						movefloor=true;
					}
					if(movefloor)
					{
						mymap[hit_pos]=2;
						create_solid_map();
					}
					break;
				case Location.ICE:
					if(weapon==3 || weapon==4)
					{
						if(mymap[hit_pos]==1)movefloor=true;
					}
					if(weapon==4 && mymap[hit_pos]==3)
					{
						movefloor=true;
					}
					if(movefloor)
					{
						mymap[hit_pos]=2;
						create_solid_map();
					}
					break;
				case Location.LAKE:
					if(weapon==2 || weapon==4)
					{
						if(mymap[hit_pos]==4)
						{
							// In the lake a destroyed tile 4 becomes tile 0, not floor.
							mymap[hit_pos]=0;
							movefloor=true;
						}
					}
					if(weapon==4 && mymap[hit_pos]==3)
					{
						mymap[hit_pos]=2;
						movefloor=true;
					}
					if(movefloor)
					{
						create_solid_map();
					}
					break;
				case Location.MOUNTAIN:
					if(weapon==2 || weapon==4)
					{
						if(mymap[hit_pos]==4) movefloor=true;
					}
					if(weapon==4 && mymap[hit_pos]==3)
					{
						movefloor=true;
					}
					if(movefloor)
					{
						mymap[hit_pos]=2;
						create_solid_map();
					}
					break;
				case Location.DESERT:
					if(weapon==4 && mymap[hit_pos]==3)
					{
						movefloor=true;
					}
					if(movefloor)
					{
						mymap[hit_pos]=2;
						create_solid_map();
					}
					break;
				}
				// Explosion at the struck tile's pixel corner plus 8.
				myexplosion.add(myshot[node].hitx*32+8,myshot[node].hity*32+8);
			}
			else
			{
				// owner 1 is a player shot, as addshot sets it: with armour it destroys the tank
				// it touches, without it only stuns it.
				if(myshot[node].owner==1)
				{
					for(int e=0;e<mytank.Length;e++)
					{
						if(mytank[e].active && mytank[e].hit(myshot[node].x,myshot[node].y))
						{
							myshot[node].clear();
							if(myplayer.has_armour)
							{
								mytank[e].active = false;
								myexplosion.add(mytank[e].x*32+mytank[e].ox,mytank[e].y*32+mytank[e].oy);
							}
							else
							{
								mytank[e].stun();
							}
						}
					}
				}
				
				// owner 0 is an enemy shot. A hit costs 1 health and gives 20 frames of
				// invincibility; health reaching exactly 0 raises info 100.
				if(myshot[node].owner==0 && myplayer.invincible==0 && myplayer.hit(myshot[node].x,myshot[node].y))
				{
					int hit_x = (myplayer.mapx+myplayer.x)*32+myplayer.ox+myplayer.mx;
					int hit_y = (myplayer.mapy+myplayer.y)*32+myplayer.oy+myplayer.my;
					myexplosion.add(hit_x,hit_y);
					myshot[node].clear();
					myplayer.health-=1;
					myplayer.invincible=20;
					if(myplayer.health==0)
					{
						forceinfo = 100;
					}
				}
			}
		}

		myexplosion.update();

		//update tanks
		int pl_x = (myplayer.mapx+myplayer.x)*32+myplayer.ox+myplayer.mx;
		int pl_y = (myplayer.mapy+myplayer.y)*32+myplayer.oy+myplayer.my;

		for(int c=0;c<mytank.Length;c++)
		{
			mytank[c].update(ref solid);
			// Stunned tanks and tanks inside a portal do no contact damage.
			if(mytank[c].movedir!=Tank.direction.STUN && mytank[c].movedir!=Tank.direction.PORTAL && mytank[c].active && myplayer.invincible==0 && mytank[c].collide(pl_x,pl_y))
			{
				myplayer.health-=1;
				myplayer.invincible=20;
				if(myplayer.health==0)
				{
					forceinfo = 100;
				}
			}
		}
		
		add_enemyshot();

		for(int c=0;c<myteleport.Length;c++)
		{
			myteleport[c].update();
		}
		
		if(level==Location.ICE)
			mysnow.update();
		
		mymessage.update();
	}
	
	/// <summary>
	/// No bounds check: x and y must be 0 to 31, and the caller must rebuild solid after changing a
	/// blocking tile.
	/// </summary>
	public void set(int x,int y,byte v)
	{
		int c = (32*y) + x;
		mymap[c]=v;
	}
	
	private byte get(int x,int y)
	{
		int c = (32*y) + x;
		return mymap[c];
	}
	
    /// <summary>
    /// Returns the collision code, so 0 means free; cells outside the grid report 1.
    /// </summary>
    private int is_solid(int x,int y)
    {
		if(x >= 0 && x <= 31 && y >= 0 && y <= 31)
		{
			int i = (32*y) + x;
			if(i>=0 && i<solid.Length) return solid[i];
		}
		return 1;
    }

	/// <summary>
	/// Returns false when slots 1 to 19 are all busy.
	/// </summary>
	public bool teleport_add(int x,int y)
	{
		for(int c=1;c<myteleport.Length;c++)
		{
			if(!myteleport[c].active)
			{
				myteleport[c].add(x,y);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// node tracks the foreach position so firedelay can be written through mytank[node]. Only
	/// active, visible, on-screen tanks not stunned or in a portal count down or fire. With the
	/// delay at 0, r.Next(100)&gt;95 passes for 96 to 99, a 4% chance per frame. Returns true if
	/// any shot was placed.
	/// </summary>
	public bool add_enemyshot()
	{
		bool ok = false;
		int node = 0;
		foreach(Tank t in mytank)
		{
			if(t.active==false)
			{
				node++;
				continue;
			}

			if(!t.visible || !t.onscreen)
			{
				node++;
				continue;
			}

			if(t.movedir==Tank.direction.PORTAL || t.movedir==Tank.direction.STUN)
			{
				node++;
				continue;
			}

			if(t.firedelay==0)
			{
				if(r.Next(100)>95)
				{
					for(int c=20;c<myshot.Length;c++)
					{
						if(myshot[c].active==false)
						{
							int sx = t.x*32+t.ox;
							int sy = t.y*32+t.oy;
						
							// Turrets fire in one of eight directions and wait 75 frames; other
							// enemies fire along their heading and wait 150.
							if(t.type==Tank.enemy.TURRET)
							{
								int xy = r.Next(8);
								if(xy==0) myshot[c].add(sx,sy,1,1,0,0);
								if(xy==1) myshot[c].add(sx,sy,1,-1,0,0);
								if(xy==2) myshot[c].add(sx,sy,-1,1,0,0);
								if(xy==3) myshot[c].add(sx,sy,-1,-1,0,0);
								if(xy==4) myshot[c].add(sx,sy,0,1,0,0);
								if(xy==5) myshot[c].add(sx,sy,0,-1,0,0);
								if(xy==6) myshot[c].add(sx,sy,1,0,0,0);
								if(xy==7) myshot[c].add(sx,sy,-1,0,0,0);
								mytank[node].firedelay = 75;
							}
							else
							{
								myshot[c].add(sx,sy,t.xdir,t.ydir,0,0);
								mytank[node].firedelay = 150;
							}
							
							ok=true;
							break;
						}
					}						
				}
			}
			else mytank[node].firedelay--;
			
			node++;
		}
	
		return ok;
	}
	
	/// <summary>
	/// Uses the first free slot. Weapon 0 has unlimited ammo; the others need a positive count.
	/// Returns true whenever a slot was free, even if no ammo was left to fire.
	/// </summary>
	public bool addshot()
	{
		bool ok = false;
		for(int c=0;c<myshot.Length;c++)
		{
			if(myshot[c].active==false)
			{
				int pl_x = myplayer.x+myplayer.mapx;
				int pl_y = myplayer.y+myplayer.mapy;
				int sx = pl_x*32+myplayer.mx+myplayer.ox;
				int sy = pl_y*32+myplayer.my+myplayer.oy;
				
				if(myplayer.current_weapon==0 || myplayer.weapon[myplayer.current_weapon]>0)
				{
					sfx_zap.Play();

					// spr 0/10 up, 2/12 right, 4/14 down, 6/16 left; any other spr value fires
					// nothing.
					if(myplayer.spr == 0 || myplayer.spr == 10) myshot[c].add(sx,sy,0,-1,1,myplayer.current_weapon);
					if(myplayer.spr == 2 || myplayer.spr == 12) myshot[c].add(sx,sy,1,0,1,myplayer.current_weapon);
					if(myplayer.spr == 4 || myplayer.spr == 14) myshot[c].add(sx,sy,0,1,1,myplayer.current_weapon);
					if(myplayer.spr == 6 || myplayer.spr == 16) myshot[c].add(sx,sy,-1,0,1,myplayer.current_weapon);
				
					if(myplayer.current_weapon==1)
					{
						myplayer.weapon[myplayer.current_weapon]--;
						if(myplayer.weapon[myplayer.current_weapon]==0)
						{
							// -1 marks rockets as used up; the forest restock in map_restore
							// checks for it.
							myplayer.weapon[myplayer.current_weapon]=-1;
							// With rockets gone the player falls back to weapon 0. In the forest,
							// if tile 4 barriers remain and no rocket pickup (10) exists, one is
							// placed on a random floor cell; this loop needs at least one floor
							// tile to end.
							myplayer.current_weapon=0;
							if(level==Location.FOREST)
							{
								if(count_sprite(4)>0 && count_sprite(10)==0)
								{
									int replx,reply,replxy;
									do
									{
										replx = r.Next(32);
										reply = r.Next(32);
										replxy = reply*32+replx;
									}
									while(mymap[replxy]!=2);
									mymap[replxy]=10;										
								}
							}
						}
					}
					// Weapons 2 and 3 lose one shot each; weapon 0 never does.
					for(int w=2;w<4;w++)
					{
						if(myplayer.current_weapon==w)
						{
							myplayer.weapon[myplayer.current_weapon]--;
						}
					}
				}
			
				ok=true;
				break;
			}
		}
		return ok;
	}
	
	/// <summary>
	/// Covers 22 columns by 17 rows starting one tile above and left of the scroll position, and
	/// shifts every tile by -mx,-my for smooth scrolling. Pass one draws floors and most tiles,
	/// pass two (mountain only) draws block[0] 16 pixels below each wall, pass three draws walls,
	/// tile 3 and the pickups 8 and 14, and pass four draws the ship; sprites and text follow.
	/// </summary>
	public void draw(Graphics g)
	{
		g.InterpolationMode = InterpolationMode.NearestNeighbor;
		g.CompositingMode = CompositingMode.SourceOver;

		int x,tile,mapxy,yy;
		int mapx = myplayer.mapx;
		int mapy = myplayer.mapy;

		yy=-1;
		for(int y=-32;y<512;y+=32)
		{
			x=-1;
			mapxy=(mapy+yy)*32+mapx+x;
				
			for(int xx=-32;xx<672;xx+=32)
			{
				if((mapxy>=0) && (mapxy<1024) && visible[mapxy])
				{
					tile = mymap[mapxy];
					
					if(block[tile]!=null)
					{
						dest.X = xx-myplayer.mx;
						dest.Y = y-myplayer.my;

						// Tile 3 and the pickups 8 to 14 get a floor tile underneath; 8 and 14
						// become 1 so this pass skips them, and pass three draws them at their own
						// size.
						if(tile==3) g.DrawImage(block[2],dest);
						
						if(tile>=8 && tile<=14)
						{
							g.DrawImage(block[2],dest);
							if(tile==8) tile=1;
							if(tile==14) tile=1;
						}

						if(level==Location.SPACE && tile==8)
						{
							tile=2;
						}
						// Mountain space tiles (0) are also skipped in this pass.
						if(level==Location.MOUNTAIN && tile==0)
						{
							tile=1;
						}	
						// Tile 4 in mountain and lake is drawn through the moving mov_src window,
						// then becomes 1 so the full image is not drawn on top.
						if(level==Location.MOUNTAIN || level==Location.LAKE)
						{
							if(tile==4)
							{
								g.DrawImage(block[tile],dest.X,dest.Y,mov_src,units);
								tile = 1;
							}
						}			
						
						if(tile!=11 && tile !=1)
						{
							g.DrawImage(block[tile],dest);
						}
					}
				}
				mapxy++;
				x++;
			}
			yy++;
		}

		if(level==Location.MOUNTAIN)
		{
			yy=-1;
			for(int y=-32;y<512;y+=32)
			{
				x=-1;
				mapxy=(mapy+yy)*32+mapx+x;
				
				for(int xx=-32;xx<672;xx+=32)
				{
					if((mapxy>=0) && (mapxy<1024) && visible[mapxy])
					{
						tile = mymap[mapxy];
						
						if(block[tile]!=null)
						{
							dest.X = xx-myplayer.mx;
							dest.Y = y-myplayer.my;
						
							if(tile==1)
							{
								dest.Y+=16;
								g.DrawImage(block[0],dest);
							}
						}
					}
					mapxy++;
					x++;
				}
				yy++;
			}
		}

		yy=-1;
		for(int y=-32;y<512;y+=32)
		{
			x=-1;	
			mapxy=(mapy+yy)*32+mapx+x;

			for(int xx=-32;xx<672;xx+=32)
			{
				if((mapxy>=0) && (mapxy<1024) && visible[mapxy])
				{
					tile = mymap[mapxy];
					if(block[tile]!=null)
					{
						dest.X = xx-myplayer.mx;
						dest.Y = y-myplayer.my;
						
						if(tile==1 || tile==3)
							g.DrawImage(block[tile],dest);

						if(tile==8 || tile==14)
							g.DrawImage(block[tile],dest.X,dest.Y);
					}
				}
				mapxy++;
				x++;
			}
			yy++;
		}

		yy=-1;
		for(int y=-32;y<512;y+=32)
		{
			x=-1;		
			mapxy=(mapy+yy)*32+mapx+x;

			for(int xx=-32;xx<672;xx+=32)
			{
				// The ship pass ignores visible, so the ship shows even in unrevealed cells.
				if((mapxy>=0) && (mapxy<1024))
				{
					tile = mymap[mapxy];
					if(block[tile]!=null)
					{
						if(tile==11)
						{
							bigdest.X = xx-myplayer.mx;
							bigdest.Y = y-myplayer.my;
							if(level==Location.SPACE)
							{
								// Ship width is 64 in SPACE and 128 in the forest, matching the
								// two or four cells create_solid_map marks.
								bigdest.Width = 64;
								g.DrawImage(block[tile],bigdest);
							}

							if(level==Location.FOREST)
							{
								bigdest.Width = 128;
								g.DrawImage(block[tile],bigdest,ship_src,units);
							}
						}		
					}
				}
				x++;
				mapxy++;			
			}
			yy++;
		}
		
		// World pixel offset of the view; sprites subtract it to get screen positions.
		int sx = mapx*32 + myplayer.mx;
		int sy = mapy*32 + myplayer.my;

		foreach(Shot t in myshot) t.draw(g,sx,sy);
		
		foreach(Teleport t in myteleport) t.draw(g,sx,sy);
		
		// Tanks receive the reveal grid so fog of war applies to them too.
		foreach(Tank t in mytank) t.draw(g,sx,sy,ref visible);
		
		myplayer.draw(g);

		myexplosion.draw(g,sx,sy);

		if(level==Location.ICE)
			mysnow.draw(g,sx,sy);

		if(infotext!=null)
		{
			// Info bar: a half-transparent black strip 24 pixels high along the bottom, with the
			// text in yellow.
			using(Font font = new Font("Arial",14f))
			{
				Color c = Color.FromArgb(128,0,0,0);
				using(SolidBrush b = new SolidBrush(c)) g.FillRectangle(b,0,sheight-24,swidth,24);
				TextRenderer.DrawText(g,infotext,font,new Point(8,sheight-22),Color.Yellow);
			}
		}					
		
		mymessage.draw(g);
	}
	
	/// <summary>
	/// Reads the BMP header as little-endian: pixel data offset at byte 10, width at 18, height at
	/// 22, bit depth at 28. Each 8-bit pixel is a tile code. The array order must match mapn:
	/// space, forest, mountain, ice, lake, desert. Failures are only logged to the console.
	/// </summary>
	public void initmap()
    {
		try
		{
			string [] files = { "station.bmp", "forest.bmp", "mountain.bmp", "ice.bmp", "lake.bmp", "desert.bmp"};

			int mapn = 0;
			
			foreach(string mapfile in files)
			{
				
				string mapname = "maps/" + mapfile;
				if(File.Exists(mapname))
				{
					byte[] buf = File.ReadAllBytes(mapname);
					
					int offset = buf[10] + (buf[11] << 8);
					
					width = buf[18] + (buf[19] << 8);
					height = buf[22] + (buf[23] << 8);
					
					int bitdepth = buf[28] + (buf[29] << 8);

					if((width*height) <= mymap.Length)
					{
						if(bitdepth==8)
						{
							int pos=0;
							// BMP rows are stored bottom-up, so yy runs from the last row down and
							// pos 0 is the top-left cell. yy*width matches the file's row stride
							// only when width is a multiple of 4, as 32 is.
							for(int yy=height-1;yy>-1;yy--)
							{
								for(int xx=0;xx<width;xx++)
								{
									if(mapn==0)
									{
										map_space[pos].sprite = buf[offset+ (yy*width) + xx];						
										map_space[pos].visible = true;
									}
									if(mapn==1)
									{
										map_forest[pos].sprite = buf[offset+ (yy*width) + xx];						
										map_forest[pos].visible = true;
									}
									if(mapn==2)
									{
										map_mountain[pos].sprite = buf[offset+ (yy*width) + xx];				
										// The mountain starts fully hidden; every other region
										// starts revealed.
										map_mountain[pos].visible = false;
									}
									if(mapn==3)
									{
										map_ice[pos].sprite = buf[offset+ (yy*width) + xx];						
										map_ice[pos].visible = true;
									}
									if(mapn==4)
									{
										map_lake[pos].sprite = buf[offset+ (yy*width) + xx];						
										map_lake[pos].visible = true;
									}
									if(mapn==5)
									{
										map_desert[pos].sprite = buf[offset+ (yy*width) + xx];						
										map_desert[pos].visible = true;
									}
									
									pos++;
								}
							}			
						}
						else
						{
							Console.WriteLine("Depth should be 8 not {0}",bitdepth);
						}
					}
					else
					{
						Console.WriteLine("Level is too big for map buffer! {0} > {1}",buf.Length,mymap.Length);					
					}					
				}
				else
				{
					Console.WriteLine("Map file [{0}] not found!",mapfile);
				}
				mapn++;
			}
		}
		catch(Exception e)
		{
			Console.WriteLine("Problem loading the map...");
			Console.WriteLine(e);
		}
    }

	/// <summary>
	/// True if any cell holds tile code t.
	/// </summary>
	private bool map_contains(int t)
	{
		foreach(byte b in mymap)
		{
			if(b==t) return true;
		}
		return false;
	}
				
	/// <summary>
	/// Clears the grid, then sets codes from mymap over width by height cells. The ship marks two
	/// cells in SPACE and four in the forest, so xy+1 to xy+3 must stay inside the row.
	/// </summary>
	public void create_solid_map()
	{
		for(int c=0;c<solid.Length;c++) solid[c]=0;
		for(int y=0;y<height;y++)
		{
			for(int x=0;x<width;x++)
			{
				int xy = y*32 + x;
				
				if(mymap[xy]==1) solid[xy]=1;
				if(mymap[xy]==3) solid[xy]=3;
				if(mymap[xy]==4) solid[xy]=2;
				
				if(mymap[xy]==6 || mymap[xy]==7) solid[xy]=1;
				if(mymap[xy]==13) solid[xy]=1;
				
				if(mymap[xy]==11)
				{
					solid[xy+0]=11;
					solid[xy+1]=11;
					
					if(level==Location.FOREST)
					{
						solid[xy+2]=11;
						solid[xy+3]=11;
					}
				}
				
				// SPACE tile 8 blocks, though in other regions it is a diamond pickup.
				if(level==Location.SPACE && mymap[xy]==8) solid[xy]=1;
			}
		}
	}

	/// <summary>
	/// Copies the active grid and reveal flags back into the current level's array; call it before
	/// level changes, or progress is lost.
	/// </summary>
	public void map_save()
	{
		for(int c=0;c<mymap.Length;c++)
		{
			if(level==Location.SPACE)
			{
				map_space[c].sprite = mymap[c];
				map_space[c].visible = visible[c];
			}
		
			if(level==Location.FOREST)
			{
				map_forest[c].sprite = mymap[c];
				map_forest[c].visible = visible[c];
			}

			if(level==Location.LAKE)
			{
				map_lake[c].sprite = mymap[c];
				map_lake[c].visible = visible[c];
			}

			if(level==Location.ICE)
			{
				map_ice[c].sprite = mymap[c];
				map_ice[c].visible = visible[c];
			}

			if(level==Location.MOUNTAIN)
			{
				map_mountain[c].sprite = mymap[c];
				map_mountain[c].visible = visible[c];
			}

			if(level==Location.DESERT)
			{
				map_desert[c].sprite = mymap[c];
				map_desert[c].visible = visible[c];
			}
		}
	}

	/// <summary>
	/// Loads the current level's saved grid, clears every shot and deactivates every tank. Then
	/// each of the 20 tank slots tries one random cell and spawns only on floor (2), so the enemy
	/// count varies. The enemy type depends on the region.
	/// </summary>
	public void map_restore()
	{
		for(int c=0;c<mymap.Length;c++)
		{
			if(level==Location.SPACE)
			{
				mymap[c] = map_space[c].sprite;
				visible[c] = map_space[c].visible;
			}
		
			if(level==Location.FOREST)
			{
				mymap[c] = map_forest[c].sprite;
				visible[c] = map_forest[c].visible;
			}

			if(level==Location.LAKE)
			{
				mymap[c] = map_lake[c].sprite;
				visible[c] = map_lake[c].visible;
			}

			if(level==Location.ICE)
			{
				mymap[c] = map_ice[c].sprite;
				visible[c] = map_ice[c].visible;
			}

			if(level==Location.MOUNTAIN)
			{
				mymap[c] = map_mountain[c].sprite;
				visible[c] = map_mountain[c].visible;
			}

			if(level==Location.DESERT)
			{
				mymap[c] = map_desert[c].sprite;
				visible[c] = map_desert[c].visible;
			}
		}
		
		for(int node=0;node<myshot.Length;node++)
		{
			myshot[node].clear();
		}

		for(int node=0;node<mytank.Length;node++)
		{
			mytank[node].active = false;
		}

		if(level==Location.SPACE)
		{
			for(int node=0;node<mytank.Length;node++)
			{
				int txr = r.Next(32);
				int tyr = r.Next(32);
				int txy = tyr*32 + txr;
				if(mymap[txy]==2)
				{
					mytank[node].set(txr,tyr,Tank.enemy.TANK);
				}
			}
		}
		
		if(level==Location.FOREST)
		{
			for(int node=0;node<mytank.Length;node++)
			{
				int txr = r.Next(32);
				int tyr = r.Next(32);
				int txy = tyr*32 + txr;
				if(mymap[txy]==2)
				{
					mytank[node].set(txr,tyr,Tank.enemy.TANK);
				}				
			}
			
			// Restocks a rocket pickup only when the player's rockets are used up (-1) and
			// barriers still stand.
			if(myplayer.weapon[1]==-1 && count_sprite(4)>0 && count_sprite(10)==0)
			{
				int replx,reply,replxy;
				do
				{
					replx = r.Next(32);
					reply = r.Next(32);
					replxy = reply*32+replx;
				}
				while(mymap[replxy]!=2);
				mymap[replxy]=10;									
			}
		}

		if(level==Location.LAKE)
		{
			for(int node=0;node<mytank.Length;node++)
			{
				int txr = r.Next(32);
				int tyr = r.Next(32);
				int txy = tyr*32 + txr;
				if(mymap[txy]==2)
				{
					mytank[node].set(txr,tyr,Tank.enemy.CRAB);
				}				
			}
		}

		if(level==Location.ICE)
		{
			for(int node=0;node<mytank.Length;node++)
			{
				int txr = r.Next(32);
				int tyr = r.Next(32);
				int txy = tyr*32 + txr;
				if(mymap[txy]==2)
				{
					mytank[node].set(txr,tyr,Tank.enemy.TANK);
				}				
			}
		}
		
		if(level==Location.MOUNTAIN)
		{
			for(int node=0;node<mytank.Length;node++)
			{
				int txr = r.Next(32);
				int tyr = r.Next(32);
				int txy = tyr*32 + txr;
				if(mymap[txy]==2)
				{
					mytank[node].set(txr,tyr,Tank.enemy.TURRET);
				}				
			}
		}

		if(level==Location.DESERT)
		{
			for(int node=0;node<mytank.Length;node++)
			{
				int txr = r.Next(32);
				int tyr = r.Next(32);
				int txy = tyr*32 + txr;
				if(mymap[txy]==2)
				{
					mytank[node].set(txr,tyr,Tank.enemy.CRAB);
				}				
			}
		}
	}

	/// <summary>
	/// Number of cells holding tile code s.
	/// </summary>
	public int count_sprite(int s)
	{
		int c=0;
		for(int cc=0;cc<mymap.Length;cc++)
		{
			if(mymap[cc]==s) c++;
		}
		return c;
	}

	/// <summary>
	/// level must already be set. It loads the shared tile images (0 to 7) from the region's
	/// folder, then the region's extras, then restores the grid and rebuilds collisions. If any
	/// image fails to load, the rest stay null and the restore is skipped, with the error only
	/// logged.
	/// </summary>
	public void load_gfx()
	{
		Console.WriteLine("Loading Level : {0}",level);
		string dir = "";

		if(level==Location.SPACE) dir = "gfx/station/";
		if(level==Location.FOREST) dir = "gfx/forest/";
		if(level==Location.LAKE) dir = "gfx/lake/";
		if(level==Location.ICE) dir = "gfx/ice/";
		if(level==Location.MOUNTAIN) dir = "gfx/mountain/";
		if(level==Location.DESERT) dir = "gfx/desert/";
		
		Console.WriteLine("Map Sprite Path : {0}",dir);
		
		try
		{
			// The region left behind releases its images before the new ones load.
			for(int c=0;c<block.Length;c++) { if(block[c]!=null) block[c].Dispose(); block[c]=null; }
			block[0] = new Bitmap(dir + "space.gif");
			block[1] = new Bitmap(dir + "wall.gif");
			block[2] = new Bitmap(dir + "floor.gif");
			block[4] = new Bitmap(dir + "barrier.gif");
			block[5] = new Bitmap(dir + "star.gif");
			block[6] = new Bitmap(dir + "console.gif");
			block[7] = new Bitmap(dir + "console2.gif");

			if(level==Location.SPACE)
			{
				block[3] = new Bitmap("gfx/common/fire.gif");
				block[8] = new Bitmap("gfx/collect/satellite.gif");
				block[9] = new Bitmap("gfx/collect/cog.gif");
				block[10] = new Bitmap("gfx/collect/armour.gif");
				block[11] = new Bitmap(dir + "tv.gif");
				block[12] = new Bitmap("gfx/collect/keycard.gif");
				block[13] = new Bitmap(dir + "console-info.gif");
			}
			if(level==Location.FOREST)
			{
				block[3] = new Bitmap("gfx/common/barrier.gif");
				block[6] = new Bitmap(dir + "console.gif");
				block[7] = new Bitmap("gfx/common/fire.gif");
				block[8] = new Bitmap("gfx/collect/diamond.gif");
				block[9] = new Bitmap("gfx/collect/scientist.gif");
				block[10] = new Bitmap("gfx/collect/rockets.gif");
				block[11] = new Bitmap(dir + "ship.gif");
				block[12] = new Bitmap("gfx/collect/satellite.gif");
				block[14] = new Bitmap("gfx/collect/heart.gif");
			}
			if(level==Location.LAKE)
			{
				block[3] = new Bitmap("gfx/common/barrier.gif");
				block[7] = new Bitmap("gfx/common/fire.gif");
				block[8] = new Bitmap("gfx/collect/diamond.gif");
				block[9] = new Bitmap("gfx/collect/scientist.gif");
				block[10] = new Bitmap("gfx/collect/freeze.gif");
				block[12] = new Bitmap("gfx/collect/satellite.gif");
				block[14] = new Bitmap("gfx/collect/heart.gif");
			}
			if(level==Location.MOUNTAIN)
			{
				block[3] = new Bitmap("gfx/common/barrier.gif");
				block[8] = new Bitmap("gfx/collect/diamond.gif");
				block[9] = new Bitmap("gfx/collect/scientist.gif");
				block[10] = new Bitmap("gfx/collect/heat.gif");
				block[12] = new Bitmap("gfx/collect/satellite.gif");
				block[14] = new Bitmap("gfx/collect/heart.gif");
			}
			if(level==Location.ICE)
			{
				block[3] = new Bitmap("gfx/common/barrier.gif");
				block[8] = new Bitmap("gfx/collect/diamond.gif");
				block[9] = new Bitmap("gfx/collect/scientist.gif");
				block[10] = new Bitmap("gfx/collect/freeze.gif");
				block[12] = new Bitmap("gfx/collect/satellite.gif");
				block[14] = new Bitmap("gfx/collect/heart.gif");
			}
			if(level==Location.DESERT)
			{
				block[3] = new Bitmap("gfx/common/barrier.gif");
				block[8] = new Bitmap("gfx/collect/diamond.gif");
				block[9] = new Bitmap("gfx/collect/scientist.gif");
				block[12] = new Bitmap("gfx/collect/satellite.gif");
				block[14] = new Bitmap("gfx/collect/heart.gif");
			}
	
			map_restore();
			create_solid_map();
		}
		catch(Exception e)
		{
			Console.WriteLine("Problem loading the basic map sprites...");
			Console.WriteLine(e);
		}
	}
}
