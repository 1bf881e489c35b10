/*
 * Runs the game window: a fixed 640x480 form whose paint handler draws the screen chosen by
 * gamestate, fed by key handlers and a 15 ms timer. Arrow keys only set direction flags. The timer
 * turns those flags into a one-step move in xd and yd and requests a repaint, and the paint
 * handler applies that step to the map and clears it. Most screen changes go through setgamestate,
 * which prepares the intro, title or map before storing the state, and intropart picks which intro
 * scene is used.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Media;
using System.Timers;

using System.Threading;

public class Another: Form
{
	/// <summary>
	/// Fills 256 bytes, one per virtual key; a set high bit (128) means that key is down.
	/// </summary>
	[DllImport("user32.dll")] public static extern int GetKeyboardState(byte[] keystate);
	
	System.Timers.Timer aTimer = new System.Timers.Timer();
	Map mymap = new Map();
	Dialog mydialog = new Dialog();
	Intro myintro = new Intro();
	State gamestate = State.WELCOME;
	
	// Details
	public const string title = "Another Adventure";
	public const string version = "v2.0a (06/10/2024)";
	public const string url = "https://adventure.example";
	
	public Another()
	{
		this.Text = title + " " + version;
		ClientSize = new Size(640,480);
		this.Paint += new PaintEventHandler(f1_paint);
		DoubleBuffered = true;
		KeyPreview = true; // Add this to make the form receive key presses before the controls do
		this.KeyPress += new KeyPressEventHandler(Form1_KeyPress);
		this.KeyUp += new KeyEventHandler(Form1_KeyUp);
		this.KeyDown += new KeyEventHandler(Form1_KeyDown);
		this.BackColor = Color.FromArgb(0,0,0);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		MaximizeBox = false;
		Console.WriteLine("{0} x {1}", ClientSize.Width, ClientSize.Height);
		setgamestate(State.WELCOME);
		
		aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
		aTimer.SynchronizingObject = this;
        aTimer.Interval = 15;
        aTimer.Enabled = true;
	}
	
	bool up;
	bool down;
	bool left;
	bool right;
	
	/// <summary>
	/// Pending step, -1, 0 or 1 on each axis; set by the timer, then consumed and zeroed by the
	/// GAME paint.
	/// </summary>
	int xd;
	int yd;
	
	/// <summary>
	/// Current intro scene, 1 to 6. setgamestate(State.INTRO) reads it to choose which scene to
	/// prepare, so callers must set it first.
	/// </summary>
	int intropart;
	
    public enum Direction { NONE, UP, DOWN, LEFT, RIGHT };
    public enum State { INTRO, WELCOME, GAME, COLLECTED, INFORMATION, OVER }
	
	public static void Main()
	{
		Application.Run(new Another());
	}
	
	/// <summary>
	/// Paths that set gamestate to GAME directly skip this and keep the current map.
	/// </summary>
	public void startgame()
	{
		mymap.reset();
		mymap.load_gfx();
	}
	
	private void f1_paint(object sender, PaintEventArgs e)
	{
		switch(gamestate)
		{
			case State.INTRO:
				if(intropart == 0)
				{
					intropart = 1;
					myintro.set_space_part1();
				}
				if(intropart == 1) myintro.space_part1(e.Graphics);
				if(intropart == 2) myintro.space_part2(e.Graphics);
				if(intropart == 3) myintro.crash_part1(e.Graphics);
				if(intropart == 4) myintro.crash_part2(e.Graphics);
				if(intropart == 5) myintro.complete_part1(e.Graphics);
				if(intropart == 6) myintro.complete_part2(e.Graphics);
				break;
				
			case State.WELCOME:
				mydialog.title(e.Graphics);
                break;
				
			case State.GAME:
				// Zeroing after use means a held key moves at most one step per timer tick,
				// however many repaints occur.
				mymap.update(xd,yd);
				xd = 0;
				yd = 0;
				if(mymap.movie != 0)
				{
					intropart = mymap.movie;
					setgamestate(State.INTRO);
				} else
				{
					mymap.draw(e.Graphics);
					// Later checks win here: a forceinfo of 1 to 99 overrides COLLECTED with
					// INFORMATION, and exactly 100 gives OVER, whose dialog shows code 100 as the
					// failure message.
					if(mymap.collected > 0)
					{
						gamestate = State.COLLECTED;
					}
					if((mymap.forceinfo > 0) && (mymap.forceinfo < 100))
					{
						mymap.moreinfo = mymap.forceinfo;
						gamestate = State.INFORMATION;
					}
					if(mymap.forceinfo == 100)
					{
						mymap.moreinfo = mymap.forceinfo;
						gamestate = State.OVER;
					}
				}
				break;
				
			case State.COLLECTED:
				mymap.draw(e.Graphics);
				mydialog.collected(e.Graphics, mymap.collected);
                break;
				
			case State.INFORMATION:
				mymap.draw(e.Graphics);
				mydialog.info(e.Graphics, mymap.moreinfo, mymap.level);
                break;
				
			case State.OVER:
				mymap.draw(e.Graphics);
				mydialog.info(e.Graphics, mymap.moreinfo, mymap.level);
				break;
        }
    }
	
	
	/// <summary>
	/// INTRO prepares the scene named by intropart, WELCOME refills the title text and stars, and
	/// GAME resets the map; other states are stored without preparation.
	/// </summary>
	public void setgamestate(State gs)
	{
		switch(gs)
		{
			case State.INTRO:
				if(intropart == 1) myintro.set_space_part1();
				if(intropart == 2) myintro.set_space_part2();
				if(intropart == 3) myintro.set_crash_part1();
				if(intropart == 4) myintro.set_crash_part2();
				if(intropart == 5) myintro.set_complete_part1();
				if(intropart == 6) myintro.set_complete_part2();
                break;
			case State.WELCOME:
				mydialog.set_title_text();
                break;
			case State.GAME:
				startgame();
                break;
        }
		gamestate = gs;
	}
	
	private void OnTimedEvent(Object source, ElapsedEventArgs e)
	{
		// Runs on the form's thread every 15 ms; it only sets the step and requests a repaint,
		// and the paint handler does the actual move.
		if(!mymap.myplayer.hide)
		{
			if(left) xd = -1;
			if(right) xd = 1;
			if(up) yd = -1;
			if(down) yd = 1;
		}
		// Invalidate is the only call made on the form here; all drawing and map updates happen
		// in f1_paint.
		this.Invalidate();
    }
	
	/// <summary>
	/// Rebuilds all four flags from the live keyboard state rather than from e, so releasing one
	/// arrow leaves another held arrow active. The done flag gives priority Up, Down, Left, Right:
	/// with Up and Left both down, only up is true.
	/// </summary>
	void Form1_KeyUp(object sender, KeyEventArgs e)
	{
		bool done = false;
		byte[] keystates = new byte[256];
		GetKeyboardState(keystates);
		if(((keystates[(int)Keys.Up] & 128) == 128) && !done) { up = true; done = true;} else up = false;
		if(((keystates[(int)Keys.Down] & 128) == 128) && !done) { down = true; done = true;} else down = false;
		if(((keystates[(int)Keys.Left] & 128) == 128) && !done) { left = true; done = true;} else left = false;
		if(((keystates[(int)Keys.Right] & 128) == 128) && !done) { right = true; done = true;} else right = false;
	}
	
	void Form1_KeyDown(object sender, KeyEventArgs e)
	{
		bool done = false;
		byte[] keystates = new byte[256];
		GetKeyboardState(keystates);
		if(((keystates[(int)Keys.Up] & 128) == 128) && !done) { up = true; done = true;} else up = false;
		if(((keystates[(int)Keys.Down] & 128) == 128) && !done) { down = true; done = true;} else down = false;
		if(((keystates[(int)Keys.Left] & 128) == 128) && !done) { left = true; done = true;} else left = false;
		if(((keystates[(int)Keys.Right] & 128) == 128) && !done) { right = true; done = true;} else right = false;
	}
	
	void Form1_KeyPress(object sender, KeyPressEventArgs e)
	{
		switch(gamestate)
		{
			case State.INTRO:
				// Part 1 prepares part 2, part 2 starts a fresh game, part 3 prepares part 4, part
				// 4 returns to GAME without startgame so the map is kept, part 5 prepares part 6,
				// and part 6 goes to the title. Each else stops a just-incremented intropart from
				// firing its second branch in the same press.
				if(e.KeyChar == ' ')
				{
					if(intropart == 1) { myintro.set_space_part2(); intropart++; } else
					if(intropart == 2) setgamestate(State.GAME);
					
					if(intropart == 3) { myintro.set_crash_part2(); intropart++; } else
					if(intropart == 4) {mymap.movie = -3; gamestate = State.GAME;}
					
					if(intropart == 5) { myintro.set_complete_part2(); intropart++; } else
					if(intropart == 6) setgamestate(State.WELCOME);
				}
                break;
				
			case State.WELCOME:
				switch(e.KeyChar)
				{
					case 'h':
						break;
					case ' ':
						intropart = 1;
						setgamestate(State.INTRO);
						break;
					case 'z':
						setgamestate(State.GAME);
						break;
					case (char)Keys.Escape:
						this.Close();
                        break;
				}
                break;
				
			case State.GAME:
				switch(e.KeyChar)
				{
					case 'y': break;
					case 'z': mymap.addshot(); break;
					case 'x': mymap.myplayer.next_weapon(); break;
					case ' ':
						if(mymap.level == Map.Location.SPACE)
						{
							if(mymap.facing == 6) // Console
							{
								if(mymap.myinventory.have("Omnicog"))
								{
									// Once hidden, further presses add no second teleporter or
									// AWAY item, and the timer stops producing moves.
									if(!mymap.myplayer.hide)
									{
										mymap.teleport_add(mymap.actualx, mymap.actualy); // Add teleporter
										mymap.myplayer.hide = true;
										mymap.myinventory.add("AWAY"); // Add inventory item
									}
								} else
								{
									mymap.moreinfo = 4;
									gamestate = State.INFORMATION;
								}
							}
							if(mymap.facing == 7) //Barrier
							{
								if(mymap.myinventory.have("Keycard"))
								{
									// Sets the three tiles to the right of the player, rows
									// actualy to actualy+2, to 2, then calls create_solid_map
									// once.
									mymap.set(mymap.actualx+1, mymap.actualy, 2);
									mymap.set(mymap.actualx+1, mymap.actualy+1, 2);
									mymap.set(mymap.actualx+1, mymap.actualy+2, 2);
									mymap.create_solid_map();
								}else
								{
									mymap.moreinfo = 1;
									gamestate = State.INFORMATION;
								}
							}
							if(mymap.facing == 13) // satellite
							{
								if(mymap.myinventory.have("Keycard"))
								{
									mymap.moreinfo = 2;
									gamestate = State.INFORMATION;
								}
							}
						}
						if(mymap.level == Map.Location.FOREST)
						{
							if(mymap.facing == 3)
							{
								mymap.moreinfo = 3;
							}
							if(mymap.facing == 4)
							{
								// Boulder
								mymap.moreinfo = 1;
							}
							if(mymap.facing == 11)
							{
								// Map.mission only moves forward: 0 to 1 on first use, 1 to 2 with
								// exactly 10 diamonds, 2 to 3 with four Scientist items, and at 3,
								// four Satellite items start intro part 5. For example, at mission
								// 1 with 10 diamonds, moreinfo becomes 4, ship_src.Y becomes 0 and
								// mission becomes 2.
								switch (Map.mission)
								{
									case 0: // Find ship
										Map.mission = 1;
										mymap.moreinfo = 2;
										break;
									case 1: // Find 10 diamonds for ship
										if(mymap.myplayer.diamonds == 10)
										{
											mymap.moreinfo = 4; // ship fixed!
											Map.ship_src.Y = 0;
											Map.mission++; // Next task
										}else
										{
											mymap.moreinfo = 2;
										}
										break;
									case 2: // Rescue the scientists
										if(mymap.myinventory.count("Scientist") == 4) // we have them all!
										{
											mymap.moreinfo = 5;
											mymap.myplayer.omni_only();
											Map.mission++; // Next task
										}else
										{
											mymap.moreinfo = 4; //find them all!
										}
										break;
									case 3: // satellites
										if(mymap.myinventory.count("Satellite") == 4) // we have them all!
										{
											// moreinfo is left alone here, so while it is 0 the
											// check below keeps the INTRO state.
											intropart = 5;
											setgamestate(State.INTRO);
										}else
										{
											mymap.moreinfo = 6;
										}
										break;
								}
							}
							if(mymap.moreinfo > 0)
							{
								gamestate = State.INFORMATION;
							}
						}
						if(mymap.level == Map.Location.LAKE)
						{
							if(mymap.facing == 3) mymap.moreinfo = 1;
							if(mymap.facing == 4) mymap.moreinfo = 2;
							if(mymap.moreinfo > 0)
							{
								gamestate = State.INFORMATION;
							}
						}
						if(mymap.level == Map.Location.MOUNTAIN)
						{
							if(mymap.facing == 3) mymap.moreinfo = 1;
							if(mymap.facing == 4) mymap.moreinfo = 2;
							if(mymap.moreinfo > 0)
							{
								gamestate = State.INFORMATION;
							}
						}
						if(mymap.level == Map.Location.DESERT)
						{
							if(mymap.facing == 3) mymap.moreinfo = 1;
							if(mymap.moreinfo > 0)
							{
								gamestate = State.INFORMATION;
							}
						}
						if(mymap.level == Map.Location.ICE)
						{
							if(mymap.facing == 1) mymap.moreinfo = 1;
							if(mymap.moreinfo > 0)
							{
								gamestate = State.INFORMATION;
							}
						}
						break;
					case 'i': // Inventory
						mymap.myinventory.list();
						break;
					case (char)Keys.Escape:
						if(gamestate == State.GAME)
						{
							setgamestate(State.WELCOME);
						}
						break;
				}
                break;
				
			case State.COLLECTED:
				if(e.KeyChar == ' ')
				{
					// Without clearing collected, the next GAME paint would switch straight back
					// to COLLECTED.
					mymap.collected = 0;
					gamestate = State.GAME;
				}
                break;
				
			case State.INFORMATION:
				if(e.KeyChar == ' ')
				{
					// forceinfo is cleared too, or the next GAME paint would reopen the message.
					mymap.forceinfo = 0;
					mymap.moreinfo = 0;
					gamestate = State.GAME;
				}
                break;
				
			case State.OVER:
				if(e.KeyChar == ' ')
				{
					mymap.forceinfo = 0;
					mymap.moreinfo = 0;
					setgamestate(State.WELCOME);
				}
				break;
        }
    }
}
