using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The game keeps its state in statics (Map.mission, loaded sprites), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's form as Main creates it, driven the way Windows Forms drives it: key presses go
/// through OnKeyPress, each timer tick through OnTimedEvent and a repaint.
/// </summary>
class Game : Another
{
	const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
	public Bitmap screen = new Bitmap(640, 480);

	public Game()
	{
		((System.Timers.Timer)field("aTimer")).Enabled = false;
	}

	public object field(string name) { return typeof(Another).GetField(name, any).GetValue(this); }
	public static object field(object o, string name) { return o.GetType().GetField(name, any).GetValue(o); }

	public State state { get { return (State)field("gamestate"); } }
	public int intropart { get { return (int)field("intropart"); } }
	public Map map { get { return (Map)field("mymap"); } }
	public Player player { get { return map.myplayer; } }
	public byte tile(int x, int y) { return ((byte[])field(map, "mymap"))[y*32 + x]; }
	public int px { get { return player.x + player.mapx; } }
	public int py { get { return player.y + player.mapy; } }

	public void key(char c) { OnKeyPress(new KeyPressEventArgs(c)); }

	/// <summary>Holds one arrow key ("up", "down", "left", "right"), or none.</summary>
	public void hold(string arrow)
	{
		foreach(string a in new[] { "up", "down", "left", "right" })
			typeof(Another).GetField(a, any).SetValue(this, a == arrow);
	}

	public void tick(int n = 1)
	{
		for(int i = 0; i < n; i++)
		{
			typeof(Another).GetMethod("OnTimedEvent", any).Invoke(this, new object[] { null, null });
			using(Graphics g = Graphics.FromImage(screen))
				OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, 640, 480)));
		}
	}

	/// <summary>Holds an arrow for steps of 9 ticks (8 to move, 1 to stop), then lets go.</summary>
	public void walk(string arrow, int steps = 1)
	{
		hold(arrow);
		tick(9*steps);
		hold(null);
		tick();
	}

	/// <summary>Starts a game (Z on the title screen), lets the beam land and sends the enemies away.</summary>
	public static Game started()
	{
		Game g = new Game();
		g.key('z');
		g.tick(70);
		g.calm();
		return g;
	}

	/// <summary>Moves to a region as an edge crossing does, with no enemies about.</summary>
	public void enter(Map.Location level, int wx, int wy)
	{
		map.map_save();
		map.myworld.set(wx, wy);
		map.level = level;
		map.load_gfx();
		player.hide = false;
		calm();
	}

	/// <summary>Puts the player on tile (x,y) facing spr (0 up, 2 right, 4 down, 6 left).</summary>
	public void place(int x, int y, int spr)
	{
		player.mapx = Math.Min(12, Math.Max(0, x - 10));
		player.mapy = Math.Min(17, Math.Max(0, y - 7));
		player.x = x - player.mapx;
		player.y = y - player.mapy;
		player.spr = spr;
		calm();
		tick();
	}

	/// <summary>Presses Space, which must show information panel info, and Space again to close it.</summary>
	public void panel(int info)
	{
		key(' ');
		Assert.Equal(State.INFORMATION, state);
		Assert.Equal(info, map.moreinfo);
		key(' ');
	}

	public void calm()
	{
		foreach(Tank t in (Tank[])field(map, "mytank")) t.active = false;
	}
}
